/*
 * Hosts the mall screen, where every tab click goes through tabClick. tabClick hides all content,
 * clears the toggle group, turns on the matching toggle, shows the chosen content and records its
 * name in the static nowtab. Hero, skin, weapon, item, recommended and new content are views
 * created in Init and shown with ShowView. Lottery and rune content are separate panels opened
 * with UIManager.PopPanel and kept so they can be hidden later. OnShow requests the mall record
 * from the server, hides tabs that have no config lines or need level 8, and opens the tab named
 * by the first parameter, or the recommended tab when there is none.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMall : BasePanel
{
    /// <summary>
    /// Preloads the prefab, the skill icon atlas and the sub-panel types, including the lottery and
    /// rune panels that tabClick opens with PopPanel.
    /// </summary>
    public PanelMall()
    {
        SetPanelPrefabPath("UI/Mall/PanelMallBase");
        AddPreLoadRes("UI/Mall/PanelMallBase", EResType.UI);
        AddPreLoadRes("Atlas/SkillIcon", EResType.Atlas);

        AddPreLoadPanel<PanelMallHero>();
        AddPreLoadPanel<PanelMallSkin>();
        AddPreLoadPanel<PanelLottery>();
        AddPreLoadPanel<PanelMallWeapon>();
        AddPreLoadPanel<PanelMallReco>();
        AddPreLoadPanel<PanelRuneShop>();
    }

    public PanelMallHero m_panelhero;

    PanelMallSkin m_panelskin;

    /// <summary>
    /// Not created in Init; assigned only when the lottery tab is first opened, so code that hides
    /// it checks for null first.
    /// </summary>
    PanelLottery m_panelLottery;

    PanelMallWeapon m_panelweapon;

    public PanelMallItem m_panelitem;

    PanelMallReco m_panelReco;

    PanelNewMall m_panelnew;

    /// <summary>
    /// Likewise assigned only when the rune tab is first opened.
    /// </summary>
    PanelRuneShop m_panelRune;

    /// <summary>
    /// OnShow hides this tab when the mall config has no skin lines; m_weapontab follows the same
    /// rule for weapon lines.
    /// </summary>
    GameObject m_skintab;

    GameObject m_weapontab;

    ToggleGroup m_tg;

    Toggle m_reco;

    Toggle m_hero;

    Toggle m_skin;

    Toggle m_off;

    Toggle m_new;

    GameObject m_rune;

    /// <summary>
    /// Marker under the rune tab, shown while the RuneLotteryForFree bubble is active.
    /// </summary>
    GameObject m_bubble;

    GameObject m_choujiang;

    public override void Init()
    {
        m_panelhero = AddView<PanelMallHero>();
        m_panelskin = AddView<PanelMallSkin>();
        m_panelweapon = AddView<PanelMallWeapon>();
        m_panelitem = AddView<PanelMallItem>();
        m_panelReco = AddView<PanelMallReco>();
        m_panelnew = AddView<PanelNewMall>();
        m_skintab = m_tran.Find("mallbg/malltabgroup/content/tabSkin").gameObject;
        m_weapontab = m_tran.Find("mallbg/malltabgroup/content/tabWeapon").gameObject;
        m_tg = m_tran.Find("mallbg/malltabgroup/content").GetComponent<ToggleGroup>();

        m_reco = m_tran.Find("mallbg/malltabgroup/content/tabReco").GetComponent<Toggle>();
        m_hero = m_tran.Find("mallbg/malltabgroup/content/tabHero").GetComponent<Toggle>();
        m_off = m_tran.Find("mallbg/malltabgroup/content/tabOff").GetComponent<Toggle>();
        m_new = m_tran.Find("mallbg/malltabgroup/content/tabNew").GetComponent<Toggle>();
        m_skin = m_tran.Find("mallbg/malltabgroup/content/tabSkin").GetComponent<Toggle>();
        m_rune = m_tran.Find("mallbg/malltabgroup/content/tabRune").gameObject;
        m_choujiang = m_tran.Find("mallbg/malltabgroup/content/tabChoujiang").gameObject;
        m_bubble = m_tran.Find("mallbg/malltabgroup/content/tabRune/Image").gameObject;
    }

    public override void InitEvent()
    {
        // Back opens the main panel rather than hiding this one.
        UGUIClickHandler.Get(m_tran.Find("back")).onPointerClick += delegate (GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            UIManager.ShowPanel<PanelMain2>();
        };
        // All tab objects share one handler that routes by the clicked object's name, so the
        // object names must match the strings compared in tabClick.
        UGUIClickHandler.Get(m_tran.Find("mallbg/malltabgroup/content/tabHero")).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_tran.Find("mallbg/malltabgroup/content/tabSkin")).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_tran.Find("mallbg/malltabgroup/content/tabChoujiang")).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_tran.Find("mallbg/malltabgroup/content/tabWeapon")).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_tran.Find("mallbg/malltabgroup/content/tabOff")).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_tran.Find("mallbg/malltabgroup/content/tabReco")).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_tran.Find("mallbg/malltabgroup/content/tabNew")).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_tran.Find("mallbg/malltabgroup/content/tabRune")).onPointerClick += OnClickToggle;

        // Opens the recommended tab as soon as handlers are attached; the ui_bubble_change event
        // keeps the rune marker current.
        tabClick("tabReco");
        AddEventListener("ui_bubble_change", UpdateBubble);
    }

    /// <summary>
    /// Name of the tab last opened. It is static, so it is shared by every instance and kept after
    /// the panel hides; both lottery variants store "tabChoujiang".
    /// </summary>
    public static string nowtab = "";

    public void OnClickToggle(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        tabClick(target.name);
    }

    void UpdateBubble()
    {
        ExtendFuncHelper.TrySetActive(m_bubble, GameCore.BubbleManager.HasBubble("RuneLotteryForFree"));
    }

    /// <summary>
    /// Hides every content view, and the lottery and rune panels only once they have been opened.
    /// </summary>
    void HideAllPanel()
    {
        m_panelskin.HidePanel();
        m_panelweapon.HidePanel();
        m_panelitem.HidePanel();
        m_panelReco.HidePanel();
        m_panelhero.HidePanel();
        m_panelnew.HidePanel();
        if (m_panelLottery != null) m_panelLottery.HidePanel();
        if (m_panelRune != null) m_panelRune.HidePanel();
    }

    /// <summary>
    /// Each branch hides all content and clears the toggle group before turning one toggle on, so
    /// exactly one tab shows as selected; a name that matches no branch, null included, changes
    /// nothing.
    /// </summary>
    public void tabClick(string name)
    {
        if (name == "tabHero")
        {
            HideAllPanel();
            ShowView(m_panelhero);
          
            m_tg.SetAllTogglesOff();
            m_hero.isOn = true;
            nowtab = name;
            
        }
        else if (name == "tabSkin")
        {
            HideAllPanel();
            m_tg.SetAllTogglesOff();
            m_skin.isOn = true;
            ShowView(m_panelskin);
            nowtab = name;
           
        }
        else if (name == "tabChoujiang")
        {
            // Below level 8 this branch does nothing at all, while the two lottery variants below
            // show a tip instead.
            if (Data.Instance.level >= 8)
            {
                HideAllPanel();
                m_tg.SetAllTogglesOff();
                m_choujiang.GetComponent<Toggle>().isOn = true;
                m_panelLottery = UIManager.PopPanel<PanelLottery>();
                nowtab = name;
                
            }
        }
        else if(name == "tabChoujiangVounch")
        {
            if (Data.Instance.level >= 8)
            {
                HideAllPanel();
                m_tg.SetAllTogglesOff();
                m_choujiang.GetComponent<Toggle>().isOn = true;
                // The two variants differ only in the parameter handed to the lottery panel: 0
                // here and 1 in the diamond variant.
                m_panelLottery = UIManager.PopPanel<PanelLottery>(new object[] { 0 });
                nowtab = "tabChoujiang";

            }
            else
            {
                TipsManager.Instance.ShowTip("Lottery unlocked at Lv.8");
            }
        }
        else if (name == "tabChoujiangDiamond")
        {
            if (Data.Instance.level >= 8)
            {
                HideAllPanel();
                m_tg.SetAllTogglesOff();
                m_choujiang.GetComponent<Toggle>().isOn = true;
                m_panelLottery = UIManager.PopPanel<PanelLottery>(new object[] { 1 });
                nowtab = "tabChoujiang";

            }
            else
            {
                TipsManager.Instance.ShowTip("Lottery unlocked at Lv.8");
            }
        }
        else if (name == "tabRune")
        {
            HideAllPanel();
            m_tg.SetAllTogglesOff();
            m_rune.GetComponent<Toggle>().isOn = true;
            // The rune shop is opened with the parameter "mall".
            m_panelRune = UIManager.PopPanel<PanelRuneShop>(new object[] { "mall" });
            nowtab = name;

        }
        else if (name == "tabWeapon")
        {
            HideAllPanel();
            m_tg.SetAllTogglesOff();
            m_weapontab.GetComponent<Toggle>().isOn = true;
            ShowView(m_panelweapon);
            nowtab = name;

        }
        else if (name == "tabOff")
        {
            HideAllPanel();
            ShowView(m_panelitem);
            
            m_tg.SetAllTogglesOff();
            m_off.isOn = true;
            nowtab = name;
            
        }
        else if (name == "tabReco")
        {
            HideAllPanel();
            ShowView(m_panelReco);
            
            m_tg.SetAllTogglesOff();
            m_reco.isOn = true;
            nowtab = name;
           

        }
        else if(name == "tabNew")
        {
            HideAllPanel();
            ShowView(m_panelnew);

            m_tg.SetAllTogglesOff();
            m_new.isOn = true;
            nowtab = name;
        }
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
        // Hides the popped panels, which do not close with this panel's views, and tells listeners
        // to hide the rune chip display that OnShow turns on.
        if (m_panelLottery != null) m_panelLottery.HidePanel();
        if (m_panelRune != null) m_panelRune.HidePanel();
        GameDispatcher.Dispatch<bool>("ui_rune_show_rune_chip", false);
    }

    public override void OnShow()
    {
        NetLayer.Send(new tos_player_mall_record());
        // Weapon and skin tabs are hidden when the mall config has no lines of that kind; the
        // lottery and rune tabs need level 8.
        ExtendFuncHelper.TrySetActive(m_weapontab, ConfigManager.GetConfig<ConfigMall>().GetWeaponMallLine().Length != 0);
        ExtendFuncHelper.TrySetActive(m_skintab, ConfigManager.GetConfig<ConfigMall>().GetSkinMallLine().Length != 0);
        ExtendFuncHelper.TrySetActive(m_choujiang, Data.Instance.level >= 8);
        if (HasParams(1))
        {
            // A first parameter that is not a string becomes null, which matches no branch in
            // tabClick, so no tab is opened.
            string name = m_params[0] as string;
            tabClick(name);
        }
        else
        {
            tabClick("tabReco");
        }

        ExtendFuncHelper.TrySetActive(m_rune, Data.Instance.level >= 8);
        ExtendFuncHelper.TrySetActive(m_bubble, GameCore.BubbleManager.HasBubble("RuneLotteryForFree"));
        GameDispatcher.Dispatch<bool>("ui_rune_show_rune_chip", true);
    }

    public override void Update()
    {
    }
}
