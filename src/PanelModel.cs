/*
 * Hosts the hall's hero preview. FightRolePreview renders into a texture that a RawImage shows. A
 * separate drag area turns horizontal drags into preview updates and taps into a model change. Two
 * events swap a loading effect and a show effect over the image. Each frame the panel picks the
 * Content layer when PanelMain2 or PanelSocity is open and the POP layer otherwise. It re-parents
 * itself and rebuilds sorting orders only when that choice changes. The public static width is
 * refreshed from the image's width in Init, on drag and in RandomHero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using Lanratix;

public class PanelModel : BasePanel
{
    private bool m_dragging;
    private RectTransform m_tranDrag;
    private RawImage m_roleImage;
    private UIEffect m_effectLoading;
    private UIEffect m_effectShow;
    public static float height;
    /// <summary>
    /// Static, so every instance writes the same value.
    /// </summary>
    public static float width;
    private LayerType m_parentLayer;

    public PanelModel()
    {
        SetPanelPrefabPath("UI/Hall/PanelModel");
        AddPreLoadRes("UI/Hall/PanelModel", EResType.UI);

        //模型材质
        AddPreLoadRes("Materials/mat_hall_player", EResType.Material);
        AddPreLoadRes("Materials/mat_hall_weapon", EResType.Material);
        AddPreLoadRes("Materials/mat_hall_weapon_crystal", EResType.Material);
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
        width = m_roleImage.rectTransform.sizeDelta.x;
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
        // The effect is created on the first loading event and replayed on later ones, so the
        // panel holds one instance.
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
        // The null check covers a show event that arrives before any loading event.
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
        // A drag sets m_dragging. The click that ends the drag only clears the flag and skips
        // UpdateModel, so a drag is not also taken as a tap.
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
        width = m_roleImage.rectTransform.sizeDelta.x;
        // Sends the horizontal pointer movement, in pixels, since the last drag event.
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
        // With int bounds, Random.Range excludes the maximum, so the index falls in 0 to Length -
        // 1.
        int rand = UnityEngine.Random.Range(0, ConfigManager.GetConfig<ConfigHero>().GetHeroList().Length);
        ConfigHeroLine config = ConfigManager.GetConfig<ConfigHero>().GetHeroList()[rand];
        // The skin line comes from the item id that ItemDataManager maps to the hero.
        FightRolePreview.UpdateSkin(GetHeroModel(config.ID), null);
        // The same position is given for both fight points.
        FightRolePreview.ChangeFightPoint(new Vector3[2] { new Vector3(999.25f, 1.72f, 4.36f), new Vector3(999.25f, 1.72f, 4.36f) });
        FightRolePreview.Visible = true;
        if (m_roleImage != null)
        {
            if (m_roleImage.rectTransform != null)
            {
                width = m_roleImage.rectTransform.sizeDelta.x;
            }
        }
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
        // Content is chosen while PanelMain2 or PanelSocity is open, and POP otherwise.
        LayerType layer = (UIManager.IsOpen<PanelMain2>() || UIManager.IsOpen<PanelSocity>())
                            ? LayerType.Content
                            : LayerType.POP;
        // Comparing with the stored layer keeps SetParent and RebuildAll from running every frame.
        // m_parentLayer starts at the enum's default value, so the first Update re-parents unless
        // that default is the chosen layer.
        if (this.m_parentLayer != layer)
        {
            m_parentLayer = layer;
            base.transform.SetParent(UIManager.GetLayer(layer));
            SortingOrderRenderer.RebuildAll();
            // Drag area states: only PanelMain2 open gives Content with dragging off; PanelSocity
            // open gives Content with dragging on; neither open gives POP with dragging on.
            m_tranDrag.gameObject.TrySetActive(layer !=LayerType.Content ||UIManager.IsOpen<PanelSocity>());
        }
    }

    public void UpdateLayer()
    {
        LayerType layer=  ((UIManager.IsOpen<PanelMain2>() || UIManager.IsOpen<PanelSocity>()) ? LayerType.Content : LayerType.POP);
        m_parentLayer = layer;
        base.transform.SetParent(UIManager.GetLayer(layer));
        SortingOrderRenderer.RebuildAll();
        m_tranDrag.gameObject.TrySetActive(layer != LayerType.Content || UIManager.IsOpen<PanelSocity>());
    }

    public Vector2 GetImageVec()
    {
        // Needs Init to have run, since m_roleImage is set there.
        return this.m_roleImage.rectTransform.sizeDelta;
    }
}
