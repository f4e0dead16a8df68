/*
 * Shows a daily-task panel: a scrolling list of daily missions plus five daily and two weekly
 * activity reward chests. OnShow asks the server for the daily and weekly activity totals and then
 * calls UpdateView. UpdateView rebuilds the list (filter by take time, then sort claimable first
 * and in-progress next) and repaints every chest from its mission status. Clicking a chest or a
 * row claims a reward or jumps to another panel. After a reward arrives, the
 * "proxy_daily_mission_data_updated" event is dispatched and runs UpdateView again. Init must run
 * before InitEvent, because InitEvent binds click handlers to the chest objects that Init finds.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class PanelDailyTask : BasePanel
{
    public PanelDailyTask()
    {
        SetPanelPrefabPath("dailyTask");

        // Both atlases are preloaded before the panel opens, so chest and mission sprites can be
        // swapped synchronously in UpdateAwardItem.
        AddPreLoadRes("Atlas/Activity", EResType.Atlas);
        AddPreLoadRes("Atlas/Mission", EResType.Atlas);
    }

    private Slider m_activeSlider;

    private Text m_activeNumTxt;

	private Text m_weekly_activeNumTxt;

    /// <summary>
    /// Declared but never filled here; the list rows are created by m_dataGrid from the m_item
    /// template instead.
    /// </summary>
    private Dictionary<int,MissionItem> m_dicMissionItem = null;

    private ConfigReward m_configReward;

    private DataGrid m_dataGrid;
    private GameObject m_item;

    /// <summary>
    /// Daily chest objects; slot i stands for mission GETAWRADTASKID[i], so the array length (5)
    /// must match that table.
    /// </summary>
    private GameObject[] m_awards;

    /// <summary>
    /// One effect per daily chest, created lazily the first time a chest becomes claimable and
    /// reused after that.
    /// </summary>
    private UIEffect[] m_awardsEff;

    /// <summary>
    /// Weekly chest objects; slot i stands for mission GETWEEKLY_AWRADTASKID[i], so both have
    /// length 2.
    /// </summary>
    private GameObject[] m_weekly_awards;

    public override void Init()
    {
        m_configReward = ConfigManager.GetConfig<ConfigReward>();

        m_activeSlider = m_tran.Find("awardObj/Slider").gameObject.GetComponent<Slider>();
        m_activeNumTxt = m_tran.Find("Text/activeNum").gameObject.GetComponent<Text>();
	    m_weekly_activeNumTxt = m_tran.Find("WeeklyText/activeNum").gameObject.GetComponent<Text>();

        // The chest children must be named reward_item_0 to reward_item_4, because both the
        // tooltips and the click handler read the index back from the name.
        m_awards = new GameObject[5];
        m_awardsEff = new UIEffect[5];
        for (int i = 0; i < m_awards.Length; ++i)
        {
            m_awards[i] = m_tran.Find("awardObj/item/reward_item_" + i).gameObject;
            MiniTipsManager.get(m_awards[i]).miniTipsDataFunc = delegate(GameObject go)
            {
                // Recovers the slot from the object name, e.g. "reward_item_3" gives 3, which
                // gives mission 24. The tooltip is built on demand, so it reads the config at
                // hover time.
                int index = int.Parse(go.name.Replace("reward_item_", ""));
                ConfigMission m = ConfigManager.GetConfig<ConfigMission>();
                ConfigMissionLine line = m.GetLine(GETAWRADTASKID[index]);
                // Returning null gives the tooltip manager no data when the mission config is
                // missing.
                if(line == null)return null;
                return new MiniTipsData() { name = "Activity Reward Chest", dec = line.Desc };
            };
        }

		m_weekly_awards = new GameObject[2];
		for (int i = 0; i < m_weekly_awards.Length; i++)
		{
			m_weekly_awards[i] = m_tran.Find("WeeklyawardObj/item/reward_item_" + i).gameObject;
			MiniTipsManager.get(m_weekly_awards[i]).miniTipsDataFunc = delegate (GameObject go)
			{
				int index = int.Parse(go.name.Replace("reward_item_", ""));
				ConfigMission m = ConfigManager.GetConfig<ConfigMission>();
				ConfigMissionLine line = m.GetLine(GETWEEKLY_AWRADTASKID[index]);
				if (line == null) return null;
				return new MiniTipsData() { name = "Weekly Activity Reward Chest", dec = line.Desc };
			};
		}


		// An existing DataGrid on the content object is reused; one is added only if the prefab
		// has none.
		m_dataGrid = m_tran.Find("frame_corps_list/ScrollDataGrid/content").GetComponent<DataGrid>();
        if (m_dataGrid == null)
        {
            m_dataGrid = m_tran.Find("frame_corps_list/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        }

        m_item = m_tran.Find("frame_corps_list/ScrollDataGrid/missionitem").gameObject;
        // The row template stays hidden; the grid clones it for each entry and binds each clone to
        // a MissionItem.
        m_item.TrySetActive(false);
        m_dataGrid.SetItemRender(m_item,typeof(MissionItem));
    }

    public override void InitEvent()
    {

        for (int i = 0; i < m_awards.Length; ++i)
        {
            UGUIClickHandler.Get(m_awards[i]).onPointerClick = GetActiveAward;
        }

		for (int i = 0; i < m_weekly_awards.Length; i++)
		{
			UGUIClickHandler.Get(m_weekly_awards[i]).onPointerClick = GetWeeklyActiveAward;
		}

		// Rebuilds the list and chests whenever this event fires, including the dispatch from
		// Toc_player_get_mission_reward.
		AddEventListener("proxy_daily_mission_data_updated", UpdateView);

        
    }
    private void GetActiveAward(GameObject tagert, PointerEventData pointerEvent)
    {
        // Takes only the last character of the name, so this works just for single-digit slots,
        // e.g. "reward_item_4" gives 4.
        int index = int.Parse(tagert.name.Substring(tagert.name.Length - 1, 1));
        SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(GETAWRADTASKID[index]);
        // A claim request is sent only when the chest's mission is DONE; clicks on locked or
        // already opened chests do nothing.
        if (mission.m_status == SyncMission.MISSION_STATE.DONE)
        {
            졶.PlayerMissionData.getMissionReward(GETAWRADTASKID[index]);
        }
    }

	private void GetWeeklyActiveAward(GameObject tagert, PointerEventData pointerEvent)
	{
		// Same single-digit parse as the daily chests; the weekly slots are 0 and 1.
		int index = int.Parse(tagert.name.Substring(tagert.name.Length - 1, 1));
		SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(GETWEEKLY_AWRADTASKID[index]);
		if (mission.m_status == SyncMission.MISSION_STATE.DONE)
		{
			졶.PlayerMissionData.getMissionReward(GETWEEKLY_AWRADTASKID[index]);
		}
	}

	/// <summary>
	/// Maps daily chest slot to mission ID; read by the tooltips, the click handler and
	/// UpdateAwardItem.
	/// </summary>
	public static readonly int[] GETAWRADTASKID = new int[]{21, 22, 23, 24, 25};

	public static readonly int[] GETWEEKLY_AWRADTASKID = new int[] { 31, 32 };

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
        // Both requests are sent on every show. UpdateView then runs at once on the locally held
        // mission data, while the activity numbers are filled in only when the replies reach the
        // Toc_ handlers.
        tos_base tos = new tos_player_daily_mission_activity();
        NetManager.Send(tos);
        tos_base tosWeekly = new tos_player_weekly_mission_activity();
        NetManager.Send(tosWeekly);
        UpdateView();
    }
    /// <summary>
    /// The order matters only for display: the list, then the bubble, then the chests. Each step
    /// reads mission state again, so calling this repeatedly is harmless.
    /// </summary>
    public void UpdateView()
    {
        showFrameList();
        UpdateBubble();
        UpdateAwardItem();
    }

    public override void Update()
    {
    }


    private void showFrameList()
    {

        // Yields mission IDs already filtered and sorted; the grid takes an object array, so each
        // int is boxed.
        List<int> missionList = SortMissionCanGain();
        object[] datalist = new object[missionList.Count];
        for (int i = 0; i < missionList.Count; i++)
        {
            datalist[i] = missionList[i];
        }
        m_dataGrid.Data = datalist;
    }

    private List<int> SortMissionCanGain()
    {
        //获取每日任务
        List<int> temp = 졶.PlayerMissionData.singleton.GetDailyMissionList();
        //时间筛选
        List<int> dailyMissionList = new List<int>();
        // Copies into a new list rather than filtering in place, so the list returned by
        // GetDailyMissionList is never reordered here.
        TimeFilter(temp, dailyMissionList);
        //排序
        SortList(dailyMissionList);
        return dailyMissionList;
    }

    /// <summary>
    /// Two swap passes partition the list in place: DONE first, then DOING or ACCEPT, with any
    /// other status (such as GOTREWARD) last. Order inside a group is not kept. Example [A doing, B
    /// done, C got, D done] becomes [B, D, C, A] after pass one and [B, D, A, C] after pass two.
    /// </summary>
    private void SortList(List<int> dailyMissionList)
    {
        // Marks the first position not yet taken by an earlier group; it carries over from the
        // first pass into the second.
        int nextRewardNum = 0;

        //完成的放到前面
        for (int i = 0; i < dailyMissionList.Count; i++)
        {
            int missionId = dailyMissionList[i];
            SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(missionId);
            if (mission.m_status == SyncMission.MISSION_STATE.DONE)
            {
                int temp = dailyMissionList[nextRewardNum];
                dailyMissionList[nextRewardNum] = missionId;
                dailyMissionList[i] = temp;
                nextRewardNum += 1;
            }
        }
        //未完成的 排在已完成后面
        for (int i = 0; i < dailyMissionList.Count; i++)
        {
            // In the second pass, entries before nextRewardNum are DONE and never match, so the
            // DONE block stays in place.
            int missionId = dailyMissionList[i];
            SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(missionId);
            if (mission.m_status == SyncMission.MISSION_STATE.DOING ||
                mission.m_status == SyncMission.MISSION_STATE.ACCEPT)
            {

                int temp = dailyMissionList[nextRewardNum];
                dailyMissionList[nextRewardNum] = missionId;
                dailyMissionList[i] = temp;
                nextRewardNum += 1;
            }
        }
    }

    /// <summary>
    /// Adds a mission only when it has both a config line and player mission data. A start and end
    /// time of 0 means no limit. Otherwise the window is inclusive at both ends, e.g. start 100,
    /// end 200 keeps the mission at time 200 and drops it at 201.
    /// </summary>
    private void TimeFilter(List<int> temp, List<int> dailyMissionList)
    {
        int nowTime = TimeUtil.GetNowTimeStamp();
        ConfigMission cm = ConfigManager.GetConfig<ConfigMission>();
        for (int i = 0; i < temp.Count; i++)
        {
            ConfigMissionLine cmi = cm.GetLine(temp[i]);
            // Looks up the player data only after the config exists, because it uses the config's
            // ID.
            SyncMission mission = cmi == null ? null : 졶.PlayerMissionData.singleton.GetMission(cmi.ID);
            if (cmi != null && mission != null)
            {
                if (cmi.TakeStartTime == 0 && cmi.TakeEndTime == 0)
                {
                    dailyMissionList.Add(cmi.ID);
                }
                else if (nowTime >= cmi.TakeStartTime && nowTime <= cmi.TakeEndTime)
                {
                    dailyMissionList.Add(cmi.ID);
                }
            }
        }
    }

    private void UpdateBubble()
    {
        List<int> dailyMissionList = 졶.PlayerMissionData.singleton.GetDailyMissionList();
        List<int> dailyEventList = 졶.PlayerMissionData.singleton.GetDailyEventMissonList();
    }

    /// <summary>
    /// Counts the missions in DONE status, e.g. statuses [DONE, DOING, DONE] give 2.
    /// </summary>
    private int CalculateBubbleCount(List<int> list)
    {
        int num = 0;
        int[] ids = list.ToArray();
        for (int i = 0; i < ids.Length; i++)
        {
            int id = ids[i];
            SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(id);
            if (mission.m_status == SyncMission.MISSION_STATE.DONE)
            {
                num += 1;
            }
        }
        return num;
    }

    private void Toc_player_get_mission_reward(toc_player_get_mission_reward data)
    {
        int mission_id = data.mission_id;
        // The reward line is looked up through the mission's reward ID; a missing line skips the
        // popup but the refresh below still runs.
        ConfigRewardLine line = m_configReward.GetLine(졶.PlayerMissionData.singleton.GetMissionRewardId(mission_id));
        // The reward popup is shown only outside battle; the data refresh happens either way.
        if (line != null && UIManager.IsBattle() == false)
        {
            PanelRewardItemTipsWithEffect.DoShow(line.ItemList, false, LayerType.POP);
        }
        UpdateBubble();
        // Fires the event that InitEvent bound to UpdateView, so the list and chests show the
        // claimed state.
        GameDispatcher.Dispatch("proxy_daily_mission_data_updated");
    }

    private void Toc_player_daily_mission_activity(toc_player_daily_mission_activity data)
    {
        int active = data.daily_activity;
        m_activeNumTxt.text = data.daily_activity.ToString();
        // The bar is full at 150 activity, e.g. 75 gives 0.5; the float cast stops integer
        // division from giving 0.
        m_activeSlider.value = ((float)active / 150);
    }

	private void Toc_player_weekly_mission_activity(toc_player_weekly_mission_activity data)
	{
		m_weekly_activeNumTxt.text = data.weekly_activity.ToString();
	}
    /// <summary>
    /// Repaints each chest from its mission status: DONE shows a claimable box with an effect,
    /// GOTREWARD shows an open box, anything else shows a locked box. A null mission returns from
    /// the whole method, so the later chests, and the weekly ones, keep their previous look.
    /// </summary>
    private void UpdateAwardItem()
    {
        for (int i = 0; i < m_awards.Length; ++i)
        {
            SyncMission m = 졶.PlayerMissionData.singleton.GetMission(GETAWRADTASKID[i]);
            if (m == null) return;
            if (m.m_status == SyncMission.MISSION_STATE.DONE)
            {
                ExtendFuncHelper.SetSprite(m_awards[i].transform.Find("Image").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Mission", "box_can_open"));
                ExtendFuncHelper.SetSprite(m_awards[i].transform.Find("image_diamond").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Common2", "yellow_diamond"));
                if (m_awardsEff[i]!=null)
                {
                    // Restarts the existing effect instead of creating a second one on later
                    // refreshes.
                    m_awardsEff[i].Play(false);
                }
                else
                {
                    // The effect is attached to the chest image, raised 10 units on the y axis.
                    m_awardsEff[i] = UIEffect.ShowEffectAfter(m_awards[i].transform.Find("Image"), "UI4_xiangzi_huoyue", new Vector3(0, 10, 0));
                }
            }
            else if(m.m_status == SyncMission.MISSION_STATE.GOTREWARD)
            {
                ExtendFuncHelper.SetSprite(m_awards[i].transform.Find("Image").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Mission", "box_open"));
                ExtendFuncHelper.SetSprite(m_awards[i].transform.Find("image_diamond").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Common2", "yellow_diamond"));
                if (m_awardsEff[i] != null)
                {
                    m_awardsEff[i].Destroy();
                }
            }
            else
            {
                ExtendFuncHelper.SetSprite(m_awards[i].transform.Find("Image").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Mission", "box_lock"));
                ExtendFuncHelper.SetSprite(m_awards[i].transform.Find("image_diamond").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Common2", "black_diamond"));
                if (m_awardsEff[i] != null)
                {
                    m_awardsEff[i].Destroy();
                }
            }

            // Resets the image size after each sprite swap, because the locked, claimable and open
            // sprites can differ in size.
            m_awards[i].transform.Find("Image").gameObject.GetComponent<Image>().SetNativeSize();
        }

		// Weekly chests only swap the box sprite; they have no diamond or effect.
		for (int i = 0; i < m_weekly_awards.Length; i++)
		{
			SyncMission m = 졶.PlayerMissionData.singleton.GetMission(GETWEEKLY_AWRADTASKID[i]);
			if (m == null) return;
			if (m.m_status == SyncMission.MISSION_STATE.DONE)
			{
				ExtendFuncHelper.SetSprite(m_weekly_awards[i].transform.Find("Image").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Mission", "box_can_open"));
			}
			else if (m.m_status == SyncMission.MISSION_STATE.GOTREWARD)
			{
				ExtendFuncHelper.SetSprite(m_weekly_awards[i].transform.Find("Image").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Mission", "box_open"));
			}
			else
			{
				ExtendFuncHelper.SetSprite(m_weekly_awards[i].transform.Find("Image").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Mission", "box_lock"));
			}
		}
	}

    private class MissionItem : ItemRender
    {
        /// <summary>
        /// Item configs for reward slots 1 and 2 (reward indices 0 and 1), filled by
        /// SetRewardItemList and read by the tooltips.
        /// </summary>
        public ConfigItemLine[] m_itemCfgs = new ConfigItemLine[2];

        /// <summary>
        /// Finds the same children as Init but does not set m_goMission, so ShowInList works only
        /// on items built through Init.
        /// </summary>
        public override void Awake()
        {
            Transform t = this.transform;
            m_txtMissionDesc = t.Find("missioindesc").GetComponent<Text>();
            m_reward_list = new GameObject[3];
            for (int i = 0; i < m_reward_list.Length; i++)
            {
                m_reward_list[i] = t.Find("rewarditem" + (i + 1)).gameObject;
            }

            m_txtCount = t.Find("count/Text").GetComponent<Text>();

            m_goEntry = t.Find("go").gameObject;
            m_goTxt = t.Find("go/Text").GetComponent<Text>();
            m_goGainReward = t.Find("gainreward").gameObject;
            m_goDoneTips = t.Find("donetips").gameObject;

            m_imgIcon = t.Find("icon/imgIcon").GetComponent<Image>();

            InitEvent();
        }

        protected override void OnSetData(object data)
        {
            // The grid passes the boxed mission ID built in showFrameList, so the data must be an
            // int.
            int missionId = (int) data;
            SyncMission missionData = 졶.PlayerMissionData.singleton.GetMission(missionId);
            // When there is no mission data the row keeps whatever it showed before.
            if (missionData == null)
            {
                return;
            }
            // Flush must run before SetRewardItemList, because that method reads m_missionData for
            // the activity number.
            Flush(missionData);
            SetGoSystem(졶.PlayerMissionData.singleton.GetGoSystem(missionId));
            SetMissionDesc(졶.PlayerMissionData.singleton.GetMissionDesc(missionId));
            SetMissionIcon(졶.PlayerMissionData.singleton.GetMissionIcon(missionId));

            string rewardStr = 졶.PlayerMissionData.singleton.GetMissionRewardId(missionId);
            if (rewardStr != null)
            {
                ConfigRewardLine rewardConfig = ConfigManager.GetConfig<ConfigReward>().GetLine(rewardStr);
                if (rewardConfig != null)
                {
                    SetRewardItemList(rewardConfig.ItemList);
                    // Refreshes the row a second time after the rewards are set, with the same
                    // mission.
                    Flush(졶.PlayerMissionData.singleton.GetMission(missionId));
                }
            }

            // Overwrites the description set by SetMissionDesc above with the same source text, so
            // the day suffix below is added to fresh text each time.
            m_txtMissionDesc.text = 졶.PlayerMissionData.singleton.GetMissionDesc(missionId);
            ConfigMissionLine missionCfg = 졶.PlayerMissionData.singleton.GetMissionCfg(missionId);
            if (missionCfg.ID == 12)
            {
                //夜帆通行证过期时间
                p_item item = ItemDataManager.GetDepotItem(5028);
                if (item != null)
                {
                    // The remaining time is cut down to whole days, e.g. 2.9 days shows as 2.
                    m_txtMissionDesc.text += string.Format("    ({0} days left)", (int)TimeUtil.GetRemainTime(item.time_limit).TotalDays);
                }

            }
            if (missionCfg.ID == 13)
            {
                //排位赛通行证过期时间
                p_item item = ItemDataManager.GetDepotItem(5029);
                if (item != null)
                {
                    m_txtMissionDesc.text += string.Format("     ({0} days left)", (int)TimeUtil.GetRemainTime(item.time_limit).TotalDays);
                }
            }
        }

        private GameObject m_goMission;

        private Text m_txtMissionDesc;

        private GameObject[] m_reward_list;

        private Text m_txtCount;

        private GameObject m_goEntry;

        private Text m_goTxt;

        private GameObject m_goGainReward;

        private GameObject m_goDoneTips;

        private string m_strGoSystem;

        private Image m_imgIcon;

        private SyncMission m_missionData;

        /// <summary>
        /// Seconds to the nearest upcoming window, reset to int.MaxValue at the start of each
        /// TimeCheck.
        /// </summary>
        private int timeDis;

        /// <summary>
        /// The other way to build a row: from a given object, storing it in m_goMission for
        /// ShowInList. The panel argument is not used.
        /// </summary>
        public void Init(GameObject go,BasePanel panelBelong)
        {
            m_goMission = go;

            Transform t = go.transform;

            m_txtMissionDesc = t.Find("missioindesc").GetComponent<Text>();
            m_reward_list = new GameObject[3];
            for (int i = 0; i < m_reward_list.Length; i++)
            {
                m_reward_list[i] = t.Find("rewarditem" + (i + 1)).gameObject;
            }

            m_txtCount = t.Find("count/Text").GetComponent<Text>();
            m_goEntry = t.Find("go").gameObject;
            m_goTxt = t.Find("go/Text").GetComponent<Text>();
            m_goGainReward = t.Find("gainreward").gameObject;
            m_goDoneTips = t.Find("donetips").gameObject;

            m_imgIcon = t.Find("icon/imgIcon").GetComponent<Image>();

            InitEvent();
        }

        private void InitEvent()
        {
            // The tooltip closures read m_itemCfgs when hovered, so they pick up whatever
            // SetRewardItemList stored last.
            UGUIClickHandler.Get(m_goEntry).onPointerClick = OnClickGo;
            UGUIClickHandler.Get(m_goGainReward).onPointerClick = OnClickGainReward;
            MiniTipsManager.get(m_reward_list[0]).miniTipsDataFunc = delegate(GameObject go)
            {
                if(m_itemCfgs[0]==null) return null;
                return new MiniTipsData() {name = m_itemCfgs[0].DispName, dec = m_itemCfgs[0].Desc};
            };
            MiniTipsManager.get(m_reward_list[1]).miniTipsDataFunc = delegate(GameObject go)
            {
                if (m_itemCfgs[0] == null) return null;
                return new MiniTipsData() { name = m_itemCfgs[0].DispName, dec = m_itemCfgs[0].Desc };
            };
            MiniTipsManager.get(m_reward_list[2]).miniTipsDataFunc = delegate(GameObject go)
            {
                if (m_itemCfgs[1] == null) return null;
                return new MiniTipsData() { name = m_itemCfgs[1].DispName, dec = m_itemCfgs[1].Desc };
            };
        }

        /// <summary>
        /// Stores the mission for the click handlers and picks which one of the go button, claim
        /// button and done mark is shown. DONE and later states show configCount/configCount, so
        /// the counter reads full even if doneCount is different.
        /// </summary>
        public void Flush(SyncMission data)
        {
            m_missionData = data;

            m_txtCount.text = string.Format("{0}/{1}", data.m_doneCount, data.m_configCount);
							
            if (data.m_status == SyncMission.MISSION_STATE.DOING ||
                data.m_status == SyncMission.MISSION_STATE.ACCEPT)
            {
                string strGo = "";
                m_goEntry.TrySetActive(true);
                // While out of time, the button stays visible but grayed, and its label shows the
                // next window instead of "Go".
                bool isInTime = TimeCheck(out strGo);
                m_goTxt.text = strGo;
                Util.SetGoGrayShader(m_goEntry, !isInTime);
                m_goGainReward.TrySetActive(false);
                m_goDoneTips.TrySetActive(false);
            }
            else if (data.m_status == SyncMission.MISSION_STATE.DONE)
            {
                
                m_goEntry.TrySetActive(false);
                m_goGainReward.TrySetActive(true);
                m_goDoneTips.TrySetActive(false);
                m_txtCount.text = string.Format("{0}/{1}", data.m_configCount, data.m_configCount);
            }
            else
            {
                m_txtMissionDesc.color = new Color(194/255f, 253 / 255f, 1);
                m_goEntry.TrySetActive(false);
                m_goGainReward.TrySetActive(false);
                m_goDoneTips.TrySetActive(true);
                m_txtCount.text = string.Format("{0}/{1}",data.m_configCount, data.m_configCount);
            }
        }

        public void SetMissionDesc(string desc)
        {
            m_txtMissionDesc.text = desc;
        }

        public void SetMissionIcon(string icon)
        {
            ExtendFuncHelper.SetSprite(m_imgIcon,ResourceManager.LoadIcon(icon));
            m_imgIcon.SetNativeSize();
        }

        /// <summary>
        /// Parses an "H:MM" string into that time today, e.g. "18:30" gives today at 18:30:00. A
        /// part that is not a number throws from int.Parse.
        /// </summary>
        private DateTime GetTime(string str)
        {
            string[] temps = str.Split(':');
            int hour = int.Parse(temps[0]);
            int min = int.Parse(temps[1]);
            DateTime time = TimeUtil.GetTodayTime(hour, min, 0);
            return time;
        }
        //时间检查，返回当前是否在可操作时间段内，为false则不可操作
        private bool TimeCheck(out string content)
        {
            bool isInTime = true;
            timeDis = int.MaxValue;
            ConfigMissionLine line = ConfigManager.GetConfig<ConfigMission>().GetLine(m_missionData.m_iMissionId);
            content = "Go";
            if (line == null)
            {
                // With no config line the mission counts as out of time, and the label stays "Go".
                return false;
            }
            //判断当前是否在这次任务的操作时间内
            for (int i = 0; i < line.Timelimit.Length; i++)
            {
                string[] times = line.Timelimit[i].Split('#');
                if (times.Length == 2)
                {
                    //如果在这个时间段内，就可以操作
                    DateTime nowTime = TimeUtil.GetNowTime();
                    DateTime start = GetTime(times[0]);
                    DateTime end = GetTime(times[1]);
                    if (nowTime < start || nowTime > end)
                    {
                        //如果当前是再最近的操作时间之前，记录最近的操作时间
                        if (nowTime < start)
                        {
                            // Distance in seconds to a window that has not started yet; only the
                            // closest one sets the label.
                            int dis = Mathf.Abs((int)((nowTime - start).TotalSeconds));
                            if (dis < timeDis)
                            {
                                // Minutes are zero-padded but hours are not, e.g. 9:05 to 11:00
                                // gives "9:05-11:00".
                                content = string.Format("{0}:{1:D2}-{2}:{3:D2}",start.Hour,start.Minute,end.Hour,end.Minute);
                                timeDis = dis;
                            }
                        }
                        else
                        {
                            //如果当前是这次操作时间后，计算下一次操作时间
                            int index = (i + 1) % line.Timelimit.Length;
                            string[] nextTimes = line.Timelimit[index].Split('#');
                            DateTime nextStart = GetTime(nextTimes[0]);
                            DateTime nextEnd = GetTime(nextTimes[1]);
                            content = string.Format("{0}:{1:D2}-{2}:{3:D2}", nextStart.Hour, nextStart.Minute, nextEnd.Hour, nextEnd.Minute);
                        }
                        isInTime = false;
                    }
                    else
                    {
                        // Being inside any window ends the search and wins over any label chosen
                        // earlier.
                        isInTime = true;
                        break;
                    }
                }
            }

            if (isInTime)
            {
                content = "Go";
            }
            return isInTime;
        }

        private void OnClickGo(GameObject target, PointerEventData eventData)
        {
            string param1 = null;

            //时间检查，当前时间是否可操作
            ConfigMissionLine line = ConfigManager.GetConfig<ConfigMission>().GetLine(m_missionData.m_iMissionId);
            if (line == null)
            {
                return;
            }

            string content = null;
            // The same window check as the button, run again at click time, so a stale enabled
            // button cannot open a panel outside the window.
            bool isInTime = TimeCheck(out content);

            if (isInTime == false)
            {
                return;
            }

            // Only the game_mode and finish_game conditions pass their first parameter on; other
            // conditions open the target with a null parameter.
            if (line.Cond == "game_mode")
            {
                param1 = line.Params[0];
            }else if (line.Cond == "finish_game")
            {
                param1 = line.Params[0];
            }

            // If the target panel cannot be opened, the battle panel is opened with the same
            // parameter.
            if (!UIManager.GotoPanel(m_strGoSystem, param1))
            {
                UIManager.GotoPanel("battle",param1);
            }
        }

        private void OnClickGainReward(GameObject target, PointerEventData eventData)
        {
            // The row asks for the claim directly; the list refresh follows from the reward reply.
            졶.PlayerMissionData.getMissionReward(m_missionData.m_iMissionId);
        }

        public void SetGoSystem(string strGoSystem)
        {
            m_strGoSystem = strGoSystem;
        }

        /// <summary>
        /// Slot 0 always shows the mission's activity points. Slots 1 and 2 show reward entries 0
        /// and 1; a slot is hidden when there is no entry, or when the item is CORPS type and the
        /// player is not in a corps.
        /// </summary>
        public void SetRewardItemList(ItemInfo[] list)
        {
            int j=0;
            for (int i = 0; i < m_reward_list.Length; i++)
            {
                if (i == 0)
                {
                    Text num = m_reward_list[i].transform.Find("num").GetComponent<Text>();
                    num.text = 졶.PlayerMissionData.singleton.GetMissionCfg(m_missionData.m_iMissionId).ActivityAdd.ToString();
                }
                else
                {
                    int index = i - 1;
                    ConfigItemLine line = index < list.Length ? ItemDataManager.GetItem(list[index].ID) : null;
                    //军团奖励（在需要显示时不显示）
                    if (line != null && (line.Type != EItemType.CORPS ||CorpsDataManager.IsJoinCorps()))
                    {
                        // Only a slot that is shown writes its config, so a hidden slot leaves its
                        // last value in m_itemCfgs.
                        if (index < 2) m_itemCfgs[index] = line;
                        j++;
                        m_reward_list[i].TrySetActive(true);
                        Image icon = m_reward_list[i].transform.Find("icon").GetComponent<Image>();
                        Text num = m_reward_list[i].transform.Find("num").GetComponent<Text>();

                        ExtendFuncHelper.SetSprite(icon,ResourceManager.LoadIcon(line.Icon), line.SubType);
                        icon.SetNativeSize();

                        if (line.ID == 5031)//金砖特殊处理
                        {
                            icon.transform.localScale = 0.6f*Vector3.one;
                        }
                        else if (icon.sprite!=null)
                        {
                            Rect rect = icon.sprite.rect;
                            if (rect.height > 33)
                            {
                                // Tall icons are scaled down to 33 units high, e.g. a 66-high
                                // sprite gets scale 0.5; shorter ones keep their current scale.
                                icon.transform.localScale = (33f / icon.sprite.rect.height) * Vector3.one;
                            }
                        }
                        num.text = list[index].cnt.ToString();
                    }
                    else
                    {
                        m_reward_list[i].TrySetActive(false);
                    }
                }
            }
        }

        public void ShowInList(Transform parent)
        {
            // Passing false keeps the row's local layout instead of its world position when it is
            // reparented.
            m_goMission.transform.SetParent(parent,false);
            m_goMission.TrySetActive(true);
        }
    }
}
