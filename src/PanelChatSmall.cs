using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The hall's chat window: the world, legion and cross-server channels' lists (ChatHandler), the
/// private chat with one player and the recent contacts; the input sends on what is shown through
/// ChatHandler.sendChatMsg. Params: [0] ChatMsgTips, the message (its channel) or the player
/// (m_rcd, private) it opens on.
/// </summary>
public class PanelChatSmall : BasePanel
{
    private Text m_txtTitle;
    private ChatView m_chatView;
    private InputField m_input;
    private DataGrid m_contactGrid;
    private CHAT_CHANNEL m_channel = CHAT_CHANNEL.CC_LOCALSERVER;
    // the player of the private chat shown, or null for a channel
    private 졶.젘 m_person;

    public PanelChatSmall()
    {
        SetPanelPrefabPath("UI/Chat/PanelChatSmall");
        AddPreLoadRes("UI/Chat/PanelChatSmall", EResType.UI);
        AddPreLoadRes("UI/Chat/ItemChat", EResType.UI);
    }

    public override void Init()
    {
        m_txtTitle = m_tran.Find("frame/title").GetComponent<Text>();
        m_chatView = m_tran.Find("frame/chat_info/content").gameObject.AddComponent<ChatView>();
        m_chatView.SetWidth(540f);
        m_input = m_tran.Find("frame/input/InputField").GetComponent<InputField>();
        m_input.gameObject.AddComponent<InputFieldFix>();
        m_contactGrid = m_tran.Find("frame/contacts/content").gameObject.AddComponent<DataGrid>();
        m_contactGrid.SetItemRender(m_tran.Find("frame/contacts/content/ItemContact").gameObject, typeof(CrossChat.CrossChatFriendItemRender));
    }

    public override void InitEvent()
    {
        m_tran.Find("frame/btnClose").SetOnClickListener((target, eventData) => HidePanel());
        m_tran.Find("frame/tabs/world").SetOnClickListener((target, eventData) => ShowChannel(CHAT_CHANNEL.CC_LOCALSERVER));
        m_tran.Find("frame/tabs/legion").SetOnClickListener((target, eventData) => ShowChannel(CHAT_CHANNEL.CC_LEGION));
        m_tran.Find("frame/tabs/cross").SetOnClickListener((target, eventData) => ShowChannel(CHAT_CHANNEL.CC_CRSSERVER));
        m_tran.Find("frame/input/send_back").SetOnClickListener(OnSendClick);
    }

    public override void OnShow()
    {
        GameDispatcher.AddEventListener<ChatRecord>("ui_new_chat_msg", OnNewChatMsg);
        ChatMsgTips tips = HasParams(1) ? m_params[0] as ChatMsgTips : null;
        if (tips != null && tips.m_rcd != null && (tips.m_eChannel == CHAT_CHANNEL.CC_PRIVATE || tips.m_eChannel == CHAT_CHANNEL.CC_FRIEND))
        {
            SwitchPersonChat(tips.m_rcd);
        }
        else
        {
            ShowChannel(tips != null ? tips.m_eChannel : m_channel);
        }
        m_contactGrid.Data = Contacts();
    }

    /// <summary>
    /// Shows one channel's list; a channel without its own list (world, loudspeaker, system) shows the world list.
    /// </summary>
    private void ShowChannel(CHAT_CHANNEL channel)
    {
        m_person = null;
        m_channel = channel == CHAT_CHANNEL.CC_LEGION || channel == CHAT_CHANNEL.CC_CRSSERVER ? channel : CHAT_CHANNEL.CC_LOCALSERVER;
        m_txtTitle.text = m_channel == CHAT_CHANNEL.CC_LEGION ? "Legion" : (m_channel == CHAT_CHANNEL.CC_CRSSERVER ? "Cross-server" : "World");
        m_chatView.ReShowAllItems(ChannelList(m_channel).ToArray());
    }

    private static List<ChatRecord> ChannelList(CHAT_CHANNEL channel)
    {
        if (channel == CHAT_CHANNEL.CC_LEGION)
            return 졶.ChatHandler.legionChatList;
        if (channel == CHAT_CHANNEL.CC_CRSSERVER)
            return 졶.ChatHandler.crossServerChatList;
        return 졶.ChatHandler.worldChatList;
    }

    /// <summary>
    /// Turns the window to the private chat with the player of the record: his messages, and the
    /// input sends to him.
    /// </summary>
    public void SwitchPersonChat(졶.젘 rcd)
    {
        m_person = rcd;
        m_txtTitle.text = rcd.m_strName;
        m_chatView.ReShowAllItems(졶.ChatHandler.GetChatList(rcd.m_iPlayerId).ToArray());
        졶.ChatHandler.RemoveRecentPlayer(rcd.m_iPlayerId, rcd.m_isFriend);
        졶.ChatHandler.ResetOfflineMsg(rcd.m_iPlayerId);
    }

    private object[] Contacts()
    {
        List<object> list = new List<object>();
        // friends with messages: the ids ChatHandler keeps in recentlyFriend, drawn from the friend list
        list.AddRange(졶.ChatHandler.recentlyFriend.ConvertAll(FriendModel.GetFriend).FindAll(f => f != null).ToArray());
        list.AddRange(졶.ChatHandler.recentlyGuest_list.ToArray());
        return list.ToArray();
    }

    private void OnSendClick(GameObject target, PointerEventData eventData)
    {
        // friends talk on the friend channel, other players on the private one
        int channel = m_person == null ? (int)m_channel : (int)(m_person.m_isFriend ? CHAT_CHANNEL.CC_FRIEND : CHAT_CHANNEL.CC_PRIVATE);
        졶.ChatHandler.sendChatMsg(channel, m_person == null ? 0L : m_person.m_iPlayerId, m_input.text);
        m_input.text = "";
    }

    private void OnNewChatMsg(ChatRecord rcd)
    {
        bool personal = rcd.m_eChannel == CHAT_CHANNEL.CC_FRIEND || rcd.m_eChannel == CHAT_CHANNEL.CC_PRIVATE;
        if (m_person != null ? personal && (rcd.m_iPlayerId == m_person.m_iPlayerId || rcd.m_isMyself) : !personal && ChannelList(m_channel).Contains(rcd))
        {
            m_chatView.AddItem(rcd);
        }
        if (personal)
        {
            m_contactGrid.Data = Contacts();
        }
    }

    public override void OnHide()
    {
        GameDispatcher.RemoveEventListener<ChatRecord>("ui_new_chat_msg", OnNewChatMsg);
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
}
