/*
 * Stores chat history per channel and decides whether outgoing chat may be sent. Server packets
 * and local sends become Message objects. AddMessage pushes each one into fixed-size QueueList
 * ring buffers keyed by ChannelType and then raises "game_new_message". The UI reads those buffers
 * back through GetMessageListByType and GetMessageCntByType. SendMessage first takes out "gm" test
 * commands, then applies the world-chat level limit and the rate limit in CanMessageSend, escapes
 * the text and sends the packet that matches the message type. ChatModel is a lazily created
 * singleton, and its queues persist until Release empties them.
 */
using System.Collections.Generic;
using UnityEngine;

#region 聊天部分数据来自转换来的lua,还有部分写死的数据
/// <summary>
/// One chat line. createTime is taken from real time since startup when the object is built, and
/// the first constructor creates a new EntityParam from the id, name and level.
/// </summary>
public class Message
{
    public MessageType type;
    public EntityParam player;
    public string msg;
    /// <summary>
    /// SendMessage sets this to true for private messages the local player sends, just before it
    /// adds them to history.
    /// </summary>
    public bool isSend = false;
    public float createTime;

    public Message(MessageType type, long id, string name, int level, string msg)
    {
        this.type = type;
        this.player = new EntityParam(id, name, level);
        this.msg = msg;
        this.createTime = Time.realtimeSinceStartup;
    }

    public Message(MessageType type, EntityParam player, string msg)
    {
        this.type = type;
        this.player = player;
        this.msg = msg;
        this.createTime = Time.realtimeSinceStartup;
    }
}
/// <summary>
/// 实现负数循环队列
/// </summary>
/// <typeparam name="T"></typeparam>
public class QueueList<T>
{
    /// <summary>
    /// m_Datas has one slot more than Size, so head == tail means empty while a full queue still
    /// leaves one slot unused. m_head is the oldest item and m_tail is the next free slot.
    /// </summary>
    private T[] m_Datas;
    private int m_head;
    private int m_tail;
    private int m_cap;
    public QueueList(int size)
    {
        m_Datas = new T[size + 1];
        m_head = 0;
        m_tail = 0;
        m_cap = size + 1;
    }
    public int Size { get { return m_cap - 1; } }
    /// <summary>
    /// Distance from head to tail, wrapped around the buffer. With m_cap 6, head 4 and tail 1, the
    /// raw value 1 - 4 = -3 becomes 3.
    /// </summary>
    public int Count
    {
        get
        {
            int count = m_tail - m_head;
            if (count < 0) return count + m_cap;
            return count;
        }
    }
    /// <summary>
    /// Index 0 is the oldest entry and Count - 1 is the newest. An index at or past Count throws.
    /// </summary>
    public T this[int index]
    {
        get
        {
            if (index >= Count)
                throw new System.Exception("QueueList value out of bounds");
            return m_Datas[(m_head + index) % m_cap];
        }
    }

    /// <summary>
    /// The queue is full when tail sits just before head, either directly or across the wrap. In
    /// that case the oldest entry is dropped first, so Enqueue never fails and the queue always
    /// keeps the latest Size items.
    /// </summary>
    public void Enqueue(T value)
    {
        if (((m_head - m_tail) == 1) || (m_head == 0 && m_tail == (m_cap - 1)))
        {
            Dequeue();
        }
        m_Datas[m_tail] = value;
        m_tail = (m_tail + 1) % m_cap;
    }
    public T Dequeue()
    {
        T value = default(T);
        if (m_head != m_tail)
        {
            value = m_Datas[m_head];
            m_head = (m_head + 1) % m_cap;
        }
        return value;
    }

    /// <summary>
    /// Reads the slot before m_tail, wrapping to the last slot when m_tail is 0, so it returns the
    /// newest item. An empty queue gives default(T).
    /// </summary>
    public T GetTop()
    {
        T value = default(T);
        if (m_head != m_tail)
        {
            value = m_Datas[(m_tail - 1) < 0 ? (m_tail + m_cap - 1) : (m_tail - 1)];
        }
        return value;
    }
    /// <summary>
    /// 使用T初始化
    /// </summary>
    /// <param name="defaultValue"></param>
    public void Init(T defaultValue)
    {
        // Fills every slot and sets tail to the last slot, which leaves the queue full: Count
        // equals Size and index 0 already holds defaultValue. With size 5, head is 0, tail is 5
        // and Count is 5.
        for (int i = 0; i < m_cap; i++) m_Datas[i] = defaultValue;
        m_head = 0;
        m_tail = m_cap - 1;
    }
    public void Clear()
    {
        // Empties the queue by moving head onto tail; the old references stay in the array until
        // they are overwritten.
        m_head = m_tail;
    }
}
public class ChatModel
{
    public const string PRIVATE_COLOR = "<color=5D00FFFF>{0}</color>";
    public const string PRIVATE_LINK = "<a=private_name>{0}</a>";

