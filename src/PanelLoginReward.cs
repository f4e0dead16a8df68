/*
 * Welfare hub panel with a column of tab toggles, each opening a different reward sub-panel as a
 * popup. m_curPopPanel tracks the one popup currently open: every tab handler hides it before
 * popping the next, so normally only one sub-panel is visible. Red-dot bubbles on the tabs come
 * from GameCore.BubbleManager. They refresh on show and whenever the "ui_bubble_change" event
 * fires. OnShow decides which tabs exist (gift code, share per platform) and which sub-panel opens
 * first. OnHide closes every known sub-panel type by looking each one up, not just the tracked
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//@debug
public class PanelLoginReward : BasePanel
{
	private GameObject m_lvlbubble;
	private GameObject m_signbubble;
	private GameObject m_onlinebubble;
	private GameObject m_masterbubble;
	private GameObject m_sharebubble;
	private GameObject m_herobubble;
    private GameObject m_investbubble;

	private GameObject m_btnBack;
	/// <summary>
	/// The sub-panel popped by the last tab action. It is null until the first one opens, and it is
	/// replaced (after hiding) on each switch.
	/// </summary>
	private BasePanel m_curPopPanel;
	private Toggle m_toggleSign;

	private Transform m_keyreward;
	private Transform m_sharereward;

	private Toggle m_toggleLevelreward;
	private Toggle m_toggleSharereward;
	private Toggle m_online;


	public PanelLoginReward()
	{
		SetPanelPrefabPath("UI/Activity/PanelLoginReward");
		
		AddPreLoadRes("UI/Activity/PanelLoginReward", EResType.UI);
		AddPreLoadRes("Atlas/Common", EResType.Atlas);
		AddPreLoadRes("Atlas/Icon", EResType.Atlas);
		AddPreLoadRes("Atlas/Main", EResType.Atlas);
		AddPreLoadRes("Atlas/Activity",EResType.Atlas);
	}
	
	public override void Init()
	{
		m_lvlbubble = transform.Find("frame/group/content/levelreward/bubble").gameObject;
		m_signbubble = transform.Find("frame/group/content/signreward/bubble").gameObject;
		m_onlinebubble = transform.Find("frame/group/content/onlinereward/bubble").gameObject;
		m_masterbubble = transform.Find("frame/group/content/masterreward/bubble").gameObject;
		m_sharebubble = transform.Find("frame/group/content/sharereward/bubble").gameObject;
        m_investbubble = transform.Find("frame/group/content/touzireward/bubble").gameObject;
		m_btnBack = transform.Find("frame/btnBack").gameObject;
		m_toggleSign = transform.Find ("frame/group/content/signreward").GetComponent<Toggle> ();
		m_herobubble = transform.Find("frame/group/content/heroreward/bubble").gameObject;
		m_keyreward = transform.Find ("frame/group/content/keyreward");
		m_sharereward = transform.Find ("frame/group/content/sharereward");
		m_toggleLevelreward = transform.Find("frame/group/content/levelreward").GetComponent<Toggle>();
		m_toggleSharereward = transform.Find("frame/group/content/sharereward").GetComponent<Toggle>();
		m_online = transform.Find("frame/group/content/onlinereward").GetComponent<Toggle>();
	}

	public override void InitEvent()
	{
		transform.Find("frame/group/content/sharereward").gameObject.Click(OnChangeShareRewardView);
		transform.Find("frame/group/content/onlinereward").gameObject.Click(OnChangeOnlineRewardView);
		transform.Find("frame/group/content/levelreward").gameObject.Click(OnChangeLevelRewardView);
		transform.Find("frame/group/content/signreward").gameObject.Click(OnChangeSignRewardView);
		transform.Find("frame/group/content/keyreward").gameObject.Click(OnChangeKeyRewardView);
		transform.Find("frame/group/content/masterreward").gameObject.Click(OnChangeMasterRewardView);
		transform.Find("frame/group/content/heroreward").gameObject.Click(OnChangeHeroRewardView);
        transform.Find("frame/group/content/touzireward").gameObject.Click(OnChangeTouziRewardView);
		m_btnBack.Click((GameObject target, PointerEventData eventData) => {
            // The back button leaves for the main panel instead of just hiding, unlike OnBack
            // below.
            UIManager.ShowPanel<PanelMain2>(null, true);
		});

		// Lets other systems refresh the tab red dots while this panel is open, without reopening
		// it.
		AddEventListener("ui_bubble_change",UpdateBubble);
	}

	private void UpdateBubble()
	{
		// TrySetActive takes the target and a flag. Each bubble shows when BubbleManager reports a
		// pending reward under the matching key.
		ExtendFuncHelper.TrySetActive (m_lvlbubble, GameCore.BubbleManager.HasBubble("WelfareLevelReward"));
		ExtendFuncHelper.TrySetActive (m_onlinebubble, GameCore.BubbleManager.HasBubble("WelfareOnlineReward"));
		ExtendFuncHelper.TrySetActive (m_signbubble, GameCore.BubbleManager.HasBubble("WelfareSignReward"));
		// The share bubble is always hidden, regardless of any bubble state.
		ExtendFuncHelper.TrySetActive (m_sharebubble, false);
		ExtendFuncHelper.TrySetActive (m_herobubble, GameCore.BubbleManager.HasBubble("HeroCardReward"));
        ExtendFuncHelper.TrySetActive(m_investbubble, GameCore.BubbleManager.HasBubble("Investment"));
	}
	
	public override void OnShow()
	{
		UpdateBubble ();
		// The gift-code tab exists only when the server config enables it.
		ExtendFuncHelper.TrySetActive (m_keyreward.gameObject,GlobalConfig.serverValue.giftCode_open);

		// Share tab visibility uses a separate server switch for pc, web and ios. Every other
		// platform falls back to share_open.
		if(Driver.m_platform == EnumPlatform.pc)
		{
			ExtendFuncHelper.TrySetActive (m_sharereward.gameObject,GlobalConfig.serverValue.share_open_pc);
		}else if(Driver.m_platform == EnumPlatform.web)
		{
			ExtendFuncHelper.TrySetActive (m_sharereward.gameObject,GlobalConfig.serverValue.share_open_web);
		}else if(Driver.m_platform == EnumPlatform.ios)
		{
			ExtendFuncHelper.TrySetActive (m_sharereward.gameObject,GlobalConfig.serverValue.share_open_ios);
		}else{
			ExtendFuncHelper.TrySetActive (m_sharereward.gameObject,GlobalConfig.serverValue.share_open);
		}


		if(HasParams(1))
		{
			// The first parameter acts as a tag. Only "shareshop" has an effect; any other tag
			// opens no sub-panel.
			string tag = m_params[0] as string;
			if(tag == "shareshop" )
			{
				if (m_curPopPanel != null)
				{
					m_curPopPanel.HidePanel();
				}
				// Opens the share frame in its "shop" mode in place of the normal share tab. The
				// earlier popup, if any, is hidden first so the two don't stack.
				m_curPopPanel = UIManager.PopPanel<PanelShareFrame>(new object[]{"shop"},true,null,false,LayerType.POP,true,0.5f);
				m_curPopPanel.ShowPanel(null,false,null,0.75f,false,true);
			}
		}else{
			// With no parameters the share tab is the default view, and its toggle is set on to
			// match.
			ShowShareRewardView();
			m_toggleSharereward.isOn = true;
		}
	}

	public override void OnHide()
	{
		// Each sub-panel type that may have been opened from here is looked up and hidden. This
		// catches popups even if m_curPopPanel no longer points at them.
		if(UIManager.GetPanel<PanelSubSignReward>()!=null)
		{
			UIManager.GetPanel<PanelSubSignReward>().HidePanel();
		}
		if(UIManager.GetPanel<PanelSubKeyReward>()!=null)
		{
			UIManager.GetPanel<PanelSubKeyReward>().HidePanel();
		}
		if(UIManager.GetPanel<PanelSubWelfare>()!=null)
		{
			UIManager.GetPanel<PanelSubWelfare>().HidePanel();
		}
		if(UIManager.GetPanel<PanelShare>()!=null)
		{
			UIManager.GetPanel<PanelShare>().HidePanel();
		}
		if(UIManager.GetPanel<PanelShareFrame>()!=null)
		{
			UIManager.GetPanel<PanelShareFrame>().HidePanel();
		}
        if(UIManager.GetPanel<PanelInvestment>()!=null)
        {
            UIManager.GetPanel<PanelInvestment>().HidePanel();
        }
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

	/// <summary>
	/// Picks the first tab with a pending reward in the order level, online, sign. When none have a
	/// bubble it changes nothing. Handlers are called with null arguments because they ignore them.
	/// </summary>
	void SwitchSubPanel(){
		bool buildreward = GameCore.BubbleManager.HasBubble("WelfareLevelReward");
		bool online = GameCore.BubbleManager.HasBubble("WelfareOnlineReward");
		bool signreward = GameCore.BubbleManager.HasBubble("WelfareSignReward");

		if(buildreward)
		{
			m_toggleLevelreward.isOn = true;
			OnChangeLevelRewardView(null,null);
			return;
		}

		if(online)
		{
			m_online.isOn = true;
			OnChangeOnlineRewardView(null,null);
			return;
		}

		if(signreward)
		{
			OnChangeSignRewardView(null,null);
			return;
		}
	}

	/// <summary>
	/// Hero and master tabs only close the current popup and open nothing in its place, leaving
	/// m_curPopPanel pointing at the hidden panel.
	/// </summary>
	void OnChangeHeroRewardView(GameObject target, PointerEventData eventData)
	{
		if(m_curPopPanel != null)
		{
			m_curPopPanel.HidePanel();
		}
	}

	void OnChangeShareRewardView(GameObject target, PointerEventData eventData)
	{
		ShowShareRewardView();
	}

	void OnChangeMasterRewardView(GameObject target, PointerEventData eventData)
	{
		if(m_curPopPanel != null)
		{
			m_curPopPanel.HidePanel();
		}
	}

	void OnChangeKeyRewardView(GameObject target, PointerEventData eventData)
	{
		if(m_curPopPanel != null)
		{
			m_curPopPanel.HidePanel();
		}
		// Key, share, sign and welfare popups are opened with this panel as their parent, while
		// the investment and share-frame popups pass null there.
		m_curPopPanel = UIManager.PopPanel<PanelSubKeyReward>(null,false,this,false,LayerType.POP,false,0.5f);
		m_curPopPanel.ShowPanel(null,false,null,0.75f,false,true);
	}

    void OnChangeTouziRewardView(GameObject target, PointerEventData eventData)
    {
        if(m_curPopPanel != null)
        {
            m_curPopPanel.HidePanel();
        }
        // Unlike the key and share popups, this one passes true as the second PopPanel argument,
        // the same as the share-frame popup.
        m_curPopPanel = UIManager.PopPanel<PanelInvestment>(null,true,null,false,LayerType.POP,true,0.5f);
        m_curPopPanel.ShowPanel(null,false,null,0.75f,false,true);
    }

	void OnChangeSignRewardView(GameObject target, PointerEventData eventData)
	{
		ShowSignReward();
	}

	void OnChangeLevelRewardView(GameObject target, PointerEventData eventData)
    {
		// The number chooses which welfare list PanelSubWelfare shows. Level uses 1, online 2,
		// pass 3 and compete 4, each paired with its own hint text.
		ShowWelfarePanel(1,"When Military Rank is higher,\navailable rewards are more abundant.");
    }

	void OnChangeOnlineRewardView(GameObject target, PointerEventData eventData)
	{
		// Sets the toggle itself, so the tab looks selected even when this runs from
		// SwitchSubPanel instead of a click.
		m_online.isOn = true;
		ShowWelfarePanel(2,"Stay online longer\navailable rewards are more abundant.");
	}

	void OnChangePassRewardView(GameObject target, PointerEventData eventData)
	{
		ShowWelfarePanel(3,"Clear the corresponding stage to claim rewards");
	}

	void OnChangeCompeteRewardView(GameObject target, PointerEventData eventData)
	{
		ShowWelfarePanel(4,"Seize a higher place in Qualifying Contest to earn better rewards");
	}

	void OnClickClose(GameObject target, PointerEventData eventData)
	{
		if(m_curPopPanel != null)
		{
			m_curPopPanel.HidePanel();
		}
		HidePanel();
	}

	void ShowShareRewardView(){
		if(m_curPopPanel != null)
		{
			m_curPopPanel.HidePanel();
		}
		m_curPopPanel = UIManager.PopPanel<PanelShare>(null,false,this,false,LayerType.POP,false,0.5f);
	 	// Share and key popups get an explicit ShowPanel call after PopPanel, while the sign and
	 	// welfare popups below do not.
	 	m_curPopPanel.ShowPanel(null,false,null,0.75f,false,true);
	}

	void ShowSignReward() {
		if(m_curPopPanel != null)
		{
			m_curPopPanel.HidePanel();
		}
		m_curPopPanel = UIManager.PopPanel<PanelSubSignReward>(null,false,this,false,LayerType.POP,false,0.5f);
		// The sign toggle is set here rather than in the click handler, so it stays on however the
		// sign view was opened.
		m_toggleSign.isOn = true;
	}

	void ShowWelfarePanel(int tag, string strDesc)
	{
		if(m_curPopPanel != null)
		{
			m_curPopPanel.HidePanel();
		}
		// The tag and description travel as the popup's parameter array, in that order.
		m_curPopPanel = UIManager.PopPanel<PanelSubWelfare>(new object[]{tag,strDesc},false,this,false,LayerType.POP,false,0.5f);
	}
}
