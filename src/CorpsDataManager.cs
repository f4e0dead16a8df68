/*
 * Keeps the client-side state of the player's corps in static fields: the corps record, member
 * lists in several views, join applications, logs, a paged directory of corps, corps-match
 * schedule and flags, and a daily guard time window. Private Toc_ methods take server payloads and
 * copy them into this state. When a payload is only one page, they send a tos_ request for the
 * next page until a count is reached. Member data goes into m_MemList4, is split by handle into
 * m_MemList2 and m_MemList3, then joined into m_MemList1 and sorted by SortFlag. After changes,
 * ShowPanelCorps or ToCorpsPanel chooses which panel to refresh or open, while polling and timers
 * drive the match popup and the published guard flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CorpsDataManager
{
	//common
	public static CorpsData m_corpsData = new CorpsData();
	/// <summary>
	/// Cache of the corps directory keyed by page number; each list response clears and refills its
	/// page's list, and the reload methods clear the whole cache before requesting page 1.
	/// </summary>
	public static Dictionary<int, List<BaseCorpsData>> m_dicCorps = new Dictionary<int, List<BaseCorpsData>>();
	/// <summary>
	/// Set by the first directory response; ShowPanelCorps does nothing until it is true.
	/// </summary>
	public static bool m_bGetCorpsList = false;
	/// <summary>
	/// Combined member view: m_MemList2 followed by m_MemList3, then reordered by SortMemberList;
	/// GetMemberInfoById, IsAcceptable and GetCorpsMember read it.
	/// </summary>
	static internal List<p_corps_member_toc> m_MemList1 = new List<p_corps_member_toc>();
	/// <summary>
	/// Members whose handle is non-zero, which GetCorpsMember reports as online.
	/// </summary>
	static internal List<p_corps_member_toc> m_MemList2 = new List<p_corps_member_toc>();
	/// <summary>
	/// Members whose handle is zero.
	/// </summary>
	static internal List<p_corps_member_toc> m_MemList3 = new List<p_corps_member_toc>();
	/// <summary>
	/// Members received for the corps, keyed by id; filled by UpdateMemberList and AddToMemberList,
	/// read by GetMemberById and SortMemberInfoList, and cleared only when full corps data arrives.
	/// </summary>
	static internal Dictionary<long, p_corps_member_toc> m_MemList4 = new Dictionary<long, p_corps_member_toc>();

	//member
	static List<Common.MemberInfo> m_memberList = new List<Common.MemberInfo>();

	//apply
	static internal List<p_corps_apply_toc> m_applyList = new List<p_corps_apply_toc>();

	//log
	static internal List<p_corps_log_toc> m_logList = new List<p_corps_log_toc>();

	public static int m_iCurCorpsPage = 1; // 当前军团列表页码
	public static int m_iCurCorpsListType = 1; //军团的请求列的类型
	/// <summary>
	/// Floored at 1 by the list handlers, even when the server reports zero pages.
	/// </summary>
	public static int m_iPageNum; // 军团列表总页数
	public static int NUM_OF_PAGE = 20;
	public static int CORPS_PLAYER_NUM = 20; // 一个军团人数
	/// <summary>
	/// Remaining number of corps still to collect across pages; Toc_corps_get_list subtracts each
	/// page's count while the corps-match panel is open and resets it to 0 when collection ends.
	/// </summary>
	public static int GetCorpsListNum = 0; //发送列表协议的请求数量
	
	//军团排序相关,一个全局排序
	public static CORPS_MEMBER_SORT_COLS SortFlag = CORPS_MEMBER_SORT_COLS.DEFAULT;

	//成员列表每次获取数量
	public static int memberPageSize = ConfigManager.GetConfig<ConfigMisc>().GetLine("corps_member_list_size").ValueInt;
	//申请列表每次获取时量
	public static int applyMemberPageSize = ConfigManager.GetConfig<ConfigMisc>().GetLine("corps_apply_list_size").ValueInt;


	//军团斗技赛 -----------------------------------------------------------------------
	//军团匹配时间
	public class TimeData
	{
		public DateTime startTime;
		public DateTime endTime;
	}
	//军团匹配时间列表
	public static TimeData[] corpsMatchTimeList;
	public static TimeData[] timelist;
	public static ConfigEventListLine corpsbossLine;
	//报名标识
	public static bool is_signed = false;
	public static long myid;
	public static long otherid;
	public static int m_matchWeek;
	/// <summary>
	/// Replaced by Toc_corpsmatch_match_info with an array sized to the received mode list, or set
	/// to null when no list arrives.
	/// </summary>
	public static int[] m_corpsrule = new int[8];
	public static corpsRoomData[] m_roomdata = new corpsRoomData[2];
	public static int corpsmatch_roomid = 0;
	public static p_corpsmatch_room[] match_list = null;
	public static p_corpsmatch_view[] match_result_16 = null;
	public static p_corpsmatch_resultteam[] result = null;
	public static int m_iMaxLegion = 1;
	public static int m_matchStage = -1;
	public static int m_corpsMatchScore = 0;
	public static int m_CorpsMatcheftTimes = 0;
	public static bool IsOpenByCorpsPanel = false;
	public static bool IsOpenByHallBattlePanel = false;
	public static List<BaseCorpsData> recommendList = new List<BaseCorpsData>();
	public static p_corpsmatch_member[] m_Top16NameList16 = null;

	/// <summary>
	/// Set once in checkTimeOversea; afterwards it stops that end-of-window check from running
	/// again.
	/// </summary>
	static bool MatchAlarm = false;
	static float lastRefreshTime;
	//军团签到时间
	static int lastSigninTime;

	/// <summary>
	/// -10000 is a sentinel meaning the value has not yet been read from PlayerPrefs.
	/// </summary>
	static int _tempTipsState_ = -10000;
	//军团匹配开启，提示查看
	private static int isInCorpsMatchTime
	{
		// The first read loads "corpsmatchTips" from PlayerPrefs, which gives 0 if the key was
		// never saved; later reads use the cached value.
		get
		{
			if (_tempTipsState_ == -10000)
			{
				_tempTipsState_ = PlayerPrefs.GetInt("corpsmatchTips");
			}
            return _tempTipsState_;
        }
		set
		{
			// Writes and saves PlayerPrefs only when the value changes, so repeated assignments of
			// the same value cost nothing.
			if (_tempTipsState_ != value)
			{
				_tempTipsState_ = value;
				PlayerPrefs.SetInt("corpsmatchTips", value);
                PlayerPrefs.Save();
                
			}
		}
	}
    //军团匹配是否显示提示
    static private bool showCorpsMatchTips = false;
    //查看下一个战斗
    static private bool hasTips = true;

    /// <summary>
    /// Seconds accumulated from Time.deltaTime; CalcCorpsMatchStart spends one unit per check, so
    /// checks happen about once per second when it is called every frame.
    /// </summary>
    static private float lastDisTipLoweTime = 0;

    //军团匹配开启
    public static void CalcCorpsMatchStart()
	{
		// First call only: shows the join popup if the event is running now, then clears hasTips
		// so later calls take the periodic path below.
		if (hasTips)
		{
			showCorpsMatchTips = ActivityFrameDataManager.isInEventTime(ActivityId.CORPS_MATCH_ID);
			
			//先提示是否参加！真实情况
			if (showCorpsMatchTips)
			{
				//弹窗提示
				if (UIManager.GetPanel<PanelTip>() == null || !UIManager.GetPanel<PanelTip>().IsOpenLogic())
				{
					string joinTip = "<color=#ffff00>Corps Match</color> is ongoing. Hurry up to fight for your corps. \n<color=#ffff00>Available from 19:00 to 21:00</color>";
					UIManager.ShowTipPanel(joinTip, OnBtnOpenCorpsMatch, null, true, true, "Join", "Cancel");
				}
			}
			hasTips = false;
			return;
		}
		
		// Example: at 60 fps each call adds about 0.017; after roughly 60 calls the total passes
		// 1, one check runs and 1 is subtracted, keeping the remainder for the next second.
		if(lastDisTipLoweTime > 1)
		{			
			lastDisTipLoweTime -= 1;
			
			// Rising edge: the event was off at the last check and is on now, so the bubble is
			// refreshed, a corps chat line is sent if the player is in a corps, and the join popup
			// appears unless a tip panel is already open.
			if(!showCorpsMatchTips)
			{
				//取一次真实数据
				showCorpsMatchTips = ActivityFrameDataManager.isInEventTime(ActivityId.CORPS_MATCH_ID);
				
				if(showCorpsMatchTips)
				{
					//主ui显示战斗气泡
					GameDispatcher.Dispatch("ui_bubble_change");
					//军团内聊提示
					if(CorpsDataManager.IsJoinCorps())
					{
						Client.Instance.CurChatManager.SendChat("Corps Match already started. Hurry up to fight for your corps. It is available from 19:00 to 21:00.", CHAT_CHANNEL.CC_CORPS);
					}
					//提示去报名
					if (UIManager.GetPanel<PanelTip>() == null || !UIManager.GetPanel<PanelTip>().IsOpenLogic())
					{
						string joinTip = "<color=#ffff00>Corps Match</color> is ongoing. Hurry up to fight for your corps. \n<color=#ffff00>Available from 19:00 to 21:00</color>";
						UIManager.ShowTipPanel(joinTip, OnOpenCorpsMatch, null, true, true, "Join", "Cancel");
					}
				}
			}
			else
			{
				// Falling edge: while the event was on, each check re-reads it and dispatches the
				// bubble change only once it reports off.
				showCorpsMatchTips = ActivityFrameDataManager.isInEventTime(ActivityId.CORPS_MATCH_ID);

				if (!showCorpsMatchTips)
				{
					//主ui不显示战斗气泡
					GameDispatcher.Dispatch("ui_bubble_change");
				}
			}
			
			
		}
		
		// Added after the check, so the value compared above only counts time from earlier calls.
		lastDisTipLoweTime += Time.deltaTime;
	}

	//提示框点击参加
	static void OnBtnOpenCorpsMatch()
	{
		// Corps members get a match-info request and the match panel; everyone else gets a fresh
		// directory request, whose response opens the corps list through ShowPanelCorps.
		if (IsJoinCorps())
		{
			Singleton<CorpsFBCtrl>.Instance.RequestCorpsMatchInfo();
			UIManager.ShowPanel<PanelCorpsMatch>(null, true);
			return;
		}
		ReLoadCorpsList();
	}

	/// <summary>
	/// Same behaviour as OnBtnOpenCorpsMatch; the popup raised on the rising edge uses this one.
	/// </summary>
	static void OnOpenCorpsMatch()
	{
		if (IsJoinCorps())
		{
			Singleton<CorpsFBCtrl>.Instance.RequestCorpsMatchInfo();
			UIManager.ShowPanel<PanelCorpsMatch>(null, true);
			return;
		}
		ReLoadCorpsList();
	}

    /// <summary>
    /// Reads up to two match windows from the event config's TimeLimit, written as start#end pairs
    /// separated by ';' with each time as an HHMM integer, and checks each window against the
    /// clock.
    /// </summary>
    public static void CalcCorpsMatchStartOversea()
    {
        //海外
        DateTime now = TimeUtil.GetNowTime();
        ConfigEventListLine corpsTime = ConfigManager.GetConfig<ConfigEventList>().GetLine(1112);
        string[] matchstarttime = corpsTime.TimeLimit.Split(';');
        int st0 = 0, end0 = 0, st1 = 0, end1 = 0;
        int lenth = 1;
        if (matchstarttime.Length >= 1)
        {
            // Example: a segment "1900#2100" gives st0 = 1900 and end0 = 2100; a segment without
            // '#' throws on index 1, and non-numeric text throws in int.Parse.
            st0 = int.Parse(matchstarttime[0].Split('#')[0]);
            end0 = int.Parse(matchstarttime[0].Split('#')[1]);
            lenth = 1;
        }
        if (matchstarttime.Length >= 2)
        {
            st1 = int.Parse(matchstarttime[1].Split('#')[0]);
            end1 = int.Parse(matchstarttime[1].Split('#')[1]);
            lenth = 2;
        }

        // 1900 / 100 = 19 hours and 1900 % 100 = 0 minutes, so the window starts at 19:00 today;
        // the second window's times stay at 00:00 but are only checked when lenth is 2.
        DateTime start0 = TimeUtil.GetTodayTime(st0 / 100, st0 % 100, 0);
        DateTime start1 = TimeUtil.GetTodayTime(st1 / 100, st1 % 100, 0);
        DateTime end_0 = TimeUtil.GetTodayTime(end0 / 100, end0 % 100, 0);
        DateTime end_1 = TimeUtil.GetTodayTime(end1 / 100, end1 % 100, 0);

        if (lenth >= 1)
        {
            checkTimeOversea(start0, end_0, 1);
        }
        if (lenth >= 2)
        {
            checkTimeOversea(start1, end_1, 2);
        }
    }

    /// <summary>
    /// Inside the window, isInCorpsMatchTime becomes 1 for players in a corps; for players without
    /// one it keeps its stored value. Outside the window it becomes 0. For the first window only,
    /// 50 minutes after its end, a signed-up player at stage 1 gets MatchAlarm set.
    /// </summary>
    public static void checkTimeOversea(DateTime start, DateTime end,  int index)
    {
        DateTime now = TimeUtil.GetNowTime();
        // Hour and minute are compared separately against the start. Example: start 19:00 and now
        // 19:45 give 19 >= 19 and 45 >= 0, and the end timestamp must still lie in the future.
        if (now.Hour >= start.Hour && now.Minute >= start.Minute
           && TimeUtil.GetTimeStamp(end) - TimeUtil.GetNowTimeStamp() > 0)
        {
            if (CorpsDataManager.IsJoinCorps())
            {
                isInCorpsMatchTime = 1;
            }
        }
        else
        {
            isInCorpsMatchTime = 0;
        }
        if ( index == 1 && now >= end.AddMinutes(50f) && !MatchAlarm)
        {
            if (Time.realtimeSinceStartup - lastRefreshTime >= 300)
            {
                lastRefreshTime = Time.realtimeSinceStartup;
            }
            if (is_signed && m_matchStage == 1)
                MatchAlarm = true;
        }
    }

    //军团军匹配的协议处理
    private static void Toc_corpsmatch_match_info(toc_corpsmatch_match_info data)
	{
        // A missing mode list sets the rules to null and keeps myid and otherid from the previous
        // message.
        if(data.mode == null)
        {
            m_corpsrule = null;
            return;
        }
		m_corpsrule = new int[data.mode.Length];
		for (int i = 0; i < data.mode.Length; i++)
		{
			m_corpsrule [i] = data.mode [i];
		}
        myid = data.my_id;
		otherid = data.other_id;
	}
	private static void Toc_corpsmatch_room(toc_corpsmatch_room data)
	{
		corpsmatch_roomid = data.id;
	}
	private static void Toc_corpsmatch_match_list(toc_corpsmatch_match_list data)
	{
		// Stores a new array holding the payload's elements, so later changes to the payload array
		// do not affect match_list.
		match_list = new p_corpsmatch_room[data.list.Length];
		for (int i = 0; i < data.list.Length; i++)
		{
			match_list[i]=data.list[i];
		}
	}
	//军团战斗结果
	private static void Toc_coprsmatch_last_record(toc_corpsmatch_last_record data)
	{
		match_result_16 = new p_corpsmatch_view[data.records.Length];
		for (int i = 0; i < data.records.Length; i++)
		{
			match_result_16[i] = data.records[i];
		}
	}
	private static void Toc_corpsmatch_result(toc_corpsmatch_result data)
	{
		result = new p_corpsmatch_resultteam[data.team.Length];
		for (int i = 0; i < data.team.Length; i++)
		{
			result[i] = data.team[i];
		}
	}

	#region 军团信息

	/// <summary>
	/// Full corps data rebuilds all state through UpdateMemberList, then refreshes the log panel if
	/// it is open.
	/// </summary>
	private static void Toc_corps_data(toc_corps_data proto)
	{
		UpdateMemberList(proto.data);
		if(UIManager.IsOpen<PanelCorpsLog>())
			UIManager.GetPanel<PanelCorpsLog>().UpdateView();
	}
	/// <summary>
	/// Continues the member paging started by UpdateMemberList. Each page is merged into
	/// m_MemList4, and paging stops once page * memberPageSize reaches count. Example: size 20 and
	/// count 45; page 2 covers 40, so page 3 is requested; page 3 covers 60, so the lists are
	/// sorted and shown.
	/// </summary>
	private static void Toc_corps_team_member_list(toc_corps_team_member_list data)
	{
		UpdateMemberList(data.list);
		if(data.page * memberPageSize >= data.count){
			SortMemberInfoList();
			ShowPanelCorps();
			return;
		}
		NetClient.Send(new tos_corps_team_member_list(){ corps_id = 0
				, page = data.page + 1 });
	}
	/// <summary>
	/// Same paging for applications, appending each page to m_applyList; the final count is
	/// published as "CorpsApply" only for leaders or vices, otherwise 0.
	/// </summary>
	private static void Toc_corps_team_apply_list(toc_corps_team_apply_list data)
	{
		m_applyList.AddRange(data.list);
		if(data.page * applyMemberPageSize >= data.count){
			PlayerSystemInteractive.UpdatePlayerData<int> ("CorpsApply", IsCorpsLeaderOrVice () ? m_applyList.Count : 0);
			return;
		}
		NetClient.Send(new tos_corps_team_apply_list(){ corps_id = 0
				, page = data.page + 1 });
	}

	//用id获取军团成员
	public static p_corps_member_toc GetMemberById(long id)
	{
		// Reads m_MemList4, which can still hold members that RemoveInMemberInfo dropped from the
		// list views.
		if (m_MemList4.ContainsKey(id))
		{
			return m_MemList4[id];
		}
		else
		{
			return null;
		}
	}
	

	//更新成员列表
	static void UpdateMemberList(p_corps_member_toc[] list)
	{
		// If an id appears again, the later entry replaces the earlier one, so the newest payload
		// wins.
		foreach(p_corps_member_toc member in list){
			if (!m_MemList4.ContainsKey(member.id))
			{
				m_MemList4.Add(member.id, member);
			}
			else
			{
				m_MemList4[member.id] = member;
			}
		}
	}

	//把成员信息分的在线与不在线进行排序
	static void SortMemberInfoList()
	{
		// Rebuilds lists 1 to 3 from m_MemList4: non-zero handles go to m_MemList2 and zero
		// handles to m_MemList3, then both are joined into m_MemList1 and sorted.
		m_MemList1.Clear();
		m_MemList2.Clear();
		m_MemList3.Clear();
		List<p_corps_member_toc> tempList;
		foreach (p_corps_member_toc memsinfo in m_MemList4.Values)
		{
			tempList = null;
			p_corps_member_toc tmpinfo = memsinfo;

			if (tmpinfo.handle != 0)
			{
				tempList = m_MemList2;
			}
			else
			{
				tempList = m_MemList3;
			}

			if (!m_MemList4.ContainsKey(tmpinfo.id))
			{
				m_MemList4.Add(tmpinfo.id, tmpinfo);
			}
			tempList.Add(tmpinfo);
		}
		// Joining puts non-zero handles first, but SortMemberList then reorders the whole list by
		// SortFlag.
		m_MemList1.AddRange(m_MemList2);
		m_MemList1.AddRange(m_MemList3);
		SortMemberList();
	}

	//更新整个军团数据：基本信息、成员、申请、日志
	internal static void UpdateMemberList(p_corps_data_toc data)
	{
		// Kept so ShowPanelCorps can tell whether the corps changed, for example from 0 to a new
		// id after joining.
		long oldCorpsId = m_corpsData.corps_id;
		Toc_corps_data_only(data);

		m_MemList1.Clear();
		m_MemList2.Clear();
		m_MemList3.Clear();
		// All four member views are emptied so members of a previous corps cannot remain.
		m_MemList4.Clear();
		UpdateMemberList(data.member_list);
		// The payload carries only the first page. If it holds fewer than total_member_count, page
		// 2 is requested and Toc_corps_team_member_list keeps paging, so m_MemList1 stays empty
		// until the last page arrives.
		if (m_MemList4.Count == data.total_member_count)
		{
			SortMemberInfoList();
		}
		else
		{
			NetClient.Send(new tos_corps_team_member_list(){ corps_id = 0, page = 2 });
		}

		m_applyList.Clear();
		m_applyList.AddRange(data.apply_list);
		// Same first-page rule for applications; the count is published only when everything
		// arrived in this payload.
		if (m_applyList.Count == data.total_apply_count)
		{
			PlayerSystemInteractive.UpdatePlayerData<int>("CorpsApply", IsCorpsLeaderOrVice() ? m_applyList.Count : 0);
		}
		else
		{
			NetClient.Send(new tos_corps_team_apply_list(){ corps_id = 0, page = 2 });
		}

		m_logList.Clear();
		m_logList.AddRange(data.log_list);

		if (UIManager.IsOpen<PanelPersonRoom>())
		{
			UIManager.GetPanel<PanelPersonRoom>().UpdateList();
		}
		// changeCorps is true only when the corps id differs from the one held before this update.
		ShowPanelCorps(oldCorpsId != m_corpsData.corps_id);
	}
	#endregion



	#region 军团协议处理
	//排序列表
	public static void SortMemberList()
	{

	    // List.Sort is not stable, so members with equal keys may change places between sorts.
	    switch (SortFlag)
	    {
	        //按默认规则排序
	        case CORPS_MEMBER_SORT_COLS.DEFAULT:
	            m_MemList1.Sort((a, b) =>
	            {
	                // Online state comes first: b.handle - a.handle is scaled by 100, and
	                // member_type breaks ties with the lower type first. Example: a has handle 0
	                // and b has handle 1, which gives 100 plus the type difference; the result is
	                // positive, so b comes first while types differ by less than 100.
	                return (b.handle - a.handle) * 100 + (a.member_type - b.member_type);
	            });
	            break;
	        //等级排序
	        case CORPS_MEMBER_SORT_COLS.LVL_DESC:
	            m_MemList1.Sort((a, b) =>
	            {
	                return b.level - a.level;
	            });
	            break;
	        case CORPS_MEMBER_SORT_COLS.LVL_ASC:
	            m_MemList1.Sort((a, b) =>
	            {
	                return a.level - b.level;
	            });
	            break;

	            //周战功排序
	        case CORPS_MEMBER_SORT_COLS.WEEK_FIGHTING_DESC:
	            m_MemList1.Sort((a, b) =>
	            {
	                return b.week_fighting - a.week_fighting;
	            });
	            break;
	        case CORPS_MEMBER_SORT_COLS.WEEK_FIGHTING_ASC:
	            m_MemList1.Sort((a, b) =>
	            {
	                return a.week_fighting - b.week_fighting;
	            });
	            break;

	            //战力排序
	        case CORPS_MEMBER_SORT_COLS.FIGHTING_DESC:
	            m_MemList1.Sort((a, b) =>
	            {
	                return b.fighting - a.fighting;
	            });
	            break;

	        case CORPS_MEMBER_SORT_COLS.FIGHTING_ASC:
	            m_MemList1.Sort((a, b) =>
	            {
	                return a.fighting - b.fighting;
	            });
	            break;

	            //在线排序
	        case CORPS_MEMBER_SORT_COLS.ONLINE_DESC:
	            m_MemList1.Sort((a, b) =>
	            {
	                // Larger logout_time first.
	                return b.logout_time - a.logout_time;
	            });
	            break;
	        case CORPS_MEMBER_SORT_COLS.ONLINE_ASC:
	            m_MemList1.Sort((a, b) =>
	            {
	                return a.logout_time - b.logout_time;
	            });
	            break;
	            //成员类型排序
	        case CORPS_MEMBER_SORT_COLS.MEMBERTYPE_DESC:
	            m_MemList1.Sort((a, b) =>
	            {
	                return b.member_type - a.member_type;
	            });
	            break;
	        case CORPS_MEMBER_SORT_COLS.MEMBERTYPE_ASC:
	            m_MemList1.Sort((a, b) =>
	            {
	                return a.member_type - b.member_type;
	            });
	            break;
	        case CORPS_MEMBER_SORT_COLS.HONOR_DESC:
	            m_MemList1.Sort((a, b) =>
	            {
	                return b.honor - a.honor;
	            });
	            break;
	        case CORPS_MEMBER_SORT_COLS.HONOR_ASC:
	            m_MemList1.Sort((a, b) =>
	            {
	                return a.honor - b.honor;
	            });
	            break;
	        // Any flag not listed above falls back to the default order.
	        default: // DEFAULT
	            m_MemList1.Sort((a, b) =>
	            {
	                return (b.handle - a.handle) * 100 + (a.member_type - b.member_type);
	            });
	            break;
	    }
	}
	//退出军团/被踢出军团/军团被解散/结束赛季后被踢出
	public static void OnLeaveCorps()
	{
		// Resets the corps record, the list views, applications and logs; m_MemList4 keeps its
		// entries until the next full corps data clears it. Both published corps flags are then
		// turned off.
		m_corpsData = new CorpsData();
		m_MemList2.Clear ();
		m_MemList3.Clear ();
		m_MemList1.Clear ();
		
		m_applyList.Clear ();
		m_logList.Clear ();
		ShowPanelCorps();
		PlayerSystemInteractive.UpdatePlayerData<bool>("CorpsTaskReward", false);
		PlayerSystemInteractive.UpdatePlayerData<bool>("CorpsGuardRunning", false);
	}
	//军团筹备列表
	private static void Toc_corps_get_prepare_list(toc_corps_get_prepare_list proto)
	{
		// Pages are floored at 1. The cached list for the page is reused and cleared rather than
		// replaced, so anything holding that list sees the new content.
		m_iPageNum = Mathf.Max(proto.pages, 1);
		m_iCurCorpsPage = proto.page;
		
		m_bGetCorpsList = true;
		
		List<BaseCorpsData> lt = null;
		if (m_dicCorps.ContainsKey (m_iCurCorpsPage)) {
			lt = m_dicCorps [m_iCurCorpsPage];
		} else {
			lt = new List<BaseCorpsData>();
			m_dicCorps [m_iCurCorpsPage] = lt;
		}
		
		lt.Clear();
		for(int i=0; i<proto.list.Length; i++)
		{
			BaseCorpsData tmpBase = new BaseCorpsData();
			
			
			// m_iQueue is the overall position: the page's start index plus the index within the
			// page.
			tmpBase.m_iQueue = proto.start + i;
			tmpBase.corps_id = proto.list[i].corps_id;
			tmpBase.corps_name = proto.list[i].corps_name;
			tmpBase.leader_id = proto.list[i].leader_id;
			tmpBase.leader_name = proto.list[i].leader_name;
			tmpBase.member_cnt = proto.list[i].member_cnt;
			tmpBase.fighting = proto.list[i].fighting;
			tmpBase.member_max = proto.list[i].max_member;
			tmpBase.enter_level = proto.list[i].enter_level;
			tmpBase.logo_color = proto.list[i].logo_color;
			tmpBase.logo_icon = proto.list[i].logo_icon;
			tmpBase.logo_pannel = proto.list[i].logo_pannel;
			tmpBase.level = proto.list[i].level;
			tmpBase.score = proto.list[i].score;
			tmpBase.rank = proto.list[i].rank;
			// Marks entries from the preparation list; Toc_corps_get_list leaves this field at its
			// default.
			tmpBase.perpare = true;

			lt.Add(tmpBase);
		}
		ShowPanelCorps();
	}
	//军团列表
	private static void Toc_corps_get_list(toc_corps_get_list proto)
	{
		// 军团搜索返回军团列表为空处理
		if (!string.IsNullOrEmpty(PanelCorps.search_key) && proto.list.Length <= 0)
		{
			// An empty search result clears the key, shows a tip and returns before the cache or
			// page counters change.
			PanelCorps.search_key = null;
			UIManager.ShowTipPanel("Can't find the Corps' information");
			return;
		}
		m_iPageNum = Mathf.Max(proto.pages, 1);
		m_iCurCorpsPage = proto.page;
		
		m_bGetCorpsList = true;
		
		List<BaseCorpsData> lt = null;
		if (m_dicCorps.ContainsKey (m_iCurCorpsPage)) {
			lt = m_dicCorps [m_iCurCorpsPage];
		} else {
			lt = new List<BaseCorpsData>();
			m_dicCorps [m_iCurCorpsPage] = lt;
		}
		
		lt.Clear();
		for(int i=0; i<proto.list.Length; i++)
		{
			BaseCorpsData tmpBase = new BaseCorpsData();
			
			
			tmpBase.m_iQueue = proto.start + i;
			tmpBase.corps_id = proto.list[i].corps_id;
			tmpBase.corps_name = proto.list[i].corps_name;
			tmpBase.leader_id = proto.list[i].leader_id;
			tmpBase.leader_name = proto.list[i].leader_name;
			tmpBase.member_cnt = proto.list[i].member_cnt;
			tmpBase.fighting = proto.list[i].fighting;
			tmpBase.member_max = proto.list[i].max_member;
			tmpBase.enter_level = proto.list[i].enter_level;
			tmpBase.logo_color = proto.list[i].logo_color;
			tmpBase.logo_icon = proto.list[i].logo_icon;
			tmpBase.logo_pannel = proto.list[i].logo_pannel;
			tmpBase.level = proto.list[i].level;
			tmpBase.score = proto.list[i].score;
			tmpBase.rank = proto.list[i].rank;
			lt.Add(tmpBase);
		}

		//所有页数据返回后显示
		if (proto.list.Length >= GetCorpsListNum || proto.page >= proto.pages) {
			ShowPanelCorps();
			GetCorpsListNum = 0; //当所有数据返回完成之后才重置
		} else {
			//军团匹配界面打开时继续请求下一页
			if(UIManager.IsOpen<PanelCorpsMatch>())
			{
				// Subtracts lt.Count, the number of entries just stored for this page.
				GetCorpsListNum -= lt.Count;
				NetClient.Send(new tos_corps_get_list(){ page = m_iCurCorpsPage+1, type = m_iCurCorpsListType });
			}else{
				GetCorpsListNum = 0;
			}
		}
	}
	//军团数据信息
	static void Toc_corps_data_only(p_corps_data_toc proto)
	{
		// Copies fields into the existing m_corpsData rather than replacing it; legion_id is
		// always reset to 0 here.
		m_corpsData.corps_id = proto.corps_id;
		m_corpsData.legion_id = 0;
		m_corpsData.create_time = proto.create_time;
		m_corpsData.creator_id = proto.creator_id;
		m_corpsData.creator_name = proto.creator_name;
		m_corpsData.fighting = proto.fighting;
		m_corpsData.leader_id = proto.leader_id;
		m_corpsData.leader_name = proto.leader_name;
		m_corpsData.logo_color = proto.logo_color;
		m_corpsData.logo_icon = proto.logo_icon;
		m_corpsData.logo_pannel = proto.logo_pannel;
		m_corpsData.max_member = proto.max_member;
		m_corpsData.name = proto.name;
		m_corpsData.notice = proto.notice;
		m_corpsData.level = proto.level;
		m_corpsData.tribute = proto.tribute;
		m_corpsData.enter_level = proto.enter_level;
		m_corpsData.score = proto.score;
		m_corpsData.rank = proto.rank;
		m_corpsData.is_preparing =  proto.is_preparing;
        // The guard window is recomputed for today on every corps data update.
        UpdateGuardData();

		//不在 PanelPersonRoom 时刷新军团副本并请求捐赠信息
		if (!UIManager.IsOpen<PanelPersonRoom>())
		{
			// This block is skipped while PanelPersonRoom is open; the corps instance info is
			// refreshed only when corps_id is positive, but donation info is requested even with
			// corps_id 0.
			if(m_corpsData.corps_id > 0){
				Singleton<CorpsFBCtrl>.Instance.RefreshCorpsFBInfo();
			}

			NetClient.Send(new tos_corps_donate_info());
		}
		initTime();

	}   

    /// <summary>
    /// type 1 gives the seconds until the guard window starts, and any other value the seconds
    /// until it ends, clamped at 0.
    /// </summary>
    public static int GedtGuardCD(int type = 0)
    {
        if (type == 1)
        {
            return Mathf.Max(beginTime - TimeUtil.GetNowTimeStamp(), 0);
        }
        else
        {
            return Mathf.Max(endTime - TimeUtil.GetNowTimeStamp(), 0);
        }
    }

    /// <summary>
    /// Returns 1 before the window, 2 from begin through end inclusive, and 3 after it on the same
    /// day as end. Example: window 20:00 to 20:30; at 20:45 the status is 3, and at 09:00 the next
    /// day it is 1 again because the day no longer matches.
    /// </summary>
    public static int GetGuardStatus()
    {
        int status = 1;
        int time = TimeUtil.GetNowTimeStamp();
        if (time < beginTime)
        {
            status = 1;
        }
        else if (time <= endTime)
        {
            status = 2;
        }
        else
        {
            status = 3;
            //checkEndDay
            DateTime t = TimeUtil.GetTime(time);
            if (t.Day != TimeUtil.GetTime(endTime).Day)
            {
                status = 1;
            }
        }

        return status;
    }

    static int beginTime;
    static int endTime;

    //农场守护数据时间
    public static void UpdateGuardData(int timestamp = 0)
    {
        // "open_instance_time" is expected as "H:M;duration" with the duration in seconds.
        // Example: "20:00;1800" gives begin = that day's midnight stamp + 72000 and end = begin +
        // 1800.
        string[] beginDayTime = ConfigManager.GetConfig<ConfigMisc>().GetLine("open_instance_time").ValueStr.Split(';');

        // A positive timestamp selects that day; otherwise today is used.
        var time = (timestamp > 0) ? TimeUtil.GetTime(timestamp) : TimeUtil.GetNowTime();
        string[] timearr = beginDayTime[0].Split(':');
        var hour = System.Convert.ToInt32(timearr[0]);
        var minute = System.Convert.ToInt32(timearr[1]);

        //每天时间
        beginTime = TimeUtil.GetTimeStamp(time.Date) + hour * 3600 + minute * 60;
        endTime = beginTime + int.Parse(beginDayTime[1]);
        CheckGuardStatus();
    }

    public static void initTime()
    {
    }

    /// <summary>
    /// Takes begin and end stamps directly instead of from the config, then reschedules the check.
    /// </summary>
    public static void UpdateGuardData2(int start, int end)
    {
        beginTime = start;
        endTime = end;
        CheckGuardStatus();
    }

    //农场检查机甲
    static void CheckGuardStatus()
    {
        // Removes any pending callback first, so repeated calls keep at most one scheduled check.
        TimerManager.RemoveTimeOut(CheckGuardStatus);
        int status = GetGuardStatus();
        bool run = PlayerSystemInteractive.GetPlayerBool("CorpsGuardRunning");

        // Outside the window, or when not in a corps, the running flag is cleared and no timer is
        // set; checking resumes only on the next UpdateGuardData or UpdateGuardData2.
        if (status == 0 || status == 3 || !IsJoinCorps())
        {
            if (run)
            {
                PlayerSystemInteractive.UpdatePlayerData<bool>("CorpsGuardRunning", false);
            }
            return;
        }

        // Wakes up at 15, 5 and 1 minute before the start, then one second after it. Example: 1000
        // s left waits 100; at 900 it waits 600; at 300 it waits 240; at 60 it waits 61, when
        // status becomes 2.
        if (status == 1)
        {
            int cd = GedtGuardCD(1);
            if (cd > 900)
            {
                cd -= 900;
            }
            else if (cd > 300)
            {
                cd -= 300;
            }
            else if (cd > 60)
            {
                cd -= 60;
            }
            else
            {
                cd += 1;
            }
            TimerManager.SetTimeOut(cd, CheckGuardStatus, false);
        }
        else if (status == 2)
        {
            // Rechecks half a second after the end, when the status turns 3 and the flag is
            // cleared.
            TimerManager.SetTimeOut(GedtGuardCD(0) + 0.5f, CheckGuardStatus);
            if (!run)
                PlayerSystemInteractive.UpdatePlayerData<bool>("CorpsGuardRunning", true);
        }
    }

	//用于记录军团成员menu的数据
	public static List<Common.MemberInfo> GetCorpsMember(){
	    // The same list instance is cleared and refilled on each call, so a list returned earlier
	    // also changes.
	    m_memberList.Clear();
		for(int i =0; i < m_MemList1.Count; i++){
			Common.MemberInfo tmpmem = new Common.MemberInfo();
			tmpmem.m_strName = m_MemList1[i].name;
			tmpmem.m_iPlayerId = m_MemList1[i].id;
			// Sex and friend are fixed values; only name, id, level, icon and online state come
			// from the member.
			tmpmem.m_iSex = 0;
			tmpmem.m_iLevel = m_MemList1[i].level;
			tmpmem.m_iHead =  m_MemList1[i].icon;
			tmpmem.m_isFriend = false;
			tmpmem.m_bOnline = m_MemList1[i].handle != 0;
			m_memberList.Add(tmpmem);
		}
		return m_memberList;
	}

	public static int GetApplyNum(){
		return m_applyList.Count;
	}

	/// <summary>
	/// False when the record is missing; otherwise compares leader_id with the local uid.
	/// </summary>
	public static bool IsLeader(){
		if (m_corpsData == null)
		{
			return false;
		}
		return m_corpsData.leader_id == Singleton<UserManager>.Instance.uid;
	}

//军团战力
    public static int GetFightting()
    {
        if (m_corpsData == null)
        {
            return 0;
        }
  	   return m_corpsData.fighting;
	}
	//军团捐赠
	private static void Toc_corps_donate_info(toc_corps_donate_info proto){
		m_corpsData.donate_coin = proto.donated_coin;
		m_corpsData.donate_diamond = proto.donated_diamond;
		m_corpsData.next_diamond_id = proto.next_diamond_id;
	}

	//创建军团
	private static void Toc_corps_create_corps(toc_corps_create_corps proto){
		// corps_id 0 in the reply means creation failed.
		if(proto.data.corps_id == 0){
			UIManager.ShowTipPanel ("Failed to create your Corps!");
		}else{
			// The corps panel opens here only for a corps that is not preparing; UpdateMemberList
			// then fills the data and lets ShowPanelCorps pick the panel, and the directory is
			// reloaded.
			if (!proto.data.is_preparing && !UIManager.IsOpen<PanelCorps>()) {
				UIManager.ShowPanel<PanelCorps> (null, true);
			}

			UIManager.ShowTipPanel("Your Corps is successfully created!");
			UpdateMemberList (proto.data);
			ReLoadCorpsList ();

		}
	}
	
	//搜索
	internal static p_corps_apply_toc FindInApply (long id)
	{
		for (int i = 0; i < m_applyList.Count; i++) {
			if (m_applyList[i].id == id) {
				return m_applyList [i];
			}
		}
		return null;
	}

	internal static void AddToApply (p_corps_apply_toc info)
	{
		// Duplicate ids are ignored, so each application is listed once.
		p_corps_apply_toc apply = FindInApply (info.id);
		if (apply != null) {
			return;
		}
		m_applyList.Add (info);
	}

	public static void RemoveInApply (long id)
	{
		// Removes only the first entry with the id.
		for (int i = 0; i < m_applyList.Count; i++) {
			if (m_applyList [i].id == id) {
				m_applyList.RemoveAt (i);
				break;
			}		
		}
	}

	//军团成员信息的处理
	private static void Toc_corps_notify_members(toc_corps_notify_members proto)
		{
			for (int i = 0; i < proto.list.Length; i++) {
				toc_corps_notify_members.notify_member info = proto.list [i];

				// A login, logout or update for an id missing from m_MemList1 returns from the
				// whole handler, skipping later entries and the panel refresh.
				if (info.type == "login") {
					p_corps_member_toc mem = GetMemberInfoById (info.member.id);
					if (mem == null) {
						return;
					}

					// Handle 1 moves the member from the zero-handle list to m_MemList2; the
					// logout branch passes 0 and moves it back; see MoveMemberInfo.
					MoveMemberInfo (info.member.id, 1, info.member.logout_time);
				} else if (info.type == "logout") {
					p_corps_member_toc mem = GetMemberInfoById (info.member.id);
					if (mem == null) {
						return;
					}
					MoveMemberInfo (info.member.id, 0, info.member.logout_time);
				} else if (info.type == "add") {
					AddToMemberList (info.member);
				} else if (info.type == "del") {
					RemoveInMemberInfo (info.member.id);
				} else if (info.type == "change_type") {
					// A role change puts the payload's member object in place of the old one in
					// the list views.
					ChangeMemberInfo (info.member);
				} else if (info.type == "update") {
					p_corps_member_toc mem = GetMemberInfoById (info.member.id);
					if (mem == null) {
						return;
					}
					// Edits the existing object in place; the list is not re-sorted.
					mem.level = info.member.level;
					mem.fighting = info.member.fighting;
					mem.qualifying_win = info.member.qualifying_win;
				}
			}
			ToCorpsPanel ();
		}

	//军团设施类的
	private static void Toc_corps_notify_infos (toc_corps_notify_infos proto)
	{
		for (int i = 0; i < proto.list.Length; i++) {
			toc_corps_notify_infos.notify_info info = proto.list [i];
			if (info.key == "fighting") {
				m_corpsData.fighting = info.int_val;
			} else if (info.key == "notice") {
				m_corpsData.notice = info.str_val;
			} else if (info.key == "logo_pannel") {
				m_corpsData.logo_pannel = info.int_val;
			} else if (info.key == "logo_icon") {
				m_corpsData.logo_icon = info.int_val;
			} else if (info.key == "level") {
				m_corpsData.level = info.int_val;
			} else if (info.key == "tribute") {
				m_corpsData.tribute = info.int_val;
			} else if (info.key == "max_member") {
				m_corpsData.max_member = info.int_val;
			} else if (info.key == "enter_level") {
				m_corpsData.enter_level = info.int_val;
			} else if (info.key == "is_preparing") {
				// int_val 1 clears is_preparing and any other value sets it; for example, 0 gives
				// true.
				m_corpsData.is_preparing = (info.int_val == 1 ? false : true);
			}
		}
		ToCorpsPanel ();
	}
	//军团申请处理
	private static void Toc_corps_notify_apply (toc_corps_notify_apply proto)
	{
		// Types other than "add" and "del" only republish the count and refresh the panel.
		if (proto.type == "add") {
			//添加
			AddToApply (proto.apply);
		} else if (proto.type == "del") {
			//删除
			RemoveInApply (proto.apply.id);
		}

		//军团管理申请列表
		PlayerSystemInteractive.UpdatePlayerData<int> ("CorpsApply", IsCorpsLeaderOrVice () ? m_applyList.Count : 0);

		//刷新界面
		ToCorpsPanel ();
	}
	//军团更新操作
	private static void Toc_corps_notify_logs (toc_corps_notify_logs proto)
	{
		// Logs are replaced as a whole, not appended.
		m_logList.Clear ();
		m_logList.AddRange (proto.list);
		ToCorpsPanel ();
	}
	

	//军团信息发送的操作类型
	private static void Toc_corps_message (toc_corps_message proto)
	{
		// Join requests show no message here.
		if (proto.type == "apply_enter") {
            return;
		}else if (proto.type == "agree_apply") {
			p_corps_apply_toc apply = FindInApply(proto.pid);
			if(apply == null)
				return;
            // During battle, tips about other players are suppressed; tips about the local player
            // still show.
            if(UIManager.IsBattle() && proto.pid != Singleton<UserManager>.Instance.uid)
            {
                return;
            }
            FloatTipManager.Instance().ShowTip(string.Format("{0} was approved to join the Corps.", apply.name), Vector4.zero, Vector2.zero, 3, 1f);
        } else if (proto.type == "refuse_apply") {
			p_corps_apply_toc apply = FindInApply(proto.pid);
			if(apply == null)
				return;
            if (UIManager.IsBattle() && proto.pid != Singleton<UserManager>.Instance.uid)
            {
                return;
            }
            FloatTipManager.Instance().ShowTip(string.Format("{0} was rejected to join the Corps.", apply.name), Vector4.zero, Vector2.zero, 3, 1f);
        } else if (proto.type == "quit") {
			//有可能是自己退出
			if (proto.pid == Singleton<UserManager> .Instance.uid) {
				OnLeaveCorps ();
			} else {
				//有可能是其他军团成员
				p_corps_member_toc mem = GetMemberInfoById(proto.pid);
				if(mem == null)
					return;
                if (UIManager.IsBattle() && proto.pid != Singleton<UserManager>.Instance.uid)
                {
                    return;
                }
                FloatTipManager.Instance().ShowTip(string.Format ("{0} left the Corps.", mem.name), Vector4.zero, Vector2.zero, 3, 1f);
			}
		} else if (proto.type == "dismiss") {
			//被解散
			OnLeaveCorps ();
			//刷新军团列表
			ReLoadCorpsList ();
		} else if (proto.type == "kick") {
			if (proto.pid == Singleton<UserManager> .Instance.uid) {
				//自己被踢出
                FloatTipManager.Instance().ShowTip("The Corps Leader kicked you out of the Corps.", Vector4.zero, Vector2.zero, 3, 1f);
                OnLeaveCorps ();
			} else {
                p_corps_member_toc mem = GetMemberInfoById(proto.pid);
				if(mem == null)
					return;
                if (UIManager.IsBattle() && proto.pid != Singleton<UserManager>.Instance.uid)
                {
                    return;
                }
                FloatTipManager.Instance().ShowTip(string.Format ("The Corps Leader kicked {0} out of the Corps.", mem.name), Vector4.zero, Vector2.zero, 3, 1f);

			}
		} else if (proto.type == "change_member_type") {
			//成员职位的改变
			p_corps_member_toc mem = GetMemberInfoById (proto.pid);
			if (mem == null) {
				return;
			}
            if (UIManager.IsBattle() && proto.pid != Singleton<UserManager>.Instance.uid)
            {
                return;
            }
            // member_type is used 1-based to index m_strPosition, and proto.msg supplies the new
            // position text. The old position comes from the stored member, which keeps its
            // previous type unless a change_type notification arrived first.
            FloatTipManager.Instance().ShowTip(string.Format ("{0}'s position is changed from {1} to {2}"
				, mem.name, PanelCorps.m_strPosition[mem.member_type-1], proto.msg), Vector4.zero, Vector2.zero, 3, 1f);

		} else if (proto.type == "set_leader") {
			//设置成领袖
			p_corps_member_toc mem = GetMemberInfoById (proto.pid);
			if (mem == null) {
				return;
			}
            if (UIManager.IsBattle() && proto.pid != Singleton<UserManager>.Instance.uid)
            {
                return;
            }
            // Only the leader id and name change locally; members' member_type values are left to
            // other notifications.
            m_corpsData.leader_id = mem.id;
			m_corpsData.leader_name = mem.name;
			FloatTipManager.Instance().ShowTip(string.Format ("{0} has became the new Corps Leader", mem.name), Vector4.zero, Vector2.zero, 3, 1f);
		} else if (proto.type == "update_notice") {
            if (UIManager.IsBattle() && proto.pid != Singleton<UserManager>.Instance.uid)
            {
                return;
            }
            FloatTipManager.Instance().ShowTip("Corps Leader just modified the announcement!", Vector4.zero, Vector2.zero, 3, 1f);
		}
	}
	#endregion

	public static bool IsJoinCorps(){
		// corps_id 0 means the player is not in a corps.
		if (m_corpsData == null || m_corpsData.corps_id == 0)
		{
			return false;
		}
		return true;
	}

	public static string GetCorpsName(){
		if (m_corpsData == null || m_corpsData.corps_id == 0)
		{
			return "";
		}
		return m_corpsData.name;
	}

	//show主页面
	public static void ShowPanelCorps(bool changeCorps = false)
	{
		//如果军团信息有，且列表已经初始化
		if (m_corpsData != null && m_bGetCorpsList) {
			//未加入军团或搜索状态下显示军团列表
			if (!IsJoinCorps () || !string.IsNullOrEmpty(PanelCorps.search_key)) {
				// When not in a corps, or when a search key is set, only the directory panel is
				// shown or refreshed.
				if (UIManager.IsOpen<PanelCorpsList> ()) {
					UIManager.GetPanel<PanelCorpsList> ().UpdateView ();			
				} else {
					UIManager.ShowPanel<PanelCorpsList> (null,true);
				}
				return;
			} else if (UIManager.IsOpen<PanelCorps> ()) {
				UIManager.GetPanel<PanelCorps> ().UpdateView ();
			} else if (UIManager.IsOpen<PanelCorpsList> ()) {
				// changeCorps, set when the corps id changed, moves from the directory to the new
				// corps's panel.
				if (changeCorps) {
					if (m_corpsData.is_preparing) {
						UIManager.ShowPanel<PanelCorpsPerpare> (null,true);
					} else {
						UIManager.ShowPanel<PanelCorps> (null,true);
					}
				} else {
					UIManager.GetPanel<PanelCorpsList> ().UpdateView ();
				}
			} else if (UIManager.IsOpen<PanelCorpsPerpare> ()) {
				if (m_corpsData.is_preparing) {
					UIManager.GetPanel<PanelCorpsPerpare> ().UpdateView ();
				} else {
					UIManager.ShowPanel<PanelCorps>(null,true);
				}
			} else if (UIManager.IsOpen<PanelCorpsMatch> ()) {
				UIManager.GetPanel<PanelCorpsMatch>().UpdateList();
            }
            else
            {
                //大厅状态
                if (m_corpsData.is_preparing)
                {
                    UIManager.ShowPanel<PanelCorpsPerpare>(null, true);
                }
                else
                {
                    UIManager.ShowPanel<PanelCorps>(null, true);
                }
            }
		}
	}
	//刷新主页
	static void ToCorpsPanel(){
		// Unlike ShowPanelCorps, this only refreshes the first open panel. The one exception is an
		// open preparation panel, which is swapped for the corps panel once preparation has ended.
		if(UIManager.IsOpen<PanelCorps>()){
			UIManager.GetPanel<PanelCorps> ().UpdateView ();
		}else if(UIManager.IsOpen<PanelCorpsList>()){
			UIManager.GetPanel<PanelCorpsList> ().UpdateView ();
		}else if(UIManager.IsOpen<PanelCorpsManage>()){
			UIManager.GetPanel<PanelCorpsManage> ().OnShow ();
		}else if(UIManager.IsOpen<PanelCorpsPerpare>()){
			if (m_corpsData.is_preparing) {
				UIManager.GetPanel<PanelCorpsPerpare> ().UpdateView ();			
			} else {

				UIManager.ShowPanel<PanelCorps>(null, true);
			}
		}else if(UIManager.IsOpen<PanelPersonRoom>()){
			UIManager.GetPanel<PanelPersonRoom> ().OnShow ();
		}
	}
    //重新载入军团数据
    public static void ReLoadCorpsList()
    {
        // Cached pages are dropped, so the page 1 response starts a fresh cache.
        m_dicCorps.Clear();
        NetClient.Send(new tos_corps_get_list() { page = 1, type = m_iCurCorpsListType });
    }
    //重新载入军团数据
    public static void ReLoadCorpsPrepareList()
    {
        m_dicCorps.Clear();
        NetClient.Send(new tos_corps_get_prepare_list() { page = 1 });
    }
    
	//是否是领袖或副领袖
	internal static bool IsCorpsLeaderOrVice(){
		// Depends on the player's own entry in m_MemList1, so it returns false while members are
		// still paging in; it passes when member_type is below TYPE_MEMBER.
		p_corps_member_toc p = GetMyInfo ();	
		return p != null && p.member_type < (int)CORPS_MEMBER_TYPE.TYPE_MEMBER;
	}
	//获得自己的基本信息
	internal static p_corps_member_toc GetMyInfo(){
		return GetMemberInfoById (Singleton<UserManager>.Instance.uid);
	}
	//根据玩家id获得军团成员
	internal static p_corps_member_toc GetMemberInfoById(long id){
		for (int i = 0; i < m_MemList1.Count; i++) {
			if(m_MemList1[i].id == id){
				return m_MemList1[i];
			}
		}
		return null;
	}
	//删除军团的消息
	internal static void RemoveInMemberInfo(long id){
		// Removes the first match from each of the three list views; m_MemList4 keeps the entry.
		List<p_corps_member_toc>[] arrLists = new List<p_corps_member_toc>[]{ m_MemList3, m_MemList2, m_MemList1 };
		for (int i = 0; i < arrLists.Length; i++) {
			List<p_corps_member_toc> lt = arrLists [i];
			for (int j = 0; j < lt.Count; j++) {
				if (lt[j].id == id) {
					lt.RemoveAt(j);
					break;
				}		
			}
		}
	}
	//排序
	static void MoveMemberInfo (long id, int handle, int time)
	{
		// For handle 0 the member is taken from m_MemList2 and added to m_MemList3; for other
		// handles it goes the other way. The list named "to" is the one searched and removed from.
		// If the id is not in that list, nothing changes.
		List<p_corps_member_toc> from = null;
		List<p_corps_member_toc> to = null;

		if (handle == 0) {
			from = m_MemList3;
			to = m_MemList2;
		} else {
			from = m_MemList2;
			to = m_MemList3;
		}

		p_corps_member_toc mem = null;
		for (int i = 0; i < to.Count; i++) {
			if(to[i].id == id){
				mem = to[i];
				to.RemoveAt(i);
				break;
			}
		}
		
		if (mem == null) {
			return;
		}

		// Sets handle and logout_time to match the new list, then rebuilds m_MemList1 and re-sorts
		// it.
		mem.handle = handle;
		mem.logout_time = time;
		
		from.Add (mem);

		m_MemList1.Clear ();
		m_MemList1.AddRange (m_MemList2);
		m_MemList1.AddRange (m_MemList3);
		
		SortMemberList ();
	}

	//增加军团成员信息
	static void AddToMemberList(p_corps_member_toc info){
		// Ignores ids already present in m_MemList1.
		foreach(p_corps_member_toc tmp in m_MemList1){
			if(tmp.id == info.id)
				return;
		}

		List<p_corps_member_toc> temlist = null;
		if (info.handle != 0){
			temlist = m_MemList2;

		}
		else{

			temlist = m_MemList3;
		}
		temlist.Add(info);
		
		m_MemList1.Clear ();
		m_MemList1.AddRange (m_MemList2);
		m_MemList1.AddRange (m_MemList3);
		
		SortMemberList ();
		// Added to m_MemList4 only if absent, so for a changed member the dictionary keeps its
		// earlier object.
		if (!m_MemList4.ContainsKey(info.id))
		{
			m_MemList4.Add(info.id, info);
		}
	}

	//改变军团成员信息
	static void ChangeMemberInfo(p_corps_member_toc info){
		// Removing before adding lets the duplicate check in AddToMemberList pass, so the payload
		// object replaces the old entry.
		RemoveInMemberInfo (info.id);
		AddToMemberList(info);
	}
	//判断某玩家是不是领袖
	internal static bool IsCorpsLeader(long pid){
		// pid 0 never counts as leader.
		if(m_corpsData == null || pid == 0)
			return false;
		else if(m_corpsData.leader_id == pid)
			return true;
		return false;

	}
	//按类型判断人数是否已满
	internal static bool IsAcceptable(CORPS_MEMBER_TYPE type){
		// Members are always accepted and leaders never. Other types are limited by how many
		// members of that type are already in m_MemList1: two for vice leader, one for any other
		// type. Example: with two vices present, the result is false.
		if(type == CORPS_MEMBER_TYPE.TYPE_MEMBER)
            return true;
		else if(type == CORPS_MEMBER_TYPE.TYPE_LEADER)
			return false;

		int memberCount = 0;
        int maxCount = 0;
		for (int i = 0; i < m_MemList1.Count; i++) {
			if(m_MemList1[i].member_type == (int)type)
				memberCount++;
		}

		if (type == CORPS_MEMBER_TYPE.TYPE_VICELEADER)
			maxCount = 2;
		else
			maxCount = 1;

		if (memberCount >= maxCount)
			return false;
		return true;
	}

	//军团匹配报名标识
	private static void Toc_corpsmatch_is_registered(toc_corpsmatch_is_registered data)
	{
		is_signed = data.is_registered;
	}

	private static void Toc_corpsmatch_stage(toc_corpsmatch_stage data)
	{
		// Stage 1 together with is_signed is what lets checkTimeOversea set MatchAlarm.
		m_matchStage = data.stage;
		m_matchWeek = data.week;
	}

	private static void Toc_corpsmatch_group_score(toc_corpsmatch_group_score data)
	{
		m_corpsMatchScore = data.score;
	}

	//推荐军团列表
	private static void Toc_corps_recmd_list(toc_corps_recmd_list tocData)
	{
		recommendList.Clear();
		for (int i = 0; i < tocData.list.Length; i++)
		{
			p_corps_info_toc info = tocData.list[i];
			BaseCorpsData tmpBase = new BaseCorpsData();
			// Recommended entries are numbered from 1 in list order.
			tmpBase.m_iQueue = i + 1;
			tmpBase.corps_id = info.corps_id;
			tmpBase.corps_name = info.corps_name;
			tmpBase.leader_id = info.leader_id;
			tmpBase.leader_name = info.leader_name;
			tmpBase.member_cnt = info.member_cnt;
			tmpBase.level = info.level;
			tmpBase.member_max = info.max_member;
			tmpBase.fighting = info.fighting;
			tmpBase.enter_level = info.enter_level;
			tmpBase.logo_color = info.logo_color;
			tmpBase.logo_icon = info.logo_icon;
			tmpBase.logo_pannel = info.logo_pannel;
			recommendList.Add(tmpBase);
		}
		// Only an open directory panel is updated here.
		PanelCorpsList panel = UIManager.GetPanel<PanelCorpsList>();
		if (panel != null && panel.IsOpen())
		{
			panel.UpdateCorspRecommendList();
		}
	}

	private static void Toc_corpsmatch_top16(toc_corpsmatch_top16 data)
	{
		m_Top16NameList16 = data.members;
	}

	//军团匹配时间文字
	public static string GetTimeStrCorps()
	{
		string str = "";
		// Expects corpsMatchTimeList to be assigned. Example output for two windows:
		// "19:00~20:00,20:30~21:00".
		for (int i = 0; i < corpsMatchTimeList.Length; i++)
		{
			if (i != 0)
			{
				str += ",";
			}
			str = str + corpsMatchTimeList[i].startTime.ToString("HH:mm") + "~" + corpsMatchTimeList[i].endTime.ToString("HH:mm");
		}
		return str;
	}

	private static void Toc_player_signin_data(toc_player_signin_data data)
	{
		// A payload without corps sign-in data keeps the previous time.
		if (data.corps_signin != null)
		{
			lastSigninTime = data.corps_signin.last_sginin_time;
		}
	}

	//今天是否可以签到
	public static bool IsCanSign()
	{
		// Only the day of year is compared, so a sign-in on today's day number blocks signing
		// again.
		DateTime lastTime = TimeUtil.GetTime(lastSigninTime);
		if (lastTime.DayOfYear == TimeUtil.GetNowTime().DayOfYear)
		{
			return false;
		}
		return true;
	}
}