    /// <summary>
    /// Capacity of each channel's QueueList. Once it is reached, each new message drops the oldest
    /// one.
    /// </summary>
    public const int MAXCNT = 100;

    private static ChatModel m_singleton;
    /// <summary>
    /// Created on first access. The constructor reads chat_level_lim from ConfigMisc at that moment
    /// and falls back to level 5 if the line is absent.
    /// </summary>
    public static ChatModel singleton
    {
        get
        {
            if (m_singleton == null)
                m_singleton = new ChatModel();
            return m_singleton;
        }
    }

    public static bool SendChatMsg(int channel, long pid, string msg, byte[] audioData, int audioDuration, int logType, string costType)
    {
        return global::졶.ChatHandler.sendChatMsg(channel, pid, msg, audioData, audioDuration, logType, costType);
    }

    /// <summary>
    /// Channels each message type is shown in, as ChannelType flags combined with |. AddMessage
    /// tests the flags with values 1 and 2 against this mask.
    /// </summary>
    public static readonly Dictionary<MessageType, ChannelType> message2Channel = new Dictionary<MessageType, ChannelType>()
    {
        {MessageType.World,ChannelType.World},
        {MessageType.Team,ChannelType.Team | ChannelType.Fight},
        {MessageType.Private,ChannelType.Private | ChannelType.Fight},
        {MessageType.Fight,ChannelType.Fight},
        {MessageType.SmallTeam,ChannelType.Team},
    };

    /// <summary>
    /// The constructor creates one queue for each flag value 1, 2 and 4. messageCntDict counts
    /// every message ever added to a channel; it does not go down when old messages drop out of the
    /// queue, and Release leaves it unchanged.
    /// </summary>
    private Dictionary<ChannelType, QueueList<Message>> messageDict;
    private Dictionary<ChannelType, int> messageCntDict;
    /// <summary>
    /// 上几次发送消息的时间
    /// </summary>
    private QueueList<float> timeRecord;
    /// <summary>
    /// The last five messages accepted by CanMessageSend, used to refuse repeated text.
    /// </summary>
    private QueueList<Message> messageRecord;
    public List<EntityParam> privateList;

    /// <summary>
    /// When true, CanMessageSend applies the five-second rule; an accepted send under that rule
    /// clears it.
    /// </summary>
    private bool IsNeedChangeRate = false;

    private int sendLevel;

    private ChatModel()
    {
        messageDict = new Dictionary<ChannelType, QueueList<Message>>();
        messageCntDict = new Dictionary<ChannelType, int>();
        timeRecord = new QueueList<float>(5);
        messageRecord = new QueueList<Message>(5);
        privateList = new List<EntityParam>();
        //认为chatchannel数值两两相差倍数为2
        for (int i = 1; i < 8; i = i * 2)
        {
            // Only flag values 1, 2 and 4 get a queue. AddMessage and GetMessageListByType index
            // the dictionaries directly, so any other channel throws KeyNotFoundException.
            messageDict[(ChannelType)i] = new QueueList<Message>(MAXCNT);
            messageCntDict[(ChannelType)i] = 0;
        }
        // The oldest recorded time starts at -3. A send at Time.time 0.5 gives 0.5 - (-3) = 3.5,
        // which passes the over-three-seconds check.
        timeRecord.Init(-3);

        ConfigMisc miscCfg = ConfigManager.GetConfig<ConfigMisc>();
        ConfigMiscLine miscLine = miscCfg.GetLine("chat_level_lim");
        sendLevel = (miscLine != null) ? miscLine.ValueInt : 5;
    }
    public void AddMessage(Message message)
    {
        // None is ignored, and a type with no entry in message2Channel, such as Room, throws.
        // Private messages are queued in the Private channel directly; every type then goes into
        // each channel among flags 1 and 2 that its mask includes.
        MessageType type = message.type;
        if (type == MessageType.None) return;
        ChannelType channel = message2Channel[type];
        if(message.type == MessageType.Private)
        {
            QueueList<Message> privateMessageList = singleton.messageDict[ChannelType.Private];
            privateMessageList.Enqueue(message);
            singleton.messageCntDict[ChannelType.Private]++;
        }
        for (int i = 1; i < 3; i = i * 2)
        {
            ChannelType channelType = (ChannelType)i;
            if ((channel & channelType) == channelType)
            {
                QueueList<Message> typeMessageList = singleton.messageDict[channelType];
                typeMessageList.Enqueue(message);
                singleton.messageCntDict[channelType]++;
            }
        }
        // Listeners receive the MessageType, not the channel it was stored in.
        GameDispatcher.Dispatch("game_new_message", type);
    }

