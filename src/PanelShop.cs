/*
 * Hosts a hero screen that switches between a hero list view and a single hero view. The single
 * hero view has a 3D role preview and a weapon preview rendered into RawImages. The 'heros' and
 * 'count' objects are toggled as a pair: the list shows heros, and ShowSelectHero shows count and
 * passes the chosen render data to PanelHero. Drags on a shared area rotate whichever preview is
 * visible, and effects follow the hero model loading and show events. Showing or hiding the panel
 * returns to the list view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelShop : BasePanel {
    private Tabbar m_tabbar;

    private Text m_txtMoney;

    private GameObject m_goMoney;

    /// <summary>
    /// Set by any handled drag and cleared by the next click on the drag area, so the click that
    /// ends a drag is swallowed.
    /// </summary>
    private bool m_dragging;

    private RectTransform m_tranDrag;

    private GameObject m_countObj;

    private GameObject m_herosObj;

    private UIEffect m_effectLoading;

    private UIEffect m_effectShow;

    private PanelHeroList heroListView;

    private PanelHero heroView;

    private UIEffect m_effectBg;

	public PanelShop ()
	{
		base.SetPanelPrefabPath("UI/Main/PanelShop");
        AddPreLoadRes("UI/Main/PanelShop", EResType.UI);

        // Loading and show effects played over the role image by OnHeroModelLoading and
        // OnHeroModelShow.
        AddPreLoadRes("Effect/UI4_xuanquyingxiong01", EResType.UIEffect);
        AddPreLoadRes("Effect/UI4_xuanquyingxiong02", EResType.UIEffect);

        AddPreLoadRes("Materials/mat_tujian_weapon", EResType.Material);
        AddPreLoadRes("Materials/mat_tujian_weapon_crystal", EResType.Material);

        // 弹出子面板
        AddPreLoadPanel<PanelHeroList>();
        AddPreLoadPanel<PanelHero>();
        AddPreLoadPanel<PanelBadge>();
        AddPreLoadPanel<PanelHeroSkill>();
	}

    public override void Init() {
        m_countObj  = m_tran.Find("count").gameObject;
        m_herosObj  = m_tran.Find("heros").gameObject;

        m_tabbar    = m_tran.Find("count/tabbar").gameObject.AddComponent<Tabbar>();
        m_goMoney   = m_tran.Find("count/money").gameObject;
        m_txtMoney  = m_tran.Find("count/money/Text").GetComponent<Text>();

        // The money container and its text both start hidden; SetMoneyVisible changes only the
        // container.
        m_goMoney.TrySetActive(false);
        m_txtMoney.gameObject.TrySetActive(false);

        { // 英雄模型
            RawImage imgRole = m_tran.Find("count/model/roleImage").GetComponent<RawImage>();
            // With blocksRaycasts off, the preview image does not capture pointer events, so
            // clicks and drags pass through it.
            imgRole.gameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;
            imgRole.texture = Lanratix.FightRolePreview.Texture;
            imgRole.enabled = true;
        }

        { // 武器模型
            RawImage imgWeapon = m_tran.Find("count/model/weaponImage").GetComponent<RawImage>();
            imgWeapon.gameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;
            imgWeapon.texture = WeaponDisplay.GetTexture();
            imgWeapon.enabled = true;
        }

        m_tranDrag = m_tran.Find("count/model/dragArea").GetComponent<RectTransform>();

        m_tran.Find("count/viewHero").gameObject.TrySetActive(false);

        heroListView    = AddView<PanelHeroList>();
        heroView        = AddView<PanelHero>();
        // Only the badge view is a tab; the hero list and hero views are switched directly with
        // ShowView.
        m_tabbar.AddTab("badge", AddView<PanelBadge>());
    }

    public override void InitEvent() {
        AddEventListener("ui_hero_mode_loading", OnHeroModelLoading);
        AddEventListener("ui_hero_mode_show", OnHeroModelShow);

        AddEventListener("mainplayer_info_change", delegate
        {
            m_txtMoney.text = PlayerSystem.roleData.coin.ToString();
        });
        
        // 三维模型
        ClickListener.Get(m_tranDrag).onClick = OnRoleClick;
        DragListener.Get(m_tranDrag).onDrag = OnRoleDrag;

        ClickListener.Get(m_tran.Find("count/viewHero/btnBack")).onClick = delegate {
            // m_params holds the parameters the panel was shown with. With none, going back only
            // returns to the list. Otherwise PanelMall is also shown at its current tab and the
            // parameters are cleared.
            if(m_params == null)
            {
                m_countObj.TrySetActive(false);
                m_herosObj.TrySetActive(true);

                // 初始化UI界面
                heroView.HidePanel();
                m_params = null;
                ShowView(heroListView);
            }
            else 
            {
                m_countObj.TrySetActive(false);
                m_herosObj.TrySetActive(true);

                heroView.HidePanel();
                ShowView(heroListView);

                if(m_params.Length >= 2)
                {
                    UIManager.ShowPanel<PanelMall>(new object[] { PanelMall.nowtab }, true);
                }

                UIManager.ShowPanel<PanelMall>(new object[] { PanelMall.nowtab }, true);

                m_params = null;
            }
        };

        //英雄右侧的返回(英雄界面)
        ClickListener.Get(m_tran.Find("heros/btnBack")).onClick = delegate
        {
            UIManager.ShowPanel<PanelMain2>();
        };
        

        // 背景点击t
        ClickListener.Get(m_tran.Find("count/tabbar/hero")).onClick = OnBackgroundClick;
    }


    public void ShowSelectHero(System.Object renderData) {
        m_countObj.TrySetActive(true);
        m_herosObj.TrySetActive(false);

        // 初始化UI界面
        heroListView.HidePanel();
        // The selected render data is wrapped as the single parameter of the hero view.
        ShowView(heroView, new object[] { renderData });
    }

    void OnHeroModelLoading() {
        // The loading effect is created on first use and replayed afterwards, offset 70 units left
        // of the role image.
        if (m_effectLoading == null)
            m_effectLoading = UIEffect.ShowEffect(m_tran.Find("count/model/roleImage"), "UI4_xuanquyingxiong01", new Vector3(-70, 0, 0));
        else
            m_effectLoading.Play();
    }

    void OnHeroModelShow() {
        // Hiding the loading effect first leaves only the show effect playing once the model
        // appears.
        if (m_effectLoading != null) m_effectLoading.Hide();

        if (m_effectShow == null)
            m_effectShow = UIEffect.ShowEffect(m_tran.Find("count/model/roleImage"), "UI4_xuanquyingxiong02", new Vector3(-70, 0, 0));
        else
            m_effectShow.Play();
    }

    public override void OnShow() {
        m_txtMoney.text = PlayerSystem.roleData.coin.ToString();

        m_countObj.TrySetActive(false);
        m_herosObj.TrySetActive(true);

        // 初始化UI界面
        heroView.HidePanel();
        // The panel's own show parameters are forwarded to the list view; the back button and
        // OnHide show it without parameters.
        ShowView(heroListView, m_params);

        // The role preview starts hidden, and OnRoleClick and OnRoleDrag ignore it until it
        // becomes visible.
        Lanratix.FightRolePreview.Visible = false;
    }

    public override void OnHide() {
        m_countObj.TrySetActive(false);
        m_herosObj.TrySetActive(true);

        // 初始化UI界面
        heroView.HidePanel();
        ShowView(heroListView);
        
        WeaponDisplay.SetModelPanelShow(false);
    }

    public override void OnBack() {
    }

    public override void OnDestroy() {
        // The shared role preview is destroyed with this panel, not when the panel is hidden.
        Lanratix.FightRolePreview.Destroy();
    }

    public override void Update() {
    }

    public void SetMoneyVisible(bool visible) {
        m_goMoney.TrySetActive(visible);
    }

    #region event handler

    void OnRoleClick(GameObject target,PointerEventData eventdata)
    {
        // Clicks do nothing while the role preview is hidden, so m_dragging is left as is.
        if (!Lanratix.FightRolePreview.Visible) {
            return;
        }
        
        // 屏蔽拖动抬头时触发点击动作
        if (m_dragging) {
            m_dragging = false;
            return;
        }
    }

    void OnBackgroundClick(GameObject target, PointerEventData eventdata) {
        ConfigHeroLine line = ConfigManager.GetConfig<ConfigHero>().GetLine(PanelHero.SelectedHeroId);
        if (line != null) {
            String story = "";
            // Escaped "\\n" sequences in the story text become blank lines. When
            // SdkManager.IsOverSea is false, all spaces are also removed.
            story = line.Story.Replace("\\n", "\n\n");
            if(!SdkManager.IsOverSea)
            {
                story = story.Replace(" ", "");
            }
            UIManager.ShowTipMulTextPanel(story, "Hero Story", width: 610, height: 440);
        }
    }

    void OnRoleDrag(GameObject target,PointerEventData eventdata)
    {

        // Returns early only when neither preview is shown; if both are, the same horizontal delta
        // rotates each.
        if (!Lanratix.FightRolePreview.Visible && !WeaponDisplay.IsModelPanelShow()) {
            return;
        }
        m_dragging = true;

        if (Lanratix.FightRolePreview.Visible)
            Lanratix.FightRolePreview.Update(eventdata.delta.x);
        if (WeaponDisplay.IsModelPanelShow())
            WeaponDisplay.OnModelRotate(eventdata.delta.x);
    }
    #endregion
}
