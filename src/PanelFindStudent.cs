/*
 * Posts an apprentice-recruiting message to world chat, made of the player's optional text and an
 * apply link carrying the player's id. m_time holds the realtime of the last send, or -1 when no
 * cooldown is running. OnMsgSend sets it and refuses to send again within 60 seconds. Update shows
 * the countdown on the send button and resets m_time to -1 after 60 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

class PanelFindStudent : BasePanel
{
    private InputField m_msg;
    private Text m_sure;
    private float m_time;

    public PanelFindStudent()
    {
        SetPanelPrefabPath("UI/Master/PanelFindStudent");
        AddPreLoadRes("UI/Master/PanelFindStudent", EResType.UI);
        AddPreLoadRes("Atlas/Master", EResType.Atlas);
    }

    public override void Init()
    {
        m_time = -1;
        m_msg = m_tran.Find("InputField").GetComponent<InputField>();
        m_sure = m_tran.Find("send/Text").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("send").gameObject).onPointerClick = OnMsgSend;
        UGUIClickHandler.Get(m_tran.Find("close").gameObject).onPointerClick = delegate (GameObject arg1, PointerEventData arg2)
        {
            HidePanel();
        };
    }
    private void OnMsgSend(GameObject target, PointerEventData eventData)
    {
        // Players below level 20 get a tip, and nothing is sent.
        if (PlayerModel.playerInfo.level < 20)
        {
            TipsManager.Instance.ShowTips("Only level 20+ players can recruit apprentices.", default(Vector4), default(Vector2), 3, 1f);
            return;
        }

        if (m_time != -1)
        {
            // Counts the remaining seconds, with the elapsed time truncated: sent at 100.0 and
            // clicked at 112.7 gives 60 - 12 = 48.
            int time = 60 - (int)(Time.realtimeSinceStartup - m_time);
            TipsManager.Instance.ShowTips("Please send again in" + time.ToString () + "seconds", default(Vector4), default(Vector2), 3, 1f);
            return;
        }
        CHAT_CHANNEL c_type = CHAT_CHANNEL.CC_LOCALSERVER;
        long playerid = 
            PlayerModel.playerId;
        // Non-empty text gets a leading comma so it follows the fixed prefix. The input field
        // itself is changed too.
        if(m_msg.text!="")
        {
            m_msg.text = ","+ m_msg.text;
        }
        string message = string.Format( "Recruit apprentice  {0}, <color=#8600FFFF><a=apply_trainee|{1}>I want to apply</a></color>", m_msg.text, playerid);
        ChatModel.singleton.SendMessage(new Message(MessageType.World, playerid, PlayerSystem.roleData.name, PlayerSystem.roleData.level, message));
        // The cooldown starts only after the message is handed to chat.
        m_time = Time.realtimeSinceStartup;
        
        HidePanel();
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnShow()
    {
        m_msg.text = "";
    }

    public override void Update()
    {
        if(m_time==-1)
        {
            m_sure.text = "Send";
        }
        else
        {
            int time = 60 - (int)(Time.realtimeSinceStartup - m_time);
            m_sure.text = "Send (" + time + ")";
        }
        // This also holds while m_time is -1 once more than 59 seconds have passed since startup,
        // and then it just sets -1 again.
        if (Time.realtimeSinceStartup- m_time >= 60f)
        {
            m_time = -1f;
        }
    }

}
