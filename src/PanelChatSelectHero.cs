/*
 * Builds the in-match chat bar used during hero selection, with a text field, a send button, a
 * quick-phrase toggle and an audio button. Init looks up the child objects and fills the hidden
 * quick-phrase box with type 1 phrases, then InitEvent wires the buttons. A clicked phrase goes
 * straight to the server as a fight-chat request, while typed text goes through SendChatMsg, which
 * filters it and passes it to the chat model as a team message. Both paths clear the input field,
 * and the phrase path also hides the box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 聊天面板
/// </summary>
public class PanelChatSelectHero : BasePanel
{
    private GameObject m_goQuickInputBox;//快捷语box

    private InputField m_inputField;
    private Button m_btnQuickInput;
    private Button m_btnSendBack;
    private Button m_btnAudio;

    public PanelChatSelectHero()
    {
        this.SetPanelPrefabPath("UI/Chat/PanelChatSelectHero");
        this.AddPreLoadRes("UI/Chat/PanelChatSelectHero", EResType.UI);
        this.AddPreLoadRes("UI/Chat/ItemQuickInput", EResType.UI);
        this.AddPreLoadRes("Atlas/Common", EResType.Atlas);
    }

    public override void Init()
    {
        // The quick-phrase box starts hidden, OnShow hides it again each time the panel opens, and
        // the quick-input button toggles it.
        m_goQuickInputBox = m_tran.Find("quick_input_box").gameObject;
        m_goQuickInputBox.TrySetActive(false);

        m_inputField = m_tran.Find("input/InputField").GetComponent<InputField>();
        m_inputField.gameObject.AddComponent<InputFieldFix>();
        m_btnQuickInput = m_tran.Find("input/quick_input").GetComponent<Button>();
        m_btnSendBack = m_tran.Find("input/send_back").GetComponent<Button>();
        m_btnAudio = m_tran.Find("input/audio").GetComponent<Button>();

        InitQuickInputBox();
    }

    public override void InitEvent()
    {
        m_btnQuickInput.gameObject.AddClick(OnShortcutBtnClick);
        m_btnSendBack.gameObject.AddClick(OnSendBackBtnClick);
        m_btnAudio.gameObject.AddClick(OnAudioBtnClick);
    }

    public override void OnShow()
    {
        ShowShortcutInfo(false);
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

    private void InitQuickInputBox()
    {
        // Phrase items go under a "content" child when the prefab has one, and otherwise directly
        // under the box itself.
        Transform content = m_goQuickInputBox.transform.Find("content");
        if (content == null)
        {
            content = m_goQuickInputBox.transform;
        }
        // Type 1 selects this panel's phrase list; PanelQuickInput builds its own list with type
        // 2.
        QuickInputItem.CreateQuickInputBox(content, 1, OnQuickInputClick);
    }

    private void OnQuickInputClick(ConfigQuickInputLine config)
    {
        // The box is hidden first, so it closes even when config is null and nothing is sent.
        ShowShortcutInfo(false);
        if (config != null)
        {
            // The request uses chat type 1, carries the filtered phrase text, and passes the
            // phrase ID as command_id.
            tos_fight_chat request = new tos_fight_chat()
            { type = 1, msg = Common.WordFilter.ReplaceWord(config.Text), command_id = config.ID };
            NetClient.Send(request);
        }
        if (m_inputField != null)
        {
            // Any text typed before the phrase was picked is discarded.
            m_inputField.text = "";
        }
    }

    #region 发送语言聊天

    private void OnAudioBtnClick(GameObject target, PointerEventData eventData)
    {
    }

    #endregion

    #region 指令

    private void OnShortcutBtnClick(GameObject target, PointerEventData eventData)
    {
        // An open box closes and a closed one opens.
        ShowShortcutInfo(!m_goQuickInputBox.activeSelf);
    }

    #endregion

    #region 发送按钮

    private void OnSendBackBtnClick(GameObject target, PointerEventData eventData)
    {
        // The field is cleared after every send attempt, including when SendChatMsg rejects empty
        // text.
        SendChatMsg(m_inputField.text);
        if (m_inputField != null)
        {
            m_inputField.text = "";
        }
    }

    // 发送聊天信息接口
    private void SendChatMsg(string content, byte[] audioData = null, int duration = 0)
    {
        if (string.IsNullOrEmpty(content))
        {
            return;
        }

        //用于开启和关闭fps帧率监听
        if (content == "fpsdebugpanel")
        {
            // These two exact strings act as commands and are never sent: the first adds or
            // re-enables a UIGmPanel on the Driver object, and the second disables it only if it
            // exists.
            UIGmPanel gm = Driver.singleton.gameObject.AddMissingComponent<UIGmPanel>();
            gm.enabled = true;
            return;
        }
        else if (content == "hidefpsdebugpanel")
        {
            UIGmPanel gm = Driver.singleton.gameObject.GetComponent<UIGmPanel>();
            if (gm != null)
            {
                gm.enabled = false;
            }
            return;
        }
		
		// Filtering runs after the command check, so the command strings are compared unfiltered.
		content = Common.WordFilter.ReplaceWord(content);

	    // The sender's uid, name and level come from the local player's battle data, and the
	    // message is tagged as a Team message.
	    ChatModel.singleton.SendMessage(new Message(MessageType.Team, BattleDataCenter.singleton.mainRoleData.uid, BattleDataCenter.singleton.mainRoleData.name,
            BattleDataCenter.singleton.mainRoleData.level, content));
    }

    #endregion

    // 显示指令信息
    private void ShowShortcutInfo(bool isShow)
    {
        if (null != m_goQuickInputBox)
        {
            m_goQuickInputBox.TrySetActive(isShow);
        }
    }
}
