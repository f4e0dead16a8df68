/*
 * Hub panel for rune features with three toggles: equip, recommend and shop. Each toggle pops its
 * own sub-panel, and the previously shown one in m_curPopPanel is hidden first, so one view is up
 * at a time. Showing the hub refreshes the shop's free-lottery bubble, opens the equip view and
 * sends "ui_rune_show_rune_chip" with true. When opened with "runeShop", it switches to the shop.
 * Hiding it closes every sub-panel type and sends the same event with false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;


public class PanelRune : BasePanel
{
    /// <summary>
    /// Sub-panel currently shown; each view switch hides it before replacing it.
    /// </summary>
    private BasePanel m_curPopPanel;
    private GameObject m_btnBack;
    private Toggle m_toggleEquip;
    private Toggle m_toggleRecommend;
    private Toggle m_toggleBag;
    public PanelRune()
    {
        SetPanelPrefabPath("UI/Rune/PanelRune");

        AddPreLoadRes("UI/Rune/PanelRune", EResType.UI);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Rune", EResType.Atlas);
    }

    public override void Init()
    {
        m_btnBack = m_tran.Find("frame/btnBack").gameObject;
        m_toggleEquip = m_tran.Find("frame/group/content/RuneEquip").GetComponent<Toggle>();
        m_toggleRecommend = m_tran.Find("frame/group/content/RuneRecommend").GetComponent<Toggle>();
        m_toggleBag = m_tran.Find("frame/group/content/RuneShop").GetComponent<Toggle>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("frame/group/content/RuneEquip")).onPointerClick += OnChangeRuneEquipClick;
        UGUIClickHandler.Get(m_tran.Find("frame/group/content/RuneRecommend")).onPointerClick += OnChangeRuneRecommendView;
        UGUIClickHandler.Get(m_tran.Find("frame/group/content/RuneShop")).onPointerClick += OnRuneShopView;
        // The back button opens PanelMain2 rather than hiding this panel itself.
        UGUIClickHandler.Get(m_btnBack).onPointerClick += (go, ee) =>
        {
            UIManager.ShowPanel<PanelMain2>();
        };

		// The shop bubble is refreshed on every "ui_bubble_change" event as well as on each show.
		AddEventListener ("ui_bubble_change", UpdateBubble);
    }

	private void UpdateBubble()
	{
		GameCore.BubbleManager.ShowBubble("RuneLotteryForFree",m_tran.Find ("frame/group/content/RuneShop").transform);
	}

	public override void OnShow()
    {
		UpdateBubble ();

        OnChangeRuneEquipView();
        
		GameDispatcher.Dispatch ("ui_rune_show_rune_chip", true);

		// Turns the equip toggle on to match the view opened above; the shop branch below
		// overrides both.
		m_toggleEquip.isOn = true;

		if (HasParams(1) && (string)m_params[0] == "runeShop")
		{
			m_toggleBag.isOn = true;
			// Passes null arguments because the handler does not use them.
			OnRuneShopView(null, null);
		}
    }


   

    public override void OnHide()
    {
        // Each sub-panel type is looked up and hidden separately, so any of them left open is
        // closed, not only m_curPopPanel.
        if (UIManager.GetPanel<PanelRuneEquip>() != null)
        {
            UIManager.GetPanel<PanelRuneEquip>().HidePanel();
        }

        if (UIManager.GetPanel<PanelRuneRecommend>() != null)
        {
            UIManager.GetPanel<PanelRuneRecommend>().HidePanel();
        }

        if (UIManager.GetPanel<PanelRuneShop>() != null)
        {
            UIManager.GetPanel<PanelRuneShop>().HidePanel();
        }    

		GameDispatcher.Dispatch ("ui_rune_show_rune_chip", false);   
    }

    public override void OnBack()
    {
        HidePanel();
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }

    void OnChangeRuneEquipClick(GameObject target, PointerEventData eventData)
    {
        OnChangeRuneEquipView();
    }

    void OnChangeRuneEquipView()
    {
        if (m_curPopPanel != null)
        {
            m_curPopPanel.HidePanel();
        }
        // PopPanel gets this panel as its last argument, and the returned panel is then shown with
        // no parameters.
        m_curPopPanel = UIManager.PopPanel<PanelRuneEquip>(null, false, this);

        m_curPopPanel.ShowPanel(null);

    }
    void OnChangeRuneRecommendView(GameObject target, PointerEventData eventData)
    {
        if (m_curPopPanel != null)
        {
            m_curPopPanel.HidePanel();
        }
        m_curPopPanel = UIManager.PopPanel<PanelRuneRecommend>(null, false, this);

        m_curPopPanel.ShowPanel(null);
    }
    void OnRuneShopView(GameObject target, PointerEventData eventData)
    {
        if (m_curPopPanel != null)
        {
            m_curPopPanel.HidePanel();
        }
        m_curPopPanel = UIManager.PopPanel<PanelRuneShop>(null, false, this);

        m_curPopPanel.ShowPanel(null);
    }

    private void OnClickClose(GameObject target, PointerEventData eventData)
    {
        if (m_curPopPanel != null)
        {
            m_curPopPanel.HidePanel();
        }
        HidePanel();
    }
}
