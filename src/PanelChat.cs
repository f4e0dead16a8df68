/*
 * Shows the newest chat message as a one-line ticker with a channel badge, and opens the small
 * chat panel when tapped. Messages arrive through the "ui_get_chat_msg" event, and OnShow replays
 * the latest top message so the ticker is filled on open. The last shown message is kept so a tap
 * can pass it on to the chat panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelChat : BasePanel
{
    public PanelChat()
    {
        SetPanelPrefabPath("viewChat");
    }

    private ChatMsgTips m_chatMsgTips;
    private GameObject m_goChatTips;
    private Image m_imgChannel;
    private Text m_txtChannel;
    private Text m_txtChatMsg;
    private MotionText m_motionText;

    public override void Init()
    {
        m_goChatTips = m_tran.Find("tips").gameObject;
        m_imgChannel = m_tran.Find("tips/channel").GetComponent<Image>();
        m_txtChannel = m_tran.Find("tips/channel/Text").GetComponent<Text>();
        m_txtChatMsg = m_tran.Find("tips/line").GetComponent<Text>();
        // The rect is read before the anchors change; pinning both anchors to the top-left corner
        // makes sizeDelta equal to the size, so setting it to the old size keeps the text box the
        // same.
        var rect = m_txtChatMsg.rectTransform.rect;
        m_txtChatMsg.rectTransform.anchorMin = new Vector2(0, 1);
        m_txtChatMsg.rectTransform.anchorMax = new Vector2(0, 1);
        m_txtChatMsg.rectTransform.sizeDelta = rect.size;
        m_motionText = m_txtChatMsg.gameObject.AddComponent<MotionText>();
        m_motionText.MaxImageSize = 22;
    }

    public override void InitEvent()
    {
        // A tap anywhere on the panel's root opens the chat.
        m_tran.Get().onClick += OnClickChat;

        AddEventListener<ChatMsgTips>("ui_get_chat_msg", OnNewChatMsg);
    }

    public override void OnShow()
    {
        if (졶.ChatHandler.latestTopMessage != null)
        {
            OnNewChatMsg(졶.ChatHandler.latestTopMessage);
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

    private void OnNewChatMsg(ChatMsgTips tips)
    {
        m_goChatTips.TrySetActive(true);

        // The local and cross-server labels swap depending on Driver.IsCrossServerChannel(); a
        // channel not listed here keeps the previous badge and label.
        if (tips.m_eChannel == CHAT_CHANNEL.CC_LOCALSERVER)
        {
            m_imgChannel.SetSprite(ResourceManager.LoadSprite("Common2", "world_channel"));
            m_txtChannel.text = Driver.IsCrossServerChannel() ? "Server" : "World";
        }
        else if (tips.m_eChannel == CHAT_CHANNEL.CC_CRSSERVER)
        {
            m_imgChannel.SetSprite(ResourceManager.LoadSprite("Common2", "world_channel"));
            m_txtChannel.text = Driver.IsCrossServerChannel() ? "World" : "Cross-server";
        }
        else if (tips.m_eChannel == CHAT_CHANNEL.CC_LABA)
        {
            m_imgChannel.SetSprite(ResourceManager.LoadSprite("Common2", "world_channel"));
            m_txtChannel.text = "Loudspeaker";
        }
        else if (tips.m_eChannel == CHAT_CHANNEL.CC_CORPS)
        {
            m_imgChannel.SetSprite(ResourceManager.LoadSprite("Common2", "team_channel"));
            m_txtChannel.text = "Corps";
        }
        else if (tips.m_eChannel == CHAT_CHANNEL.CC_FRIEND)
        {
            m_imgChannel.SetSprite(ResourceManager.LoadSprite("Common2", "friend_channel"));
            m_txtChannel.text = "Friends";
        }
        else if (tips.m_eChannel == CHAT_CHANNEL.CC_PRIVATE)
        {
            m_imgChannel.SetSprite(ResourceManager.LoadSprite("Common2", "friend_channel"));
            m_txtChannel.text = "PM";
        }
        else if (tips.m_eChannel == CHAT_CHANNEL.CC_LEGION)
        {
            m_imgChannel.SetSprite(ResourceManager.LoadSprite("Common2", "legion_channel"));
            m_txtChannel.text = "Legion";
        }
        else if (tips.m_eChannel == CHAT_CHANNEL.CC_FIGHT)
        {
            m_imgChannel.SetSprite(ResourceManager.LoadSprite("Common2", "legion_channel"));
            m_txtChannel.text = "Room";
        }
        else if (tips.m_eChannel == CHAT_CHANNEL.CC_CORPS_TEAM)
        {
            m_imgChannel.SetSprite(ResourceManager.LoadSprite("Common2", "legion_channel"));
            m_txtChannel.text = "Team";
        }
        else if (tips.m_eChannel == CHAT_CHANNEL.CC_TEAM)
        {
            m_imgChannel.SetSprite(ResourceManager.LoadSprite("Common2", "legion_channel"));
            m_txtChannel.text = "Corps";
        }
        else if (tips.m_eChannel == CHAT_CHANNEL.CC_ROOM)
        {
            m_imgChannel.SetSprite(ResourceManager.LoadSprite("Common2", "legion_channel"));
            m_txtChannel.text = "Room";
        }

        string id = null;
        // Only the first line is shown: "hi\nthere" gives index 2 and shows "hi"; null or empty
        // text gives -1 and the whole value is appended.
        int index = !string.IsNullOrEmpty(tips.m_strChatMsg) ? tips.m_strChatMsg.IndexOf('\n') : -1;
        string speak = (tips.m_is_audio ? "#98" : "");
        // The leading transparent color tag (alpha 00) adds an invisible run of dashes before the
        // name, and audio messages get the extra speak marker.
        var txt = "<color='#00000000'>----</color>[" + tips.m_strName + "]" + speak + (index != -1 ? tips.m_strChatMsg.Substring(0, index) : tips.m_strChatMsg);
        m_txtChatMsg.text = txt;
        m_motionText.Create(null, id);
        // Kept until the next tap so OnClickChat can open the chat panel on this message.
        m_chatMsgTips = tips;
    }

    private void OnClickChat(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // With no stored message, or a loudspeaker message, the small chat panel opens without
        // arguments.
        if (m_chatMsgTips == null)
        {
            UIManager.PopChatPanel<PanelChatSmall>();
            return;
        }

        if (m_chatMsgTips.m_eChannel == CHAT_CHANNEL.CC_LABA)
        {
            UIManager.PopChatPanel<PanelChatSmall>();
            return;
        }

        UIManager.PopChatPanel<PanelChatSmall>(new object[]{m_chatMsgTips});

        // Cleared after use, so a second tap without a new message opens the panel without
        // arguments.
        m_chatMsgTips = null;
    }
}
