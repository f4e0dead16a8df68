/*
 * Tracks the countdown to the next online-time welfare reward and draws it as text or as digit
 * sprites. PanelOnlineReward requests welfare data when shown. Its UpdateView lists config rows
 * tagged Online and passes the same data to OnlineClock.UpdateView. OnlineClock.UpdateView picks
 * the target online time, computes the remaining seconds, and returns false once all online
 * rewards are in state 2, which hides the panel. OnlineClock.Update, called from the panel every
 * frame, recounts from the moment the data arrived and requests fresh data one second after
 * reaching zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnlineClock
{
    public enum ClockType
    {
        CLK_TEXT = 1,
        CLK_IMAGE = 2,
    };

    private GameObject m_clockObj;
    private Image m_minutes1;
    private Image m_minutes2;
    private Image m_seconds1;
    private Image m_seconds2;
    private Image m_hours;
    private Image m_point2;
    private Image m_point;
    private int m_minutes;
    private int m_seconds;
    private int m_hour;
    /// <summary>
    /// Selects between the Text label and the digit Image set; fixed per SetClockObj call.
    /// </summary>
    private ClockType m_clockType = ClockType.CLK_TEXT;
    // 时间
    private float m_startTime;
    /// <summary>
    /// Remaining seconds at m_startTime; -1 until UpdateView runs.
    /// </summary>
    private int m_totalTime;

    private bool m_showTime;
    private Text m_textObj;
    private GameObject m_tipsBubble;
    /// <summary>
    /// Online seconds required by the chosen unmet reward; -1 when no row sets it.
    /// </summary>
    private int m_mustOnlineTime;
    /// <summary>
    /// One-shot flag that makes the zero-time refetch happen once per SetClockObj.
    /// </summary>
    private bool m_updateTipsBubble;

    public void SetClockObj(GameObject go, ClockType cType)
    {
        // Resets all timing state; m_startTime of -1 keeps Update idle until UpdateView supplies
        // data.
        m_clockObj = go;
        m_showTime = false;
        m_startTime = -1;
        m_totalTime = -1;
        m_minutes = 0;
        m_seconds = 0;
        m_hour = 0;
        m_mustOnlineTime = 0;
        m_clockType = cType;

        if (m_clockType == ClockType.CLK_TEXT)
        {
            m_textObj = m_clockObj.transform.Find("time/clock").GetComponent<Text>();
        }
        else
        {
            m_minutes1 = m_clockObj.transform.Find("minute1").GetComponent<Image>();
            m_minutes2 = m_clockObj.transform.Find("minute2").GetComponent<Image>();
            m_seconds1 = m_clockObj.transform.Find("second1").GetComponent<Image>();
            m_seconds2 = m_clockObj.transform.Find("second2").GetComponent<Image>();
            m_hours = m_clockObj.transform.Find("hour").GetComponent<Image>();
            m_point2 = m_clockObj.transform.Find("point2").GetComponent<Image>();
            m_point = m_clockObj.transform.Find("point").GetComponent<Image>();
        }

        // The tips bubble is optional; it is kept as null when the child is absent.
        Transform t = m_clockObj.transform.Find("bubble_tip");
        m_tipsBubble = t != null ? t.gameObject : null;
        m_updateTipsBubble = true;
    }
    public void Update()
    {
        if (m_startTime < 0)
            return;
        // Elapsed seconds are rounded to an int, and the remaining time is counted down from
        // m_totalTime.
        int elapse = System.Convert.ToInt32(Time.realtimeSinceStartup - m_startTime);
        int elapseTime = m_totalTime - elapse;

        // Schedules a welfare-data request one second after the countdown reaches exactly zero.
        if (elapseTime == 0 && m_updateTipsBubble)
        {
            m_updateTipsBubble = false;
            TimerManager.SetTimeOut(1.0f, () =>
            {
                FetchPlayerWelfareData();
            });
        }
        // Below zero, the display keeps its last value.
        if (elapseTime < 0)
            return;


        // For example, 3725 s gives hour 1, minutes 62 - 60 = 2 and seconds 5.
        m_hour = elapseTime / 3600;
        m_minutes = elapseTime / 60 - m_hour * 60;
        m_seconds = elapseTime % 60;
        
        SetTime();
    }

    // 更新视图
    public bool UpdateView(p_welfare_data_toc data)
    {
        // The countdown in Update is measured from the time this data arrives.
        m_startTime = Time.realtimeSinceStartup;
        // 判断对应需要在线才有奖励的位置
        int[] states = data.welfare_list;
        bool isDone = true;
        ConfigWelfareReward config = ConfigManager.GetConfig<ConfigWelfareReward>();
        m_mustOnlineTime = -1;
        ConfigWelfareRewardLine configWC;
        // states are indexed by config line id minus one, so index i reads line i+1. Only rows
        // whose RewardCond is "online" are considered.
        for (int i = 0; i < states.Length; i++)
        {
            configWC = config.GetLine(i + 1);
            if (configWC == null)
                continue;
            if (configWC.RewardCond != "online")
                continue;

            // isDone stays true only if every online row is in state 2, or if there are no online
            // rows.
            if (states[i] != 2)//（未满足，可领取，已领取）
                isDone = false;
            // An Uncomplete row sets the target only while it is -1 or 0. A Complete row resets it
            // to 0, so a later Uncomplete row sets it again. If Complete comes last, the target
            // stays 0.
            switch ((PanelSubWelfare.WelfareState)states[i])
            {
                case PanelSubWelfare.WelfareState.Uncomplete://未满足
                    if (m_mustOnlineTime <= 0)
                        m_mustOnlineTime = configWC.CondParam;
                    break;
                case PanelSubWelfare.WelfareState.Complete://已领取
                    m_mustOnlineTime = 0;
                    break;
                default:
                    break;
            }
        }
        // For example, target 600, total 900 and last 500 give passTime 400 and 200 s remaining. A
        // -1 target gives a negative time, which is clamped to 0.
        int passTime = data.total_online_time - data.last_online_time;
        
        int time = m_mustOnlineTime - passTime;

        if (time <= 0)
        {
            time = 0;
        }
        // 设置时间
        m_totalTime = time;
        m_hour = time / 3600;
        m_minutes = time / 60 - m_hour * 60;
        m_seconds = time % 60;
        SetTime();
        // A false result tells PanelOnlineReward to hide.
        if (isDone)
            return false;
        return true;
    }
    public void SetTime()
    {
        // The hours part is shown only when at least one full hour remains.
        if (m_hour > 0)
            m_showTime = true;
        else
            m_showTime = false;

        if (m_clockType == ClockType.CLK_TEXT)
        {
            // For example, 1 h 2 m 5 s becomes "1:02:05" and 0 h 5 m 9 s becomes "05:09". All zero
            // shows "Available" and the bubble instead.
            string textTmpl = "";
            if (m_hour > 0)
                textTmpl += m_hour.ToString() + ":";
            if (m_minutes >= 10)
                textTmpl += m_minutes.ToString() + ":";
            else
                textTmpl += "0" + m_minutes.ToString() + ":";
            if (m_seconds >= 10)
                textTmpl += m_seconds.ToString();
            else
                textTmpl += "0" + m_seconds.ToString();

            if (m_hour == 0 && m_minutes == 0 && m_seconds == 0)
            {
                m_textObj.text = "Available";
                if (m_tipsBubble != null)
                {
                    ExtendFuncHelper.TrySetActive(m_tipsBubble, true);
                }
            }
            else
            {
                m_textObj.text = textTmpl;
            }
        }
        else
        {
            // Sprite names are digit strings: the hour as a whole number, and minutes and seconds
            // split with /10 and %10.
            ChangeImgPos();
            ExtendFuncHelper.SetSprite(m_hours, ResourceManager.LoadSprite("Activity", m_hour.ToString()));
            ExtendFuncHelper.SetSprite(m_minutes1, ResourceManager.LoadSprite("Activity", (m_minutes / 10).ToString()));
            ExtendFuncHelper.SetSprite(m_minutes2, ResourceManager.LoadSprite("Activity", (m_minutes % 10).ToString()));
            ExtendFuncHelper.SetSprite(m_seconds1, ResourceManager.LoadSprite("Activity", (m_seconds / 10).ToString()));
            ExtendFuncHelper.SetSprite(m_seconds2, ResourceManager.LoadSprite("Activity", (m_seconds % 10).ToString()));
        }
    }

    /// <summary>
    /// Treats point.x == 0 as the unshifted layout. Showing hours moves the five minute/second
    /// images right by 24 once, and hiding moves them back once, so repeated calls do not stack
    /// offsets.
    /// </summary>
    private void ChangeImgPos()
    {
        if (m_showTime)
        {
            ExtendFuncHelper.TrySetActive(m_hours.gameObject, true);
            ExtendFuncHelper.TrySetActive(m_point2.gameObject, true);
            if (m_point.transform.localPosition.x == 0)
            {
                m_seconds1.transform.localPosition += new Vector3(24, 0, 0);
                m_seconds2.transform.localPosition += new Vector3(24, 0, 0);
                m_minutes1.transform.localPosition += new Vector3(24, 0, 0);
                m_minutes2.transform.localPosition += new Vector3(24, 0, 0);
                m_point.transform.localPosition += new Vector3(24, 0, 0);
            }
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_hours.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_point2.gameObject, false);
            if (m_point.transform.localPosition.x == 0)
                return;
            m_seconds1.transform.localPosition -= new Vector3(24, 0, 0);
            m_seconds2.transform.localPosition -= new Vector3(24, 0, 0);
            m_minutes1.transform.localPosition -= new Vector3(24, 0, 0);
            m_minutes2.transform.localPosition -= new Vector3(24, 0, 0);
            m_point.transform.localPosition -= new Vector3(24, 0, 0);
        }
    }

    private static void FetchPlayerWelfareData()
    {
        NetLayer.Send(new tos_player_welfare_data());
    }
}

/// <summary>
/// Panel that lists online-time welfare rewards and shows the image-style countdown clock.
/// </summary>
public class PanelOnlineReward : BasePanel
{
    private DataGrid m_dataGrid;
    private OnlineClock m_onlineClock;

    public PanelOnlineReward()
    {
        SetPanelPrefabPath("UI/Hall/PanelOnlineReward");

        AddPreLoadRes("UI/Hall/PanelOnlineReward", EResType.UI);
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/Activity", EResType.Atlas);
    }

    public override void Init()
    {
        // Loop items reuse renderers for long lists; click events and auto-select are off.
        m_dataGrid = m_tran.Find("frame/itemlist/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("frame/itemlist/content/item").gameObject, typeof(PanelSubWelfare.ItemWelfareRender));
        m_dataGrid.autoSelectFirst = false;
        m_dataGrid.useClickEvent = false;
        m_dataGrid.useLoopItems = true;

        m_onlineClock = new OnlineClock();
        m_onlineClock.SetClockObj(m_tran.Find("frame/clock").gameObject, OnlineClock.ClockType.CLK_IMAGE);
    }

    public override void InitEvent()
    {
        UIEventListener.Get(m_tran.Find("close")).onClick = OnClkClose;
    }

    public override void OnShow()
    {
        // Each show asks the server for fresh welfare data; UpdateView renders the reply.
        NetLayer.Send(new tos_player_welfare_data());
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
        // Advances the countdown every frame.
        m_onlineClock.Update();
    }

    public void UpdateView(p_welfare_data_toc data)
    {
        int fetchableInx = -1;
        // 绑定数据供列表渲染

        int[] states = data.welfare_list;
        System.Collections.Generic.List<PanelSubWelfare.ItemWelfareInfo> plst = new System.Collections.Generic.List<PanelSubWelfare.ItemWelfareInfo>();
        ConfigWelfareReward configWR = ConfigManager.GetConfig<ConfigWelfareReward>();
        // Walks every config row but reads states[i] by the row's array position. welfare_list
        // therefore needs an entry for every row, not only the Online ones.
        for (int i = 0; i < configWR.m_dataArr.Length; i++)
        {
            ConfigWelfareRewardLine config = configWR.m_dataArr[i];

            if (config.Tag != PanelSubWelfare.WelfareTag.Online)
                continue;
            PanelSubWelfare.ItemWelfareInfo info = new PanelSubWelfare.ItemWelfareInfo();
            info.m_config = config;
            info.m_state = (PanelSubWelfare.WelfareState)states[i];
            plst.Add(info);
            // The first listed row that is Complete or has raw state 0 is scrolled to the top.
            // ShowItemOnTop gets -1 when no row matches.
            if (fetchableInx == -1 && (info.m_state == PanelSubWelfare.WelfareState.Complete || (int)info.m_state == 0))
            {
                fetchableInx = plst.Count - 1;
            }
        }
        m_dataGrid.Data = plst.ToArray();
        m_dataGrid.ShowItemOnTop(fetchableInx);

        // 倒计时
        if (!m_onlineClock.UpdateView(data))
        {
            // The panel closes once every online reward is in state 2.
            HidePanel();
        }
    }
   

    private void OnClkClose(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }
}
