/*
 * Renders one daily-mission row from a mission id. OnSetData looks up the synced mission, the
 * target panel, the description and the reward config, then passes them to the Set overloads.
 * Set(SyncMission) stores the mission that IsTakeable and both click handlers later read, and
 * chooses which of three controls to show from its status. IsTakeable checks today's configured
 * time windows to gray the go button and label it with a window. Set(ItemInfo[]) fills up to three
 * reward slots and records each slot's config line for the per-slot tooltip callbacks.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

class ItemDailyMissionRender : ItemRender
{
    /// <summary>
    /// Config lines of the shown rewards, indexed to match the m_goItems slots.
    /// </summary>
    private ConfigItemLine[] m_items = new ConfigItemLine[3];

    private Text m_missionDesc;
    private GameObject[] m_goItems;
    private Text m_txtDoingCount;
    private Button m_gotoBtn;
    private Text m_gotoText;
    private Button m_gainBtn;
    private Image m_imgDoneTip;
    private string m_gotoPanelName;
    private Image m_imgRoot;
    /// <summary>
    /// Mission last passed to Set(SyncMission). IsTakeable, OnGoto and OnClick all read its id, so
    /// it must be set before any of them runs.
    /// </summary>
    SyncMission m_syncMission;

    public override void Awake()
    {
        // Children are found by fixed names, so the row prefab must contain each one. The reward
        // slots are named rewarditem1 to rewarditem3.
        m_missionDesc = m_tran.Find("txtMissioinDesc").GetComponent<Text>();
        m_imgRoot = gameObject.GetComponent<Image>();
        m_goItems = new GameObject[3];
        for(int i=0; i<m_goItems.Length; i++)
        {
            m_goItems[i] = m_tran.Find("rewarditem" + (i + 1)).gameObject;
        }
        m_txtDoingCount = m_tran.Find("txtCount").GetComponent<Text>();
        m_gotoBtn = m_tran.Find("btnGoto").GetComponent<Button>();
        m_gotoText = m_tran.Find("btnGoto/Text").GetComponent<Text>();
        m_gainBtn = m_tran.Find("btnGainReward").GetComponent<Button>();
        m_imgDoneTip = m_tran.Find("imgDoneTip").GetComponent<Image>();

        UGUIClickHandler.Get(m_gotoBtn).onClick = OnGoto;
        UGUIClickHandler.Get(m_gainBtn).onClick = OnClick;
        MiniTipsManager.get(m_goItems[0]).miniTipsDataFunc = OnGetMiniTipsData0;
        MiniTipsManager.get(m_goItems[1]).miniTipsDataFunc = OnGetMiniTipsData1;
        MiniTipsManager.get(m_goItems[2]).miniTipsDataFunc = OnGetMiniTipsData2;
    }

    /// <summary>
    /// Tooltip data for reward slot 0, or null while no item is stored there. The next two methods
    /// do the same for slots 1 and 2.
    /// </summary>
    MiniTipsData OnGetMiniTipsData0(GameObject go)
    {
        if(m_items[0] == null)
            return null;
        return new MiniTipsData
        {
            name = m_items[0].DispName,
            dec = m_items[0].Desc
        };
    }

    MiniTipsData OnGetMiniTipsData1(GameObject go)
    {
        if(m_items[1] == null)
            return null;
        return new MiniTipsData
        {
            name = m_items[1].DispName,
            dec = m_items[1].Desc
        };
    }

    MiniTipsData OnGetMiniTipsData2(GameObject go)
    {
        if(m_items[2] == null)
            return null;
        return new MiniTipsData
        {
            name = m_items[2].DispName,
            dec = m_items[2].Desc
        };
    }

    protected override void OnSetData(object value)
    {
        // The row data is a boxed mission id, so a value of another type makes the cast throw. An
        // id with no synced mission leaves the row unchanged.
        int missionId = (int)value;
        SyncMission m_mission = 졶.PlayerMissionData.singleton.GetMission(missionId);
        if(m_mission == null)
        {
            return;
        }
        // Storing the mission first also sets m_syncMission, which IsTakeable needs.
        Set(m_mission);
        Set(졶.PlayerMissionData.singleton.GetGoSystem(missionId));
        m_missionDesc.text = 졶.PlayerMissionData.singleton.GetMissionDesc(missionId);
        ConfigMissionLine mission = 졶.PlayerMissionData.singleton.GetMissionCfg(missionId);
        // For two specific mission ids, the description gets the remaining days of a depot item's
        // time limit appended. TotalDays is a double, so a fractional count can print.
        if(mission.ID == 12)
        {
            m_missionDesc.text += string.Format("({0} days left)", TimeUtil.GetRemainTime(ItemDataManager.GetDepotItem(5028).time_limit).TotalDays);
        }
        if(mission.ID == 13)
        {
            m_missionDesc.text += string.Format("({0} days left)", TimeUtil.GetRemainTime(ItemDataManager.GetDepotItem(5029).time_limit).TotalDays);
        }
        // Rewards are drawn only when the reward id resolves to a config line, and the mission
        // state is then applied again.
        string rewardId = 졶.PlayerMissionData.singleton.GetMissionRewardId(missionId);
        if(rewardId != null)
        {
            ConfigRewardLine cfg = ConfigManager.GetConfig<ConfigReward>().GetLine(rewardId);
            if(cfg != null)
            {
                Set(cfg.ItemList);
                Set(졶.PlayerMissionData.singleton.GetMission(missionId));
            }
        }
    }

    /// <summary>
    /// Shows progress and picks one control by status. DOING or ACCEPT shows the go button, grayed
    /// when outside every time window. DONE shows the claim button, and any other status shows the
    /// done tip. In those last two cases the count reads as full, e.g. (5/5), whatever m_doneCount
    /// holds.
    /// </summary>
    void Set(SyncMission m_mission)
    {
        m_syncMission = m_mission;
        m_txtDoingCount.text = string.Format("({0}/{1})", m_mission.m_doneCount, m_mission.m_configCount);

        if(m_mission.m_status == SyncMission.MISSION_STATE.DOING || m_mission.m_status == SyncMission.MISSION_STATE.ACCEPT)
        {
            ExtendFuncHelper.TrySetActive(m_gotoBtn.gameObject, true);
            string timeStr;
            bool canDo = IsTakeable(out timeStr);
            m_gotoText.text = timeStr;
            Util.SetGoGrayShader(m_gotoBtn.gameObject, !canDo);
            ExtendFuncHelper.TrySetActive(m_gainBtn.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_imgDoneTip.gameObject, false);
        }
        else if(m_mission.m_status == SyncMission.MISSION_STATE.DONE)
        {
            ExtendFuncHelper.TrySetActive(m_gotoBtn.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_gainBtn.gameObject, true);
            ExtendFuncHelper.TrySetActive(m_imgDoneTip.gameObject, false);
            m_txtDoingCount.text = string.Format("({0}/{1})", m_mission.m_configCount, m_mission.m_configCount);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_gotoBtn.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_gainBtn.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_imgDoneTip.gameObject, true);
            m_txtDoingCount.text = string.Format("({0}/{1})", m_mission.m_configCount, m_mission.m_configCount);
        }
    }

    /// <summary>
    /// Turns an H:mm string into today's date at that time with zero seconds, so "18:30" gives
    /// today at 18:30:00. A string without ':' or with non-numeric parts throws.
    /// </summary>
    DateTime GetDateTimeToday(string time)
    {
        string[] data = time.Split(':');
        DateTime now = TimeUtil.GetNowTime();
        int hour = int.Parse(data[0]);
        int minu = int.Parse(data[1]);
        DateTime dt = new DateTime(now.Year, now.Month, now.Day, hour, minu, 0);
        return dt;
    }

    /// <summary>
    /// Returns true when now falls inside any "start#end" window in Timelimit. Otherwise it returns
    /// false, with closestStartTime set to a label such as 18:00-20:00. Entries that do not split
    /// into exactly two parts are skipped, so an empty or all-malformed list counts as takeable.
    /// </summary>
    bool IsTakeable(out string closestStartTime)
    {
        bool isTakeable = true;
        int minDelay = int.MaxValue;
        ConfigMissionLine line = ConfigManager.GetConfig<ConfigMission>().GetLine(m_syncMission.m_iMissionId);
        closestStartTime = "Go";
        if(line == null)
        {
            return false;
        }
        for(int i = 0; i < line.Timelimit.Length; i++)
        {
            string[] periodTime = line.Timelimit[i].Split('#');
            if(periodTime.Length == 2)
            {
                DateTime currentTime = TimeUtil.GetNowTime();
                DateTime timeStart = GetDateTimeToday(periodTime[0]);
                DateTime timeEnd = GetDateTimeToday(periodTime[1]);

                if(currentTime < timeStart || currentTime > timeEnd)
                {
                    // An upcoming window keeps the label of the one starting soonest. With windows
                    // 10:00#12:00 and 18:00#20:00 at 14:00, the first window is past and sets
                    // 18:00-20:00 through the next-window branch. The second is 14400 seconds away
                    // and keeps that label.
                    if(currentTime < timeStart)
                    {
                        int delay = Mathf.Abs((int)(currentTime - timeStart).TotalSeconds);
                        if(delay < minDelay)
                        {
                            closestStartTime = string.Format("{0}:{1:D2}-{2}:{3:D2}", timeStart.Hour, timeStart.Minute, timeEnd.Hour, timeEnd.Minute);
                            minDelay = delay;
                        }
                    }
                    else
                    {
                        // A past window labels the following window, wrapping to index 0 after the
                        // last. No delay is compared here, so later entries overwrite it: at 21:00
                        // with the windows above, the label ends as 10:00-12:00.
                        int next = (i + 1) % line.Timelimit.Length;
                        string[] nextPeriodTime = line.Timelimit[next].Split('#');
                        DateTime timeNextStart = GetDateTimeToday(nextPeriodTime[0]);
                        DateTime timeNextEnd = GetDateTimeToday(nextPeriodTime[1]);
                        closestStartTime = string.Format("{0}:{1:D2}-{2}:{3:D2}", timeNextStart.Hour, timeNextStart.Minute, timeNextEnd.Hour, timeNextEnd.Minute);
                    }

                    isTakeable = false;
                }
                else
                {
                    isTakeable = true;
                    break;
                }
            }
        }
        if(isTakeable)
        {
            closestStartTime = "Go";
        }
        return isTakeable;
    }

    /// <summary>
    /// The window is checked again at click time, since it may have closed after the row was drawn.
    /// For game_mode and finish_game conditions, the first config parameter is passed as the mode;
    /// otherwise mode stays null.
    /// </summary>
    void OnGoto(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        string mode = null;
        ConfigMissionLine line = ConfigManager.GetConfig<ConfigMission>().GetLine(m_syncMission.m_iMissionId);
        if(line == null)
        {
            return;
        }
        string tempStr;
        if(!IsTakeable(out tempStr))
        {
            return;
        }
        if(line.Cond == "game_mode" || line.Cond == "finish_game")
        {
            mode = line.Params[0];
        }
        UIManager.GotoPanel(m_gotoPanelName,mode);
    }

    void OnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        졶.PlayerMissionData.getMissionReward(m_syncMission.m_iMissionId);
    }

    void Set(string gotoPanelName)
    {
        m_gotoPanelName = gotoPanelName;
    }

    /// <summary>
    /// Fills the three slots from the first three entries. A slot is hidden when it has no entry,
    /// the item has no config line, or the item is of the Supply type.
    /// </summary>
    void Set(ItemInfo[] iteminfos)
    {
        for(int i = 0; i < m_goItems.Length; i++)
        {
            ConfigItemLine line = iteminfos.Length > i ? ItemDataManager.GetItem(iteminfos[i].ID) : null;
            if(line != null && line.Type != EItemType.Supply)
            {
                if(i < 3)
                {
                    m_items[i] = line;
                }
                ExtendFuncHelper.TrySetActive(m_goItems[i], true);
                Image icon = m_goItems[i].transform.Find("icon").GetComponent<Image>();
                Text num = m_goItems[i].transform.Find("num").GetComponent<Text>();
                ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadIcon(line.Icon), line.SubType);
                // After native sizing, icons taller than 33 are scaled down to that height, so a
                // 66-high sprite gets scale 0.5. One item id uses a fixed 0.6 scale instead.
                icon.SetNativeSize();
                if(line.ID == 5031)
                {
                    icon.transform.localScale = 0.6f * Vector3.one;
                }
                else if(icon.sprite != null)
                {
                    Rect rect = icon.sprite.rect;
                    if(rect.height > 33)
                    {
                        icon.transform.localScale =( 33f/ icon.sprite.rect.height) * Vector3.one;
                    }
                }
                num.text = "x" + iteminfos[i].cnt;
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_goItems[i], false);
            }
        }
    }
}
