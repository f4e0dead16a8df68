/*
 * Shows queued chat messages one at a time as a scrolling banner. AddMsg appends to a static queue
 * that stays filled while the panel is closed. OnShow starts ShowNextMsg, which takes the front
 * message, places its text just past the right edge and broadcasts it through "show_laba_info".
 * Update moves the text left each frame and moves on once the channel's display time runs out.
 * When the queue is empty the panel hides and broadcasts null.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

class PanelLaba : BasePanel
{
    /// <summary>
    /// Static, so messages added before the panel opens are kept; read first-in, first-out, and
    /// each message is removed as it is shown.
    /// </summary>
    static List<ChatRecord> m_msgList = new List<ChatRecord>();
    RectTransform m_tranMsg;
    Text m_msg;
    float m_startTime;
    float m_continueTime;
    float m_lastContinueTime;
    float big_laba_time;
    float small_laba_time;
    public PanelLaba()
    {
        SetPanelPrefabPath("UI/Chat/PanelLaba");
        AddPreLoadRes("UI/Chat/PanelLaba", EResType.UI);
    }

    /// <summary>
    /// Set by ShowNextMsg and sent with "show_laba_info"; reset to null when the queue runs out.
    /// </summary>
    public static TvRecord nowRecord = null;

    public class TvRecord
    {
        public ChatRecord data;
        public float startTime;
    }

    GameObject bigBound = null;
    float textWidth =0;
    float boundWidth = 0;
    public override void Init()
    {
        m_tranMsg = m_tran.Find("bg/content/Text").gameObject.GetRectTransform();
        m_msg = m_tranMsg.GetComponent<Text>();
        EnableMouseEvent = false;
        m_continueTime = ConfigMisc.GetInt("chat_continue_time");
        m_lastContinueTime = ConfigMisc.GetInt("chat_last_continue_time");
        big_laba_time = ConfigMisc.GetInt("big_laba_time");
        small_laba_time = ConfigMisc.GetInt("small_laba_time");
        bigBound = m_tran.Find("bg/biggo").gameObject;
        boundWidth = 618;
    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {
        ShowNextMsg();
    }

    public static void AddMsg(ChatRecord msg)
    {
        m_msgList.Add(msg);
    }

    /// <summary>
    /// The width is read after the text is assigned, so the start position and the wrap bound in
    /// Update both use the new message's width.
    /// </summary>
    void ShowNextMsg()
    {
        if (m_msgList.Count == 0)
        {
            HidePanel();
            nowRecord = null;
            GameDispatcher.Dispatch<TvRecord>("show_laba_info", null);
            return;
        }

        var chatData = m_msgList[0];
        m_msg.text = string.Format("<color='#00EAFF'>[{0}]</color>{1}", chatData.m_strName, chatData.m_strChatInfo);

        m_msgList.RemoveAt(0);
        m_startTime = Time.realtimeSinceStartup;
        nowRecord = new TvRecord()
        {
            data = chatData,
            startTime = m_startTime
        };
        textWidth = m_msg.preferredWidth;
        // Worked example: with boundWidth 618 and a text 200 wide, the text starts at x = 309 +
        // 100 = 409.
        m_msg.transform.localPosition = new Vector3((boundWidth / 2) + (textWidth/2), 0);
        // The big decoration shows only for CC_LABA messages.
        bigBound.TrySetActive(nowRecord.data.m_eChannel == CHAT_CHANNEL.CC_LABA);
        GameDispatcher.Dispatch<TvRecord>("show_laba_info", nowRecord);
    }


    public override void OnHide()
    {
        m_params = null;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
        if (!IsOpen()) return;
        // CC_SMALL_LABA messages use small_laba_time and every other channel uses big_laba_time.
        // Both are measured against realtimeSinceStartup, so time scale does not affect them.
        var currTime = nowRecord.data.m_eChannel == CHAT_CHANNEL.CC_SMALL_LABA ? small_laba_time : big_laba_time;
        // The text moves 2 units per frame until it reaches the mirrored bound, -409 in the
        // example above, and then jumps back to the start.
        if (m_msg.transform.localPosition.x > (-1) * ((boundWidth / 2) + (textWidth / 2)))
        {
            m_msg.transform.localPosition = new Vector3(m_msg.transform.localPosition.x - 2, 0, 0);
        }
        else
        {
            m_msg.transform.localPosition = new Vector3((boundWidth / 2) + (textWidth / 2), 0, 0);
        }
        // The time check does not depend on scroll position, so a message can be cut off
        // mid-scroll or scroll more than once.
        if (Time.realtimeSinceStartup - m_startTime > currTime)
        {
            ShowNextMsg();
        }
    }
}
