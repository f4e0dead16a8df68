using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal class PanelTeamChat : BasePanel
{
	private InputField m_smallInputField;
	private Button m_btnAudioAction;
	private Button m_sendback;
	private Button m_motion_btn;
	private ChatView m_smallChatView;
	private Transform m_tranTopbar;
	private Text m_txtUnreadMsg;
	private int m_unreadMsgCount;

	public PanelTeamChat()
	{
		SetPanelPrefabPath("chat_panel");
	}

	public override void Init()
	{
		m_smallInputField = m_tran.Find("input/InputField").GetComponent<InputField>();
		m_smallInputField.gameObject.AddComponent<InputFieldFix>();

		m_btnAudioAction = m_tran.Find("input/audio_action_btn").GetComponent<Button>();
		// The hold-to-talk button starts hidden; OnAudioBtnClick swaps it with the text input.
		m_btnAudioAction.gameObject.TrySetActive(false);
		
		m_sendback = m_tran.Find("input/send_back").GetComponent<Button>();
		m_motion_btn = m_tran.Find("input/motion_btn").GetComponent<Button>();

		m_smallChatView = m_tran.Find("chat_info/content").gameObject.AddComponent<ChatView>();
		m_smallChatView.SetWidth(270f);

		m_tranTopbar = m_tran.Find("imgTopbar");
		m_txtUnreadMsg = m_tran.Find("imgTopbar/Text").GetComponent<Text>();
	}

	public override void InitEvent()
	{
		// These press handlers are registered twice in this method, so each press and release
		// calls showSpeaker twice.
		PressListener.Get(m_btnAudioAction.gameObject).AddPointerDown(delegate (GameObject param0, PointerEventData param1) {
			PanelSpeechSpeaker.showSpeaker(1);
		});
		PressListener.Get(m_btnAudioAction.gameObject).AddPointerUp(delegate (GameObject param0, PointerEventData param1) {
			PanelSpeechSpeaker.showSpeaker(0);
		});

		ClickListener.Get(m_motion_btn.gameObject).AddClick((target, evt) => 
		{
			if (UIManager.IsOpen<PanelChatMotion>())
			{
				UIManager.GetPanel<PanelChatMotion>().HidePanel();
			}
			else
			{
				// The motion panel opens next to the button with an offset of (78, -30), and its
				// selections are appended to the input.
				UIManager.PopChatPanel<PanelChatMotion>(new object[] { target.transform.position, new Vector2(78f, -30f) }, false, this).MotionSelected = OnSelectedMotion;
			}
		});

		ClickListener.Get(m_tran.Find("input/audio")).AddClick(OnAudioBtnClick);
		PressListener.Get(m_btnAudioAction.gameObject).AddPointerDown(delegate (GameObject param0, PointerEventData param1) {
			PanelSpeechSpeaker.showSpeaker(1);
		});
		PressListener.Get(m_btnAudioAction.gameObject).AddPointerUp(delegate (GameObject param0, PointerEventData param1) {
			PanelSpeechSpeaker.showSpeaker(0);
		});

		ClickListener.Get(m_tranTopbar).AddClick(delegate (GameObject param0, PointerEventData param1) {
			m_smallChatView.ResetToTop();
		});

		ClickListener.Get(m_sendback.gameObject).AddClick(OnBtnSendChatMsgClick);
	}

	public override void OnShow()
	{
		// Listeners are added on show and removed in OnHide, so a hidden panel gets no chat or
		// speech events.
		GameDispatcher.AddEventListener<ChatRecord>("ui_new_chat_msg", OnNewChatMsg);
		GameDispatcher.AddEventListener("ui_chat_new_unread_msg", OnNewUnreadMsgAdd);
		GameDispatcher.AddEventListener("ui_chat_all_msg_readed", OnAllMsgReaded);
		GameDispatcher.AddEventListener<int, string>("sdk_speech_complete", OnSpeechHandler);
	}

	void showAllChat()
	{
		ChatRecord[] records = global::졶.ChatHandler.allChatList.ToArray();
		m_smallChatView.ReShowAllItems(records);
	}

	void OnBtnSendChatMsgClick(GameObject target, PointerEventData evtData)
	{
		if (UIManager.IsOpen<PanelChatMotion>())
		{
			UIManager.GetPanel<PanelChatMotion>().HidePanel();
		}
		// The text is sent before the field is cleared. Empty text is ignored in SendChatMsg, but
		// the field is cleared anyway.
		SendChatMsg(m_smallInputField.text);
		if (m_smallInputField != null)
		{
			m_smallInputField.text = "";
		}
	}

	/// <summary>
	/// The audio data and duration parameters are accepted but not used when building the message.
	/// </summary>
	void SendChatMsg(string content, byte[] audioData = null, int duration = 0)
	{
		if (string.IsNullOrEmpty(content))
		{
			return;
		}
		content = Common.WordFilter.ReplaceWord(content);
		ChatModel.singleton.SendMessage(new Message(MessageType.SmallTeam, MainPlayer.Id, MainPlayer.Info.name, MainPlayer.Info.level, content));
	}

	void OnNewChatMsg(ChatRecord msg)
	{
		if (msg.m_eChannel == CHAT_CHANNEL.CC_CORPS_TEAM)
		{
			// Shows the record at index 0 of the cache rather than the one passed in, so this
			// relies on new records being placed first.
			m_smallChatView.AddItem(global::졶.ChatHandler.mercenaryGroupChatList[0]);
		}
	}

	void OnSelectedMotion(string key)
	{
		// Adding the emote key is refused if it would go past the character limit. Nothing is cut
		// down to fit.
		if (m_smallInputField.text.Length + key.Length > m_smallInputField.characterLimit)
			return;

		m_smallInputField.text += key;
	}

	void OnAudioBtnClick(GameObject target, PointerEventData eventData)
	{
		if (UIManager.IsOpen<PanelChatMotion>())
		{
			UIManager.GetPanel<PanelChatMotion>().HidePanel();
		}
		if (SdkManager.IsSupportFunction("showSpeaker2"))
		{
			// The flag is true when switching into voice mode; the input, emote and send controls
			// are then hidden and the hold-to-talk button is shown.
			bool flag = !m_btnAudioAction.gameObject.activeSelf;
			m_smallInputField.gameObject.TrySetActive(!flag);
			m_motion_btn.gameObject.TrySetActive(!flag);
			m_sendback.gameObject.TrySetActive(!flag);
			m_btnAudioAction.gameObject.TrySetActive(flag);
		}
		else
		{
			UIManager.ShowNoThisFunc();
		}
	}

	void OnAllMsgReaded()
	{
		m_unreadMsgCount = 0;
		m_tranTopbar.gameObject.TrySetActive(false);
	}

	void OnNewUnreadMsgAdd()
	{
		m_unreadMsgCount += 1;
		m_tranTopbar.gameObject.TrySetActive(true);
		// The counter only grows until an all-read event resets it to zero.
		m_txtUnreadMsg.text = string.Format("You have {0} new messages", m_unreadMsgCount);
	}

	void OnSpeechHandler(int status, string msg)
	{
		// The speaker UI is closed on both success and failure.
		PanelSpeechSpeaker.closeSpeaker();
		if (status == 1 && !string.IsNullOrEmpty(msg))
		{
			// The message is split on '|'. infos[1] is parsed as the duration, so a message
			// without '|' throws here.
			string[] infos = msg.Split('|');
			// In the overseas build a tab is sent in place of the recognized text, so the message
			// is never empty.
			string content = "\t";
			if (!SdkManager.IsOverSea)
			{
				content = infos[0];
			}
			SendChatMsg(content, global::졶.ChatHandler.GetRecordAudioCache(), int.Parse(infos[1]));
		}
		else
		{
			// On success the error text includes the status; otherwise the raw message is shown on
			// its own.
			UIManager.ShowTipPanel(status == 1 ? string.Format("Speech Error: \nstatus:{0},\nmessage: {1}", status, msg) : msg, (string)null);
		}
	}

	public override void OnHide()
	{
		// The view is cleared on hide and nothing in this class fills it again on show.
		m_smallChatView.Clear();

		GameDispatcher.RemoveEventListener<ChatRecord>("ui_new_chat_msg", OnNewChatMsg);
		GameDispatcher.RemoveEventListener("ui_chat_new_unread_msg", OnNewUnreadMsgAdd);
		GameDispatcher.RemoveEventListener("ui_chat_all_msg_readed", OnAllMsgReaded);
		GameDispatcher.RemoveEventListener<int, string>("sdk_speech_complete", OnSpeechHandler);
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
}