    /// <summary>
    /// Text whose first space-separated word is "gm" (any case) and that has a second word counts
    /// as a test command and is not sent. Only "fpsdebugpanel" has an effect, adding UIGmPanel to
    /// the Driver object, but any other subcommand also returns true.
    /// </summary>
    private bool ProcessTestCommand(Message message)
    {
        if (message == null || message.msg == null)
        {
            return false;
        }
        string[] subMsgs = message.msg.Split(new char[] { ' ' });
        if (subMsgs == null || subMsgs.Length < 2)
        {
            return false;
        }
        string strCommand = subMsgs[0].ToLower();
        if (strCommand != "gm")
        {
            return false;
        }
        string subCommand = subMsgs[1].ToLower();
        if (subCommand == "fpsdebugpanel")
        {
            Driver.singleton.gameObject.AddComponent<UIGmPanel>();
        }
        return true;
    }

    /// <summary>
    /// Server channel numbers 3 and 4 both map to Private. Any other number gives None, and
    /// Toc_player_chat_msg then drops the packet.
    /// </summary>
    private static MessageType ParseMessageType(int channel_type)
    {
        switch (channel_type)
        {
            case 3:
                //private
                return MessageType.Private;
            case 4:
                return MessageType.Private;
            default:
                return MessageType.None;
        }
    }

    /// <summary>
    /// Finds the sender's name and level by a linear search of BattleDataCenter's players by
    /// playerId; a sender not in the battle is only logged. A known sender's message is stored,
    /// forwarded to PanelSelectHero if that panel is open, passed on as a command when command_id
    /// is positive, and handed to chatMgr.
    /// </summary>
    static void Toc_fight_chat(toc_fight_chat proto)
    {
        MessageType type = (proto.type == 0) ? MessageType.Team : MessageType.Fight;
        GameRoleData roleData = null;

        foreach(var item in BattleDataCenter.singleton.playerDic)
        {
            if (proto.from == item.Value.playerId)
            {
                roleData = item.Value;
                break;
            }
        }

        if (roleData != null)
        {
            Message message = new Message(type, proto.from, roleData.name, roleData.level, proto.msg);
            ChatModel.singleton.AddMessage(message);
            if (UIManager.IsOpen<PanelSelectHero>())
            {
                UIManager.GetPanel<PanelSelectHero>().OnNewChatMsg(message);
            }
            if (proto.command_id > 0)
            {
                GameCenter.chatMgr.OnReceivedCommand(proto);
            }

            GameCenter.chatMgr.FecherChatMsg(roleData, proto.msg);
        }
        else
        {
            Logger.Log("收到未知的聊天信息,Fromid = {0}", proto.from);
        }
    }

    static void Toc_team_chat(toc_team_chat proto)
    {
        GameCenter.chatMgr.FecherChatMsg(proto.player, proto.msg);
    }

    static void Toc_room_chat(toc_room_chat proto)
    {
        GameCenter.chatMgr.FecherChatMsg(proto.player, proto.msg);
    }

    static void Toc_player_chat_msg(toc_player_chat_msg proto)
    {
        MessageType type = ParseMessageType(proto.channel);
        if (type != MessageType.None)
        {
            Message message = new Message(type, proto.from, proto.name, proto.level, proto.msg);
            ChatModel.singleton.AddMessage(message);
        }
    }

    /// <summary>
    /// Returns the stored queue itself, so callers see later additions. Channels without a queue
    /// throw.
    /// </summary>
    public QueueList<Message> GetMessageListByType(ChannelType type)
    {
        return messageDict[type];
    }

    public int GetMessageCntByType(ChannelType type)
    {
        return messageCntDict[type];
    }

    /// <summary>
    /// Types without a case here, such as SmallTeam, give "Unknown".
    /// </summary>
    public static string Message2NameStr(MessageType type)
    {
        string RES = "";
        switch (type)
        {
            case MessageType.World:
                RES = "World";
                break;
            case MessageType.Team:
                RES = "Team";
                break;
            case MessageType.Private:
                RES = "PM";
                break;
            case MessageType.Fight:
                RES = "Match";
                break;
            default:
                RES = "Unknown";
                break;
        }
        return RES;
    }

    public static MessageType ChannelDefaultMessage(ChannelType type)
    {
        switch (type)
        {
            case ChannelType.Private:
                return MessageType.Private;
            case ChannelType.Team:
                return MessageType.Team;
            case ChannelType.World:
                return MessageType.World;
            default:
                return MessageType.None;
        }
    }

