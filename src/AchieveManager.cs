/*
 * Keeps the client's achievement state in static fields and updates it from server messages.
 * RequestAchievement asks for the full achievement list and the reward-time list, and their
 * handlers replace the cached lists, the per-achievement map and the time dictionaries. A
 * single-achievement update adjusts the finished-but-unclaimed counter and the cached entry, then
 * the per-module and per-team display data through UpdateAchievement. The cache must be written
 * first, because that rebuild reads prerequisite states from it. Reward and add messages raise the
 * point total and append unlocked titles, head icons and badges, then refresh PanelAchievement2
 * when it is open.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AchieveManager
{
	/// <summary>
	/// Keyed by the ID of the line GetSilverAchieve returns for an achievement; holds one
	/// reward-time entry per such key, chosen in RefresData.
	/// </summary>
	public static Dictionary<int, achievement_reward_time> m_HighestDic = new Dictionary<int, achievement_reward_time>();
	/// <summary>
	/// Keyed by each server entry's own achievement_id, for every entry that has a silver line.
	/// </summary>
	public static Dictionary<int, achievement_reward_time> m_TimeDic = new Dictionary<int, achievement_reward_time>();

    /* 成就界面数据*/
    public static Dictionary<int, p_achievement> m_dicAchievement = new Dictionary<int, p_achievement>();//成就信息
    /// <summary>
    /// Badge ids; filled only by add and reward messages and not cleared by the full data message,
    /// unlike the three lists below.
    /// </summary>
    public static List<int> m_lstBadge = new List<int>();
    public static List<int> m_lstChenghao = new List<int>();
    public static List<int> m_lstHeadIcon = new List<int>();
    public static List<int> m_levelRewarded = new List<int>();
    public static int m_achievePoint = 0; //成就点数

    /// <summary>
    /// Display rows nested by module tag, then small team tag; UpdateAchievement ignores any module
    /// or team missing here.
    /// </summary>
    public static Dictionary<int, Dictionary<int, List<AchivementData>>> m_dicAchievementData = new Dictionary<int, Dictionary<int, List<AchivementData>>>();

    /// <summary>
    /// Team titles per module tag; GetTeamTitle returns the first entry whose teamId matches.
    /// </summary>
    public static Dictionary<int, List<AchiveTeamTitle>> m_dicAchieveTeamTitle = new Dictionary<int, List<AchiveTeamTitle>>();

    /// <summary>
    /// Filled lazily by GetModuleData, so a module appears here once it is first asked for.
    /// </summary>
    public static Dictionary<int, AchieveModuleData> m_dicModuleData = new Dictionary<int, AchieveModuleData>();

    public static int m_sumAchievePoint = 0;    // 成就的总点数
    public static int m_sumGetAchievePoint;     // 已经领取到的总成就点数
    public static Dictionary<int, int> m_dicSumModulePoint = new Dictionary<int, int>();    // 各个模块的成就总点数
    public static Dictionary<int, int> m_dicSumModuleGetPoint = new Dictionary<int, int>();    // 各个模块已领取的成就点数

    public static int MAX_BADGE_IN_ROW = 6;     // 横向最大个数

	/// <summary>
	/// Title ids per module tag, appended when an AT_TITLE achievement becomes rewarded in
	/// UpdateAchievement; PanelViewChenghao builds its list from this.
	/// </summary>
	public static Dictionary<int, List<int>> m_dicChenghaoByModule = new Dictionary<int, List<int>>();

	/// <summary>
	/// Achievements finished but not yet rewarded: recounted by the full data message, raised by
	/// finished updates and lowered, never below zero, by rewarded updates.
	/// </summary>
	public static int m_rewardNum = 0;
    /// <summary>
    /// 请求界面数据
    /// </summary>
    public static void RequestAchievement()
    {
        // Both requests go out together and each reply has its own handler.
        NetLayer.Send(new tos_player_achievement_data());
		NetLayer.Send(new tos_player_achievement_rewarded_time());
		
    }

	private static void Toc_player_achievement_rewarded_time(toc_player_achievement_rewarded_time proto){
		RefresData (proto.finish_time_list);
	}

    /// <summary>
    /// Replaces the cached state with a full snapshot: the title, head icon and rewarded-level
    /// lists are cleared and refilled, and each achievement is copied into a new p_achievement
    /// keyed by id, so a later duplicate id overwrites the earlier one.
    /// </summary>
    private static void Toc_player_achievement_data(toc_player_achievement_data proto)
    {
        m_lstChenghao.Clear();
        m_lstChenghao.AddRange(proto.achieve_chenghao_list);
        m_lstHeadIcon.Clear();
        m_lstHeadIcon.AddRange(proto.achieve_head_icon_list);
        m_levelRewarded.Clear();
        m_levelRewarded.AddRange(proto.level_rewarded);

        m_dicAchievement.Clear();
        m_rewardNum = 0;
        for (int i = 0; i < proto.achieve_list.Length; ++i)
        {
            p_achievement achieve = new p_achievement();
            achieve.id = proto.achieve_list[i].id;
            achieve.val = proto.achieve_list[i].val;
            achieve.stat = proto.achieve_list[i].stat;
            m_dicAchievement[achieve.id] = achieve;
            if (proto.achieve_list[i].stat == (int)Achieve_Stat.AS_FINISHED)
            {
                // The counter is reset before this loop, so a repeated data message counts the
                // finished achievements only once.
                m_rewardNum++;
            }
        }
		// Listeners get this event after m_rewardNum is recounted but before m_achievePoint is set
		// and InitAchieveData runs.
		GameDispatcher.Dispatch ("proxy_daily_mission_data_updated");
        m_achievePoint = proto.achieve_point;
        InitAchieveData();

        // 请求达成的成就数据给googlePlay接口
        SdkBase sdk = SdkManager.CurrentSdk;
        // Achievements are pushed to the Google service only when an SDK is present and reports
        // that service enabled.
        if (sdk != null && sdk.IsEnableGoogleService)
        {
            (sdk as AndroidSdkBase).UpdateAchievement();
        }
    }

	public static void RefresData(achievement_reward_time[] serverData){
		m_HighestDic.Clear ();
		m_TimeDic.Clear ();
		ConfigAchievement declore = ConfigManager.GetConfig<ConfigAchievement>();
		for (int i = 0; i < serverData.Length; i++) {
			ConfigAchievementLine line = declore.GetSilverAchieve(serverData [i].achievement_id);
			// Entries with no silver line are skipped and go into neither dictionary.
			if(line!=null){
				if(!m_HighestDic.ContainsKey(line.ID)){
					m_HighestDic.Add (line.ID, serverData[i]);
				}else if(declore.IsPreAchieve (serverData[i].achievement_id,m_HighestDic[line.ID].achievement_id)){
					m_HighestDic[line.ID]=serverData[i];
				}
				m_TimeDic.Add (serverData [i].achievement_id,serverData[i]);
			}

		}
	}

    /// <summary>
    /// Never returns null: a missing module gets a new record with un_get_num 0, stored so that
    /// later counter changes persist.
    /// </summary>
    public static AchieveModuleData GetModuleData(int module)
    {
        if (!m_dicModuleData.ContainsKey(module))
        {
            m_dicModuleData[module] = new AchieveModuleData();
            m_dicModuleData[module].un_get_num = 0;
        }
        return m_dicModuleData[module];
    }

	/// <summary>
	/// 获得指定团体的称号，如果没有会空
	/// </summary>
	/// <returns>The team title.</returns>
	/// <param name="module">Module.</param>
	/// <param name="team">Team.</param>
	protected static AchiveTeamTitle GetTeamTitle(int module, int team)
    {
		if (m_dicAchieveTeamTitle.ContainsKey(module))
        {
            List<AchiveTeamTitle> lstTeamTitle = m_dicAchieveTeamTitle[module];
            foreach (AchiveTeamTitle teamTitle in lstTeamTitle)
            {
                if (teamTitle.teamId == team)
                    return teamTitle;
            }
        }
        return null;
    }

    /// <summary>
    /// 增加一个团体称号
    /// </summary>
    /// <param name="module"></param>
    /// <param name="teamTitle"></param>
    protected static void AddTeamTitle(int module, AchiveTeamTitle teamTitle)
    {
        List<AchiveTeamTitle> lstTeamTitle = null;
        if (m_dicAchieveTeamTitle.ContainsKey(module))
        {
            lstTeamTitle = m_dicAchieveTeamTitle[module];
        }
        else
        {
            lstTeamTitle = new List<AchiveTeamTitle>();
            m_dicAchieveTeamTitle[module] = lstTeamTitle;
        }
        lstTeamTitle.Add(teamTitle);
    }

    /// <summary>
    /// Applies one achievement change to the display data and returns unchanged when the config
    /// line is missing or the module or team has no display list. A non-rewarded state updates
    /// matching rows in place; a rewarded state adds points, lowers the unclaimed counters and
    /// rebuilds the team's rows from config.
    /// </summary>
    protected static void UpdateAchievement(p_achievement achieve)
    {
        ConfigAchievement declore = ConfigManager.GetConfig<ConfigAchievement>();
        ConfigAchievementLine line = declore.GetLine(achieve.id);
        if (line == null)
            return;
        // 未达成将不会重置，也就是只需关心达成事件
        // 而已领取与已达成数目相等，所以不需要重新算数据，每次只需要修改数据即可
        if (!m_dicAchievementData.ContainsKey(line.ModuleTag))
        {
            return;
        }
        AchiveTeamTitle teamTitle = GetTeamTitle(line.ModuleTag, line.SmallTeamTag);
        Dictionary<int, List<AchivementData>> dicAchieveTeam = m_dicAchievementData[line.ModuleTag];
        if (!dicAchieveTeam.ContainsKey(line.SmallTeamTag))
        {
            return;
        }

        List<AchivementData> lstAchieveData = dicAchieveTeam[line.SmallTeamTag];
        
        // 未领取状态
        if (achieve.stat != (int)Achieve_Stat.AS_REWARDED)
        {
            // 完成状态
            if (achieve.stat == (int)Achieve_Stat.AS_FINISHED)
            {
                // teamTitle can be null, as in the rewarded branch below.
                if (teamTitle != null)
                {
                    // Counters rise only when a team title exists for this team; the row update
                    // below runs either way.
                    ++teamTitle.un_get_num;
                    AchieveModuleData moduleData = GetModuleData(line.ModuleTag);

                    ++moduleData.un_get_num;
                }
            }
        
            // Only stat and progress change here; which rows exist is decided by the rebuild in
            // the rewarded branch.
            foreach (AchivementData achieveData in lstAchieveData)
            {
                if (achieveData.id == achieve.id)
                {
                    achieveData.stat = (Achieve_Stat)achieve.stat;
                    achieveData.finishedCount = achieve.val;
                }
            }
        }
        // 以领取状态
        else
        {
            // Point totals grow by the config value even when no team title exists.
            m_sumGetAchievePoint += line.Point;
            // 称号的数据只存储在此，刷新界面都根据此做展示
            if (teamTitle != null)
            {
                teamTitle.gettedPoint += line.Point;
                --teamTitle.un_get_num;
                AchieveModuleData moduleData = GetModuleData(line.ModuleTag);
                
                --moduleData.un_get_num;
            }
            if (m_dicSumModuleGetPoint.ContainsKey(line.ModuleTag))
                m_dicSumModuleGetPoint[line.ModuleTag] += line.Point;
            else
                m_dicSumModuleGetPoint[line.ModuleTag] = line.Point;

            // Only AT_TITLE lines record their title id.
            if (line.AchieveType == (int)Achieve_Type.AT_TITLE)
            {
                if (!m_dicChenghaoByModule.ContainsKey(line.ModuleTag))
                    m_dicChenghaoByModule[line.ModuleTag] = new List<int>();
                m_dicChenghaoByModule[line.ModuleTag].Add(line.AchieveTitle);
            }
            // 重新加载
            lstAchieveData.Clear();
            // Scans every config line in array order, so rows keep config order, and a line with a
            // prerequisite appears only once that prerequisite is cached as rewarded. Example: for
            // a chain A (no prerequisite), B after A and C after B, once A is rewarded the rows
            // are A and B; C appears after B is rewarded.
            for (int i = 0; i < declore.m_dataArr.Length; i++)
            {
                ConfigAchievementLine lineView = declore.m_dataArr[i];
                if (lineView.ModuleTag == line.ModuleTag && lineView.SmallTeamTag == line.SmallTeamTag)
                {
                    if (lineView.PreAchieve != 0)
                    {
                        p_achievement preAchieve = GetSyncAchieve(lineView.PreAchieve);
                        // An uncached prerequisite counts as not rewarded.
                        if (preAchieve == null || (preAchieve != null && preAchieve.stat != (int)Achieve_Stat.AS_REWARDED))
                            continue;
                    }
                    AchivementData data = new AchivementData();
                    data.id = lineView.ID;
                    data.name = lineView.Name;
                    data.achieveType = (Achieve_Type)lineView.AchieveType;
                    data.desc = lineView.Desc;
                    data.count = lineView.Count;
                    data.gp = lineView.Point;
                    data.achieveTitle = lineView.AchieveTitle;
                    data.achieveIcon = lineView.AchieveIcon;
                    data.preAchieveId = lineView.PreAchieve;
                    data.badge = lineView.Badge;
                    // Progress comes from the cache; an achievement the server never reported
                    // shows as AS_UN_START with count 0.
                    p_achievement syncAchieve = GetSyncAchieve(data.id);
                    if (syncAchieve != null)
                    {
                        data.finishedCount = syncAchieve.val;
                        data.stat = (Achieve_Stat)syncAchieve.stat;
                    }
                    else
                    {
                        data.finishedCount = 0;
                        data.stat = Achieve_Stat.AS_UN_START;
                    }

                    lstAchieveData.Add(data);
                    
                }
            }
        }
    }

    /// <summary>
    /// Handles one achievement change. FINISHED raises m_rewardNum and REWARDED lowers it with a
    /// floor of 0; both re-request reward times and fire the update event, and other states do
    /// neither. A tip is shown when the achievement moves from unstarted, in progress or unknown to
    /// finished or rewarded.
    /// </summary>
    private static void Toc_player_achieve_update(toc_player_achieve_update proto)
    {
        p_achievement achieve = proto.achieve;
		bool check = true;
        if (achieve.stat == (int)Achieve_Stat.AS_FINISHED)
        {
			m_rewardNum++;
			NetLayer.Send(new tos_player_achievement_rewarded_time());
        }
        else if(achieve.stat == (int)Achieve_Stat.AS_REWARDED)
        {
			m_rewardNum--;
			if(m_rewardNum<0){
				m_rewardNum = 0;
			}
			NetLayer.Send(new tos_player_achievement_rewarded_time());
		}
		else{
			check=false;
		}
		if (check)
			GameDispatcher.Dispatch ("proxy_daily_mission_data_updated");
        // 观察已有的成就是否更新
        if (m_dicAchievement.ContainsKey(achieve.id))
        {
            if ((m_dicAchievement[achieve.id].stat == (int)Achieve_Stat.AS_ACCESSING
                || m_dicAchievement[achieve.id].stat == (int)Achieve_Stat.AS_UN_START)
                && (achieve.stat == (int)Achieve_Stat.AS_REWARDED || achieve.stat == (int)Achieve_Stat.AS_FINISHED))
            {
                PanelTipAchieve.DoShow(achieve.id); 
            }
            // The cache is written before UpdateAchievement so that its rebuild sees this
            // achievement's new state when unlocking the next one in a chain.
            m_dicAchievement[achieve.id].stat = achieve.stat;
            m_dicAchievement[achieve.id].val = achieve.val;
        }
        else
        {
            if (achieve.stat == (int)Achieve_Stat.AS_REWARDED || achieve.stat == (int)Achieve_Stat.AS_FINISHED)
            {
                PanelTipAchieve.DoShow(achieve.id);
            }
            p_achievement newAchieve = new p_achievement();
            newAchieve.id = achieve.id;
            newAchieve.val = achieve.val;
            newAchieve.stat = achieve.stat;
            m_dicAchievement[newAchieve.id] = newAchieve;
        }
        
        // 根据更新的成就更新当前的成就界面的数据
        UpdateAchievement(achieve);

        PanelAchievement2 panelAchievement = UIManager.GetPanel<PanelAchievement2>();
        if (panelAchievement != null && panelAchievement.IsOpen())
            panelAchievement.UpdateStageView();
        // Reward items are looked up through the achievement's RewardId and shown only when a
        // reward line exists and the player is not in battle.
        if (achieve.stat == (int)Achieve_Stat.AS_REWARDED)
        {
            ConfigAchievementLine declore = ConfigManager.GetConfig<ConfigAchievement>().GetLine(achieve.id);
            ConfigRewardLine line = ConfigManager.GetConfig<ConfigReward>().GetLine(declore.RewardId);
            if(line!=null && !UIManager.IsBattle())
            {
				PanelRewardItemTipsWithEffect.DoShow(line.ItemList, false, LayerType.Tip);
            }
        }
    }

    /// <summary>
    /// Returns the cached object itself, so a caller that changes it changes the cache; null when
    /// the id is not cached.
    /// </summary>
    public static p_achievement GetSyncAchieve(int id)
    {
        if (m_dicAchievement.ContainsKey(id))
        {
            return m_dicAchievement[id];
        }
        return null;
    }
    /// <summary>
    /// 成就奖励增加时，更新本地数据
    /// </summary>
    /// <param name="proto"></param>
    private static void Toc_player_achieve_add(toc_player_achieve_add proto)
    {
        for (int i = 0; i < proto.item_add_list.Length; ++i)
        {
            p_achieve_add_item add = proto.item_add_list[i];
            if (add.tag == "achieve_point")
            {
                m_achievePoint += add.val;
            }
            else if (add.tag == "chenghao")
            {
                m_lstChenghao.Add(add.val);
            }
            else if (add.tag == "head")
            {
                m_lstHeadIcon.Add(add.val);
            }
            else if (add.tag == "badge")
            {
                m_lstBadge.Add(add.val);
            }
        }

        PanelAchievement2 panelAchievement = UIManager.GetPanel<PanelAchievement2>();
        if (panelAchievement != null && panelAchievement.IsOpen())
            panelAchievement.UpdateStageView();
    }

    /// <summary>
    /// Adds the line's points, appends the unlocked title, icon or badge by achievement type and
    /// marks the cached entry rewarded; m_rewardNum and the display data are left to the update
    /// message.
    /// </summary>
    private static void Toc_player_get_achieve_reward(toc_player_get_achieve_reward proto)
    {
        ConfigAchievement declore = ConfigManager.GetConfig<ConfigAchievement>();
        ConfigAchievementLine line = declore.GetLine(proto.achieve_id);
        if (line == null)
            return;

        m_achievePoint += line.Point;

        if (line.AchieveType == (int)Achieve_Type.AT_TITLE)
        {
            m_lstChenghao.Add(line.AchieveTitle);
        }
        else if (line.AchieveType == (int)Achieve_Type.AT_ICON)
        {
            m_lstHeadIcon.Add(line.AchieveIcon);
        }
        else if (line.AchieveType == (int)Achieve_Type.AT_BADGE)
        {
            m_lstBadge.Add(line.Badge);
        }

        m_dicAchievement[proto.achieve_id].stat = (int)Achieve_Stat.AS_REWARDED;

        PanelAchievement2 panelAchievement = UIManager.GetPanel<PanelAchievement2>();
        if (panelAchievement != null && panelAchievement.IsOpen())
            panelAchievement.UpdateStageView();
    }
}
