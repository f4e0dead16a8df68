/*
 * Shows the hero preview from the "ModelGo" prefab. It binds FightRolePreview's render texture to
 * a RawImage and routes drags on a separate area to rotation-style updates and taps to model
 * changes. Loading and show events toggle two UI effects over the image. RandomHero picks a random
 * configured hero and shows its skin. Update and UpdateLayer do nothing, so the panel never
 * changes its own layer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using Lanratix;

public class PanelModelMain : BasePanel
{
    private bool m_dragging;
    private RectTransform m_tranDrag;
    private RawImage m_roleImage;
    private UIEffect m_effectLoading;
    private UIEffect m_effectShow;
    private LayerType m_parentLayer;

    public PanelModelMain()
    {
        SetPanelPrefabPath("ModelGo");

        //模型材质
        AddPreLoadRes("Materials/mat_hall_player", EResType.Material);
        AddPreLoadRes("Materials/mat_hall_weapon", EResType.Material);
        //UI特效
        AddPreLoadRes("Effect/UI4_xuanquyingxiong01", EResType.UIEffect);
        AddPreLoadRes("Effect/UI4_xuanquyingxiong02", EResType.UIEffect);
    }

    public override void Init()
    {
        //模型
        FightRolePreview.Init();

        //roleImage
        m_roleImage = m_tran.Find("roleImage").GetComponent<RawImage>();
        m_roleImage.texture = FightRolePreview.Texture;
        (m_roleImage.gameObject.AddComponent<CanvasGroup>()).blocksRaycasts = false;
        m_roleImage.enabled = true;
        //拖拽区域
        m_tranDrag = m_tran.Find("dragArea").GetComponent<RectTransform>();
    }

    public override void OnBack()
    {

    }

    public override void InitEvent()
    {
        AddEventListener("ui_hero_mode_loading", this.OnHeroModelLoading);
        AddEventListener("ui_hero_mode_show", this.OnHeroModelShow);
        UGUIClickHandler.Get(m_tranDrag).onClick += OnRoleClick;
        UGUIDragHandler.Get(m_tranDrag).onDrag += OnRoleDrag;
    }

    private void OnHeroModelLoading()
    {
        // The loading effect is created once and replayed afterwards, so repeated events do not
        // stack effects.
        if (m_effectLoading == null)
        {
            m_effectLoading = UIEffect.ShowEffect(this.m_tran.Find("roleImage"), "UI4_xuanquyingxiong01", new Vector3(-150, 0, 0));
        }
        else
        {
            m_effectLoading.Play(false);
        }
    }

    private void OnHeroModelShow()
    {
        // Hiding the loading effect is skipped when no loading event has come before the show
        // event.
        if (m_effectLoading != null)
        {
            m_effectLoading.Hide();
        }
        if (m_effectShow == null)
        {
            m_effectShow = UIEffect.ShowEffect(this.m_tran.Find("roleImage"), "UI4_xuanquyingxiong02", new Vector3(-150, 0, 0));
        }
        else
        {
            m_effectShow.Play(false);
        }
    }

    private void OnRoleClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        if (!FightRolePreview.Visible)
        {
            return;
        }
        // A click that ends a drag only resets the flag, so releasing a drag does not also change
        // the model.
        if (m_dragging)
        {
            m_dragging = false;
            return;
        }

        FightRolePreview.UpdateModel();
    }

    private void OnRoleDrag(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        if (!FightRolePreview.Visible)
        {
            return;
        }
        m_dragging = true;
        // Each drag event passes this frame's horizontal pointer delta in pixels.
        FightRolePreview.Update(eventdata.delta.x);
    }


    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnShow()
    {
    }

    public void RandomHero()
    {
        // The integer form of Random.Range excludes the upper bound, giving an index from 0 to
        // Length - 1.
        int rand = UnityEngine.Random.Range(0, ConfigManager.GetConfig<ConfigHero>().GetHeroList().Length);
        ConfigHeroLine config = ConfigManager.GetConfig<ConfigHero>().GetHeroList()[rand];
        // The hero's skin item id from ItemDataManager selects the skin config line; the second
        // argument is null.
        FightRolePreview.UpdateSkin(GetHeroModel(config.ID), null);
        // The same position is passed for both fight points.
        FightRolePreview.ChangeFightPoint(new Vector3[2] { new Vector3(999.25f, 1.72f, 4.36f), new Vector3(999.25f, 1.72f, 4.36f) });
        FightRolePreview.Visible = true;
    }

    private ConfigItemHeroSkinLine GetHeroModel(int heroId)
    {
        //英雄
        int changeModelId = ItemDataManager.GetHeroSkinItemId(heroId);
        return (ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(changeModelId));
    }

    private ConfigWeaponModelLine GetWeaponModel(int heroId)
    {

        return null;
    }

    public override void Update()
    {
    }

    public void UpdateLayer()
    {
    }

    public Vector2 GetImageVec()
    {
        // Valid only after Init has assigned m_roleImage.
        return this.m_roleImage.rectTransform.sizeDelta;
    }
}