    /// <summary>
    /// Order matters. Gm commands are taken out before any limit is checked. The world-chat level
    /// check runs before CanMessageSend, so a world message refused for level does not use up a
    /// rate slot. Escaping happens only after a send is accepted.
    /// </summary>
    public bool SendMessage(Message message)
    {
        if (message == null) return false;
        if (ProcessTestCommand(message))
        {
            return true;
        }
        if (message.type == MessageType.World && MainModel.singleton.mainRole.level < sendLevel)
        {
            // Refusals appear as local system lines with player id 0, which GetMessageColor paints
            // orange.
            ChatModel.singleton.AddMessage(new Message(message.type, 0, "System", 0, "Must reach Lv.5 first"));
            return false;
        }
        bool isSend = CanMessageSend(message);
        if (isSend)
        {
            message.msg = Util.Escape(message.msg);

            MessageType type = message.type;
            tos_base chat = null;
            switch (type)
            {
                case MessageType.Fight:
                    chat = new tos_fight_chat() { type = 0, msg = message.msg, command_id = 0 };
                    break;
                case MessageType.Team:
                    chat = new tos_fight_chat() { type = 1, msg = message.msg, command_id = 0 };
                    break;
                case MessageType.Room:
                    chat = new tos_room_chat() { msg = message.msg };
                    break;
                case MessageType.Private:
                    // Private messages are marked as sent and added to local history here. No
                    // other type is added to history by this method.
                    chat = new tos_player_chat() { channel = 4, pid = message.player.id, msg = message.msg, log_type = 1 };
                    message.isSend = true;
                    ChatModel.singleton.AddMessage(message);
                    break;
                case MessageType.World:
                    // World chat goes out on channel 9 with the main role's id as pid. Private
                    // chat uses channel 4 with the recipient's id.
                    chat = new tos_player_chat() { channel = 9, pid = MainModel.singleton.mainRole.id, msg = message.msg, log_type = 1 };
                    break;
                case MessageType.SmallTeam:
                    chat = new tos_team_chat() { msg = message.msg };
                    break;
                default:
                    Logger.Error("未知的消息类型");
                    break;
            }
            NetClient.Send(chat);
        }
        else
        {
            ChatModel.singleton.AddMessage(new Message(message.type, 0, "System", 0, "Wait for 5 sec to send again"));
        }
        return isSend;
    }

    /// <summary>
    /// Both rules use timeRecord, the last five accepted send times, read with Time.time, which
    /// follows Unity's time scale. Normally a send passes when the oldest of those five is over
    /// three seconds old and its text matches none of the last five accepted messages. That allows
    /// at most five sends in three seconds: after sends at 10.0 to 10.4, the next is refused until
    /// after 13.0. SmallTeam skips both rules.
    /// </summary>
    public bool CanMessageSend(Message msg)
    {
        if (msg.type == MessageType.SmallTeam)
        {
            return true;
        }
        float now = UnityEngine.Time.time;
        float last = timeRecord.Count > 0 ? timeRecord[0] : -3;
        // With IsNeedChangeRate set or no BattleDataCenter, the newest send must be over five
        // seconds old. The history is then reset to -3 before the new time is recorded.
        if (IsNeedChangeRate || BattleDataCenter.singleton == null)
        {
            if (now - timeRecord.GetTop() > 5)
            {
                timeRecord.Init(-3);
                IsNeedChangeRate = false;
                timeRecord.Enqueue(now);
                messageRecord.Enqueue(msg);
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (now - last > 3)
            {
                for (int i = 0;i < messageRecord.Count;i++)
                {
                    // Fails when the text is the same as any entry in the recent history.
                    if (msg.msg == messageRecord[i].msg)
                    {
                        return false;
                    }
                }
                timeRecord.Enqueue(now);
                messageRecord.Enqueue(msg);
                return true;
            }
            return false;

        }
    }

    /// <summary>
    /// Senders with id 0 or below are system lines. Id -1 is drawn in yellow; others, including the
    /// 0 used by SendMessage, get the orange also used for Fight.
    /// </summary>
    public static Color GetMessageColor(Message message)
    {
        if(message.player.id <= 0)
        {
            switch(message.player.id)
            {
                case -1:
                    return new Color(1, 234f / 255f, 0);
                default:
                    return new Color(1, 168 / 255f, 0);
            }
        }
        return GetMessageColor(message.type);
    }

    public static Color GetMessageColor(MessageType type)
    {
        switch (type)
        {
            case MessageType.Fight:
                return new Color(1, 168 / 255f, 0);
            case MessageType.Team:
                return new Color(46 / 255f, 228 / 255f, 1);
            case MessageType.Private:
                return new Color(211/255f,116/255f,1);
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Empties every channel queue, both rate-limit histories and the private list. timeRecord is
    /// left empty rather than refilled with -3, so the normal rule then falls back to -3 through
    /// its Count check.
    /// </summary>
    public void Release()
    {
        foreach(var v in messageDict.Values)
        {
            v.Clear();
        }
        timeRecord.Clear();
        messageRecord.Clear();
        privateList.Clear();
    }
}
#endregion
