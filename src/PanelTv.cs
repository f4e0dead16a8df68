/*
 * Scrolling banner that shows queued text one message at a time. AddMsg fills a static queue that
 * outlives any one panel instance. OnShow takes the first message, Update slides it left every
 * frame, and once it has scrolled far enough the next message replaces it. When the queue is empty
 * the panel hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

class PanelTv : BasePanel
{
    RectTransform m_tranMsg;
    Text m_msg;
    static List<string> m_msgList = new List<string>();

    public PanelTv()
    {
        SetPanelPrefabPath("UI/Common/PanelTv");
        AddPreLoadRes("UI/Common/PanelTv", EResType.UI);
    }

    public override void Init()
    {        
        m_tranMsg = ExtendFuncHelper.GetRectTransform(m_tran.Find("mask/Text").gameObject);
        m_msg = m_tranMsg.GetComponent<Text>();

        EnableMouseEvent = false;
    }

    public override void InitEvent()
    {

    }

    public override void OnShow()
    {
        ShowNextMsg();
    }

    /// <summary>
    /// 添加消息到队列
    /// </summary>
    public static void AddMsg(string msg)
    {
        m_msgList.Add(msg);
        // At most 10 messages wait in the queue; adding an 11th drops the oldest one.
        if (m_msgList.Count > 10)
        {
            m_msgList.RemoveAt(0);
        }
    }

    void ShowNextMsg()
    {
        if (m_msgList.Count == 0)
        {
            HidePanel();
            return;
        }

        m_msg.text = m_msgList[0];
        m_msgList.RemoveAt(0);
        // Each new message starts from the origin again, because the previous one was left far off
        // to the left.
        m_tranMsg.anchoredPosition = Vector2.zero;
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

        m_tranMsg.anchoredPosition += new Vector2(-Time.deltaTime * 100, 0);
        // The text moves at 100 units per second. A message 300 units wide starting at x 0 must
        // reach x ≤ -900 before the next one shows, which takes about 9 seconds.
        if ((m_tranMsg.anchoredPosition.x + m_msg.preferredWidth) <= -600)
        {
            ShowNextMsg();
        }
    }

    public static void ClearTv()
    {
        m_msgList.Clear();
    }
}
