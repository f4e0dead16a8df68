/*
 * Shows a small tip with two modes chosen by the first show parameter. Mode 1 is a kick vote with
 * Accept and Object buttons, and each button sends tos_fight_vote_kick with its own choice before
 * hiding. Mode 2 shows two text lines with the G and R backgrounds and only an OK button. Either
 * button closes the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelTransparentTip : BasePanel
{
	Text title;
	Text text0;
	Text text1;
	Text text2;
	Text textBtnL;
	Text textBtnR;
	GameObject goBtnL;
	GameObject goBtnR;
	GameObject goGBG;
	GameObject goRBG;

	/// <summary>
	/// Holds the mode read in OnShow, and both click handlers use it to decide whether to send a
	/// vote.
	/// </summary>
	int type;
	float _last_time = 0f;
	/// <summary>
	/// A value of -1 means no countdown end time is set.
	/// </summary>
	float _end_time = -1f;
	public PanelTransparentTip()
	{
		SetPanelPrefabPath("UI/Setting/PanelTransparentTip");
		AddPreLoadRes("UI/Setting/PanelTransparentTip", EResType.UI);
		AddPreLoadRes("Atlas/Setting", EResType.Atlas);
	}

	public override void Init()
	{
		title = m_tran.Find("Title").GetComponent<Text>();
		text0 = m_tran.Find("Text0").GetComponent<Text>();
		text1 = m_tran.Find("Text1").GetComponent<Text>();
		text2 = m_tran.Find("Text2").GetComponent<Text>();
		goBtnL = m_tran.Find("ButtonL").gameObject;
		goBtnR = m_tran.Find("ButtonR").gameObject;
		goGBG = m_tran.Find("GBG").gameObject;
		goRBG = m_tran.Find("RBG").gameObject;
		textBtnL = m_tran.Find("ButtonL/Text").GetComponent<Text>();
		textBtnR = m_tran.Find("ButtonR/Text").GetComponent<Text>();
	}

	public override void InitEvent()
	{
		UIEventListenerCustom.Get(goBtnL.transform).onClick = OnLeftBtnClick;
		UIEventListenerCustom.Get(goBtnR.transform).onClick = OnRightBtnClick;
	}

	void OnLeftBtnClick(GameObject target, PointerEventData eventData)
	{
		if (type == 1)
		{
			tos_fight_vote_kick pro = new tos_fight_vote_kick();
			// In a vote, pro_or_con 1 is sent by the Accept button and 2 by the Object button.
			pro.pro_or_con = 1;
			NetManager.Send(pro);
		}
		HidePanel();
	}

	void OnRightBtnClick(GameObject target, PointerEventData eventData)
	{
		if (type == 1)
		{
			tos_fight_vote_kick pro = new tos_fight_vote_kick();
			pro.pro_or_con = 2;
			NetManager.Send(pro);
		}
		HidePanel();
	}

	public override void OnShow()
	{
		if (HasParams(1))
		{
			// Mode 1 reads m_params[1], and mode 2 reads m_params[1] and m_params[2]. Any other
			// mode leaves the previous texts and visibility unchanged.
			type = (int)m_params[0];
			if (type == 1)
			{
				ExtendFuncHelper.TrySetActive(goGBG, false);
				ExtendFuncHelper.TrySetActive(goRBG, false);
				ExtendFuncHelper.TrySetActive(goBtnL, true);
				text1.text = string.Empty;
				text2.text = string.Empty;
				text0.text = (string)m_params[1];
				textBtnL.text = "Accept";
				textBtnR.text = "Object";
			}
			else if (type == 2)
			{
				ExtendFuncHelper.TrySetActive(goGBG, true);
				ExtendFuncHelper.TrySetActive(goRBG, true);
				ExtendFuncHelper.TrySetActive(goBtnL, false);
				text0.text = (string)m_params[1];
				text1.text = (string)m_params[2];
				text2.text = string.Empty;
				textBtnL.text = string.Empty;
				textBtnR.text = "OK";
			}
		}
	}

	public override void OnHide()
	{

	}

	public override void OnBack()
	{
	}

	public override void OnDestroy()
	{

	}

	public override void Update()
	{
	}

	public void setCD(int value)
	{
		// A negative value clears the end time to -1. Otherwise the end is that many seconds from
		// now in real time: value 5 at a realtime of 100 gives 105.
		_end_time = value < 0 ? -1f : Time.realtimeSinceStartup + value;
		_last_time = 0f;
	}
}
