/*
 * Renders one mission row. OnSetData looks up the mission by integer id, then Flush fills the
 * progress count and shows either the go button or the done marker, depending on status. The go
 * button's label and gray state come from FormateTimeText, which checks today's configured time
 * windows. Clicking go re-checks those windows and, only when the current time is inside one,
 * opens the panel stored by SetGoSystem, falling back to "battle". Awake must run first, because
 * it caches the child components that every other method uses.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemMasterTask : ItemRender
{

    GameObject m_prefab;
    Text desc;
    Text m_count;
    GameObject m_go;
    Text m_txtGo;
    GameObject m_goReward;
    GameObject m_complete;
    string m_goSystem;
    RectTransform m_rewardTrans;
    SyncMission m_data;
    /// <summary>
    /// Seconds until the nearest window that starts later today. FormateTimeText resets it to
    /// int.MaxValue on each call, so earlier results never carry over.
    /// </summary>
    int minTimeOfNextPeriod;




    public override void Awake()
    {
        var trans = transform;
        m_prefab = gameObject;
        desc = trans.Find("missioindesc").GetComponent<Text>();
        m_rewardTrans = m_tran.Find("rewardname").GetComponent<RectTransform>();
        // For the isEn case, the reward label is turned 270 degrees.
        if (SdkManager.isEn)
        {
            m_rewardTrans.localEulerAngles = new Vector3(0f, 0f, 270f);
        }
        m_count = trans.Find("count/Text").GetComponent<Text>();
        m_go = trans.Find("go").gameObject;
        m_txtGo = trans.Find("go/Text").GetComponent<Text>();
        m_goReward = trans.Find("gainreward").gameObject;
        m_complete = trans.Find("donetips").gameObject;
        Bind();
    }

    protected override void OnSetData(object data)
    {
        // data must be a boxed int mission id. If no mission is found, the row keeps whatever it
        // showed before.
        int id = (int)data;
        var msg = MissionManager.singleton.GetMission(id);
        if (msg == null)
        {
            return;
        }

        Flush(msg);
        SetGoSystem(MissionManager.singleton.GetGoSystem(id));
        SetMissionDesc(MissionManager.singleton.GetMissionDesc(id));
    }

    private void Bind()
    {
        UGUIClickHandler.Get(m_go).onPointerClick = OnGoClick;
    }

    public void Flush(SyncMission data)
    {
        m_data = data;
        m_count.text = $"{data.m_doneCount}/{data.m_configCount}";
        // Active missions keep the go button visible but gray it while the current time is outside
        // every configured window.
        if(data.m_status == SyncMission.MISSION_STATE.DOING || data.m_status == SyncMission.MISSION_STATE.ACCEPT)
        {
            string timeText = "";
            m_go.TrySetActive(true);
            bool isCurPeriod = FormateTimeText(out timeText);
            m_txtGo.text = timeText;

            Util.SetGoGrayShader(m_go, !isCurPeriod);
            m_goReward.TrySetActive(false);
            m_complete.TrySetActive(false);


        }
        else if(data.m_status == SyncMission.MISSION_STATE.DONE)
        {
            m_go.TrySetActive(false);
            m_goReward.TrySetActive(false);
            m_complete.TrySetActive(true);
            // A finished mission always shows full progress, whatever m_doneCount holds.
            m_count.text = $"{data.m_configCount}/{data.m_configCount}";

        }
        else
        {
            // Any other status also shows the done marker and full progress, and additionally
            // tints the description light blue.
            desc.color = new Color(194 / 255f, 253 / 255f, 1);
            m_go.TrySetActive(false);
            m_goReward.TrySetActive(false);
            m_complete.TrySetActive(true);
            m_count.text = $"{data.m_configCount}/{data.m_configCount}";
        }
    }

    public void SetMissionDesc(string desc)
    {
        this.desc.text = desc;
    }

    /// <summary>
    /// Expects "hour:minute", e.g. "18:30", and turns it into today's time. int.Parse throws if
    /// either part is not an integer, and a string without a colon fails on the second index.
    /// </summary>
    DateTime GetTimeToday(string todayTimeStr)
    {
        string[] timeStrList = todayTimeStr.Split(':');
        int hour = int.Parse(timeStrList[0]);
        int minute = int.Parse(timeStrList[1]);
        DateTime headTime = TimeUtil.GetTodayTime(hour, minute, 0);

        return headTime;

    }
    /// <summary>
    /// Returns true with "Go" when now is inside a "start#end" window. Otherwise it returns false
    /// and shows a window range. Example with windows 12:00#14:00 and 18:00#20:00 at 15:00: the
    /// first window is past, so its branch shows 18:00-20:00. The second starts in 10800 seconds,
    /// so it sets 18:00-20:00 again.
    /// </summary>
    bool FormateTimeText(out string outText)
    {
        bool isCurPeriod = true;
        minTimeOfNextPeriod = int.MaxValue;

        ConfigMissionLine curCfg = ConfigManager.GetConfig<ConfigMission>().GetLine(m_data.m_iMissionId);
        outText = "Go";
        if (curCfg == null)
        {
            return false;
        }
        for (int i = 0; i < curCfg.Timelimit.Length; i++)
        {
            string curTimeStr = curCfg.Timelimit[i];
            var times = curTimeStr.Split('#');
            // Entries that do not split into exactly two parts are skipped. If none qualify, or
            // the list is empty, the result stays true and the text stays "Go".
            if (times.Length == 2)
            {
                DateTime now = TimeUtil.GetNowTime();
                DateTime headTime = GetTimeToday(times[0]);
                DateTime endTime = GetTimeToday(times[1]);

                if (now < headTime || now > endTime)
                {
                    if (now < headTime)
                    {
                        // Keeps only the window that starts soonest.
                        int sceonds = Mathf.Abs((int)(now - headTime).TotalSeconds);

                        if (sceonds < minTimeOfNextPeriod)
                        {
                            outText = $"{headTime.Hour}:{headTime.Minute:D2}-{endTime.Hour}:{endTime.Minute:D2}";
                            minTimeOfNextPeriod = sceonds;
                        }
                            
                    }
                    else
                    {
                        // The window has ended today, so the text shows the next entry, wrapping
                        // from the last to the first. This branch overwrites outText
                        // unconditionally. At 21:00 in the example, the last entry wraps to
                        // 12:00-14:00, and that text wins.
                        int index = (i + 1) % curCfg.Timelimit.Length;
                        var tempTimes = curCfg.Timelimit[index].Split('#');
                        DateTime tempHeadTime = GetTimeToday(tempTimes[0]);
                        DateTime tempEndTime = GetTimeToday(tempTimes[1]);
                        outText = $"{tempHeadTime.Hour}:{tempHeadTime.Minute:D2}-{tempEndTime.Hour}:{tempEndTime.Minute:D2}";
                    }

                    isCurPeriod = false;

                }
                else
                {
                    isCurPeriod = true;
                    // The first window that contains now ends the search.
                    break;
                }

            }
        }

        if (isCurPeriod)
        {
            outText = "Go";
        }

        return isCurPeriod;
    }
    private void OnGoClick(GameObject target, PointerEventData eventData)
    {
        string jumpPanelParam = null;
        ConfigMissionLine curCfg = ConfigManager.GetConfig<ConfigMission>().GetLine(m_data.m_iMissionId);
        if (curCfg == null)
        {
            return;
        }

        string outText = null;
        // Re-evaluated on click, since time may have moved past the window after Flush ran.
        bool isCurPeriod = FormateTimeText(out outText);
        if (!isCurPeriod)
        {
            return;
        }
        if (curCfg.Cond == "game_mode" || curCfg.Cond == "finish_game")
        {
            // Only these two conditions pass the first configured parameter to the target panel.
            jumpPanelParam = curCfg.Params[0];
        }

        // If the mission's own panel cannot be opened, the battle panel is opened with the same
        // parameter.
        if (!UIManager.GotoPanel(m_goSystem, jumpPanelParam))
        {
            UIManager.GotoPanel("battle", jumpPanelParam);
        }
    }

    public void SetGoSystem(string strGoSystem) {
        m_goSystem = strGoSystem;
    }

    public void ShowInList(Transform parent) {
        // Passing false keeps the row's local layout instead of its world position.
        m_prefab.transform.SetParent(parent, false);
        m_prefab.TrySetActive(true);
    }
}
