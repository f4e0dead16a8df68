/*
 * Runs the settings window and its tab bar. Basic, Set and Shot tabs open PanelParamSetting or
 * switch its content, and the key tab swaps it for PanelPCKeySetting. Each tab handler first hides
 * whichever of the two panels is not wanted, then reuses the open PanelParamSetting or pops a new
 * one. PlayerPrefs flags decide whether the shot tab's bubble is shown and whether the one-time
 * setting guide runs. Opening and closing are announced through GameDispatcher as
 * "ui_setting_open" and "ui_setting_close".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelSetting : BasePanel
{
	GameObject m_goQuit;
	GameObject m_goReturn;
	GameObject m_btnBasic;
	GameObject m_BtnSet;
	GameObject m_btnKeySet;
	GameObject m_btnShot;
	GameObject m_btnBubble;

	public PanelSetting()
	{
		SetPanelPrefabPath("UI/Setting/PanelSetting");
		AddPreLoadRes("UI/Setting/PanelSetting", EResType.UI);
		// PanelParamSetting is preloaded with this panel because OnShow pops it right away.
		AddPreLoadPanel<PanelParamSetting>();
	}

	public override void Init()
	{
		m_btnBasic = m_tran.Find("tabBtn/TabBasic").gameObject;
		m_BtnSet = m_tran.Find("tabBtn/TabBtnSet").gameObject;
		m_btnKeySet = m_tran.Find("tabBtn/TabKeySet").gameObject;
		m_btnShot = m_tran.Find("tabBtn/TabShotSet").gameObject;
		// The key tab starts hidden, and OnShow makes it visible only on pc or web.
		ExtendFuncHelper.TrySetActive(m_btnKeySet, false);
		m_btnBubble = m_tran.Find("tabBtn/TabShotSet/bubble").gameObject;
	}
	
	public override void InitEvent()
	{
		UIEventListenerCustom.Get(m_btnBasic).onClick = onClickBtnBasicHandler;
        UIEventListenerCustom.Get(m_BtnSet).onClick = onClickBtnSetHandler;
        UIEventListenerCustom.Get(m_btnKeySet).onClick = onClickBtnKeySetHandler;
		UIEventListenerCustom.Get(m_btnShot).onClick = onClickBtnShotSetHandler;
    }
	void onClickBtnBasicHandler(GameObject target, PointerEventData eventData)
	{
		if (UIManager.IsOpen<PanelPCKeySetting>())
		{
			UIManager.GetPanel<PanelPCKeySetting>().HidePanel();
		}

		if (UIManager.IsOpen<PanelParamSetting>())
		{
			UIManager.GetPanel<PanelParamSetting>().ShowTabContend(true);
		}
		else
		{
			// The single flag true selects the same content as ShowTabContend(true) when the panel
			// is already open.
			object[] param = new object[] { true };
			UIManager.PopPanel<PanelParamSetting>(param, false, this);
		}

	}
	void onClickBtnSetHandler(GameObject target, PointerEventData eventData)
	{
		if (UIManager.IsOpen<PanelPCKeySetting>())
		{
			UIManager.GetPanel<PanelPCKeySetting>().HidePanel();
		}

		if (UIManager.IsOpen<PanelParamSetting>())
		{
			UIManager.GetPanel<PanelParamSetting>().ShowTabContend(false);
		}
		else
		{
			// The false flag mirrors ShowTabContend(false), so the panel shows the same content
			// whether it was open already or newly popped.
			object[] param = new object[] { false};
			UIManager.PopPanel<PanelParamSetting>(param, false, this);
		}

	}
    void onClickBtnKeySetHandler(GameObject target, PointerEventData eventData)
    {
		// The key tab is also grayed out below level 8, but this check still stops a click that
		// reaches the handler. For example, level 7 shows the tip and opens nothing.
		if (PlayerSystem.roleData.level < 8)
		{
			UIManager.ShowTipPanel("8"+" Level is required to unlock customizing keys");
			return;
		}
        if (UIManager.IsOpen<PanelParamSetting>()) UIManager.GetPanel<PanelParamSetting>().HidePanel();
        UIManager.PopPanel<PanelPCKeySetting>();
	}

	void onClickBtnShotSetHandler(GameObject target, PointerEventData eventData)
	{
		if (UIManager.IsOpen<PanelPCKeySetting>())
		{
			UIManager.GetPanel<PanelPCKeySetting>().HidePanel();
		}

		if (UIManager.IsOpen<PanelParamSetting>())
		{
			UIManager.GetPanel<PanelParamSetting>().ShowShotTab();
		}
		else
		{
			// The extra 1 goes with the true flag when popping the panel, and it matches the
			// ShowShotTab call used when the panel is already open.
			object[] param = new object[] { true, 1 };
			UIManager.PopPanel<PanelParamSetting>(param, false, this);
		}
		// Marks the setting as used, so this call and every later OnShow hide the bubble.
		PlayerPrefs.SetString("player_has_used_setting", WWW.EscapeURL("TRUE"));
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("player_has_used_setting")))
		{
			ExtendFuncHelper.TrySetActive(m_btnBubble, true);
		}
		else
		{
			ExtendFuncHelper.TrySetActive(m_btnBubble, false);
		}
		GameDispatcher.Dispatch("player_has_used_setting");
	}


	public override void OnShow()
	{
		// The bubble stays on until the shot tab has been clicked once.
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("player_has_used_setting")))
		{
			ExtendFuncHelper.TrySetActive(m_btnBubble, true);
		}
		else
		{
			ExtendFuncHelper.TrySetActive(m_btnBubble, false);
			GameDispatcher.Dispatch("player_has_used_setting");
		}
		if (Driver.m_platform == EnumPlatform.pc || Driver.m_platform == EnumPlatform.web)
		{
			ExtendFuncHelper.TrySetActive(m_btnKeySet, true);
			// Below level 8 the tab is grayed and its Toggle is disabled, and from level 8 both
			// are restored, so the state is rebuilt on each show.
			if (PlayerSystem.roleData.level < 8)
			{
				Util.SetGoGrayShader(m_btnKeySet, true);
				m_btnKeySet.GetComponent<Toggle>().enabled = false;
			}
			else
			{
				Util.SetGoGrayShader(m_btnKeySet, false);
				m_btnKeySet.GetComponent<Toggle>().enabled = true;
			}
		}
		// Each show resets to the Basic tab and opens PanelParamSetting with the matching true
		// flag.
		m_btnBasic.GetComponent<Toggle>().isOn = true;
		UIManager.PopPanel<PanelParamSetting>(new object[]{ true}, false, this);
		GameDispatcher.Dispatch("ui_setting_open");
		// The guide runs only outside battle, only while PanelRaise is closed, and only once. The
		// flag is written at once, so showing again before the 0.5 second timer fires does not
		// schedule a second guide.
		if (!UIManager.IsBattle() && !UIManager.IsOpen<PanelRaise>() && string.IsNullOrEmpty(PlayerPrefs.GetString("player_has_setting_guide"))) {
			TimerManager.SetTimeOut(0.5f, new System.Action(StartGuide));
			PlayerPrefs.SetString("player_has_setting_guide", WWW.EscapeURL("TRUE"));
		}
    }
	void StartGuide() {
		GuideManager.StartChapterName("Setting");
	}
	/// <summary>
	/// Both OnHide and OnDestroy send the close event, so listeners hear it whether the panel is
	/// hidden or destroyed.
	/// </summary>
	public override void OnHide()
	{
		GameDispatcher.Dispatch("ui_setting_close");
	}

	public override void OnBack()
	{
	}

	public override void OnDestroy()
	{
		GameDispatcher.Dispatch("ui_setting_close");
	}

	public override void Update()
	{
	}

	void OnClickQuitBattle(GameObject target, PointerEventData eventData)
	{
		// The wording depends on the channel: "match" warns of a double score deduction, and any
		// other channel warns of losing rewards.
		string message = Lanratix.FightManager.Instance.battle_info.channel_type == "match" ? "You will be deducted double Score if you quit midway. Do you want to quit now?" : "You won't be able to get any reward if you quit midway. Do you want to quit now?";
		string okLabel = "Quit";
		string cancelLabel = "Back";
		// A dead hero, a missing battle_state or state 0 turns the prompt into a plain confirm
		// with a Cancel label.
		if ((HeroMain.singleton != null && !HeroMain.singleton.heroData.alive) || Lanratix.FightManager.Instance.battle_state == null || Lanratix.FightManager.Instance.battle_state.state == 0)
		{
			message = "Confirm to quit?";
			okLabel = "Quit";
			cancelLabel = "Cancel";
		}
		// Ranked fights are found by the fight type containing "rank"; this wording replaces
		// either earlier choice.
		if (!(HeroMain.singleton != null && !HeroMain.singleton.heroData.alive) && global::졶.WorldManager.singleton.GetFightType().Contains("rank"))
		{
			message = "Tons of Ladder Score will be deducted if you withdraw from Ladder Match midway. Continue?";
			okLabel = "Quit";
			cancelLabel = "Back";
		}
		// Confirming sends tos_fight_leave and closes both this panel and PanelParamSetting.
		// Cancelling goes through OnClickBackBattle.
		UIManager.ShowTipPanel(message, delegate ()
		{
			tos_fight_leave pro = new tos_fight_leave();
			NetManager.Send(pro);
			HidePanel();
			HideParamSetting();
		}, delegate ()
		{
			OnClickBackBattle(target, eventData);
		}, false, true, okLabel, cancelLabel);
	}

	public void OnClickBackBattle(GameObject target, PointerEventData eventData)
	{
		HidePanel();
		HideParamSetting();
		// Going back to battle on a non-mobile platform turns full-screen mode back on.
		if (!Driver.isMobilePlatform) UIManager.fullScreen = true;
	}
	void ShowSetting(bool bShow)
	{
		if (bShow)
		{
			// Pops PanelParamSetting first, then shows this panel with a 0.75 value among its
			// arguments.
			UIManager.PopPanel<PanelParamSetting>();
			ShowPanel(null, false, null, 0.75f, false, true);
		}
		else
		{
			HideParamSetting();
		}
	}
	void HideParamSetting()
	{
		PanelParamSetting panel = UIManager.GetPanel<PanelParamSetting>();
		// Does nothing when no PanelParamSetting exists.
		if (panel != null) panel.HidePanel();
	}
}
