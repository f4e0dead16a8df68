/*
 * Shows the feedback panel: the player picks a feedback type, types text and sends it to the
 * server as a complaint message. Init caches the input field and fills the customer-service text
 * from platform config. InitEvent wires the type buttons, which only set m_type, plus the send and
 * close buttons. SendText reads m_type at send time, so the last type clicked is used, defaulting
 * to the bug type set in Init.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;


/// <summary>
/// 意见反馈 
/// </summary>
public class PanelAdvice : BasePanel
{
	private InputField m_adviceInput;
	private Text QQText;
	//意见反馈类型 10/登录-帐号相关 11/bug反馈-游戏功能问题 12/投诉-GM 13/其他-旧
	private int m_type;
	public PanelAdvice()
	{
		SetPanelPrefabPath("UI/Setting/PanelAdvice");

		AddPreLoadRes("UI/Setting/PanelAdvice", EResType.UI);
		AddPreLoadRes("Atlas/Setting", EResType.Atlas);
	}

	public override void Init()
	{
		m_adviceInput = m_tran.Find("InputField").GetComponent<InputField>();
		m_adviceInput.gameObject.AddComponent<InputFieldFix>();

		m_type = (int)FEEDBACK_TYPE.FEEDBACK_TYPE_BUG;
		QQText = m_tran.Find("QQgroup").GetComponent<Text>();
		QQText.text = ConfigManager.GetConfig<ConfigPlatformContent>().GetContent("CustomerService");

	}

	public override void InitEvent()
	{
		UGUIClickHandler.Get(m_tran.Find("typeGroup/bug")).onPointerClick += (target, eventData) =>
		{
			m_type = (int)FEEDBACK_TYPE.FEEDBACK_TYPE_BUG;

		};
		UGUIClickHandler.Get(m_tran.Find("typeGroup/advice")).onPointerClick += (target, eventData) =>
		{
			m_type = (int)FEEDBACK_TYPE.FEEDBACK_TYPE_OTHER;

		};
		UGUIClickHandler.Get(m_tran.Find("typeGroup/other")).onPointerClick += (target, eventData) =>
		{
			m_type = (int)FEEDBACK_TYPE.FEEDBACK_TYPE_ACCOUNT;
		};
		UGUIClickHandler.Get(m_tran.Find("Send")).onPointerClick += SendText;
		UGUIClickHandler.Get(m_tran.Find("close")).onPointerClick += (target, eventData) =>
		{
			HidePanel();
		};
	}

	void SendText(GameObject target, PointerEventData data)
	{
		// Empty input shows a tip and sends nothing; text made only of spaces passes this check.
		if (m_adviceInput.text == "")
		{
			TipsManager.Instance.ShowTips("Feedback cannot be empty");
			return;
		}
		tos_player_complain msg = new tos_player_complain();
		msg.complain_type = m_type;
		msg.content = m_adviceInput.text;
		NetLayer.Send(msg);

		// The success tip and the cleared field follow the send straight away, without waiting for
		// any server reply.
		TipsManager.Instance.ShowTips("Successfully submitted the feedback. Thanks for your participation.");
		m_adviceInput.text = "";
	}

	public override void OnBack() { }

	public override void OnDestroy() { }

	public override void OnHide() { }

	public override void OnShow() { }

	public override void Update() { }
}
