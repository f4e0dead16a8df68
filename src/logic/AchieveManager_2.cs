/*
 * Holds another player's achievement state in static fields, filled from two server replies that
 * RequestAchievement asks for. The data reply clears and refills the title, head-icon and
 * level-reward lists and the per-id progress map, counts finished entries, stores the point total,
 * and then calls InitAchieveData. The reward-time reply rebuilds m_HighestDic and m_TimeDic: the
 * first is keyed by a grouping line from config and holds the furthest earned stage, the second is
 * keyed by each earned id. Because every field is static, the data is shared by all readers, such
 * as the career achievement panel, and each reply overwrites what the previous one stored.
 */
using System.Collections.Generic;

namespace logic
{
    /// <summary>
    /// 其他玩家的成就管理类
    /// </summary>
    public partial class AchieveManager_2
    {
        /// <summary>
        /// The key is the ID of the line GetSilverAchieve returns for an earned id; the value is
        /// the earned entry RefresData keeps for that key.
        /// </summary>
        public static Dictionary<int, achievement_reward_time> m_HighestDic = new Dictionary<int, achievement_reward_time>();
        /// <summary>
        /// Every earned entry whose id maps to a config line, keyed by its own achievement_id.
        /// </summary>
        public static Dictionary<int, achievement_reward_time> m_TimeDic = new Dictionary<int, achievement_reward_time>();
        public static Dictionary<int, p_achievement> m_dicAchievement = new Dictionary<int, p_achievement>(); //玩家成就列表

        public static List<int> m_lstBadge = new List<int>(); //成就勋章
        public static List<int> m_lstChenghao = new List<int>(); //成就称号
        public static List<int> m_lstHeadIcon = new List<int>();    //成就头像勋章

        public static List<int> m_levelRewarded = new List<int>();  //已领的成就等级奖励
        public static int m_achievePoint = 0;   //成就点

        /// <summary>
        /// Module tag, then small team tag, then the rows shown for that team; UpdateAchievement
        /// edits and rebuilds these lists in place.
        /// </summary>
        public static Dictionary<int, Dictionary<int, List<AchivementData>>> m_dicAchievementData = new Dictionary<int, Dictionary<int, List<AchivementData>>>(); //成就数据，从客户端配置里读取
        public static Dictionary<int, List<AchiveTeamTitle>> m_dicAchieveTeamTitle = new Dictionary<int, List<AchiveTeamTitle>>();
        public static Dictionary<int, AchieveModuleData> m_dicModuleData = new Dictionary<int, AchieveModuleData>();
        public static int m_sumAchievePoint = 0; //全部小段成就总点数
        public static int m_sumGetAchievePoint; //已获得的成就总点数
        public static Dictionary<int, int> m_dicSumModulePoint = new Dictionary<int, int>();     //一类成就的总点数
        public static Dictionary<int, int> m_dicSumModuleGetPoint = new Dictionary<int, int>(); //已一类成就的获得点数

        public static int MAX_BADGE_IN_ROW = 6;

        public static Dictionary<int, List<int>> m_dicChenghaoByModule = new Dictionary<int, List<int>>(); //按模块分类的成就称号

        /// <summary>
        /// Number of entries in state AS_FINISH in the last data reply.
        /// </summary>
        public static int m_rewardNum = 0;

        public AchieveManager_2()
        {
        }

        public static void RequestAchievement(long playerId)
        {
            //发送（玩家成就信息）
            NetLayer.Send(new tos_player_view_achievement_data() { player_id = playerId });
            NetLayer.Send(new tos_player_view_achievement_rewarded_time() { player_id = playerId });
        }

        static void Toc_player_view_achievement_rewarded_time(toc_player_view_achievement_rewarded_time proto)
        {
            RefresData(proto.finish_time_list); //刷新成就的最高等级和成就的领奖时间
        }

        static void Toc_player_view_achievement_data(toc_player_view_achievement_data proto)
        {
            m_lstChenghao.Clear();
            // Each list is cleared before AddRange, so it holds only the latest reply's values.
            m_lstChenghao.AddRange(proto.achieve_chenghao_list);
            m_lstHeadIcon.Clear();
            m_lstHeadIcon.AddRange(proto.achieve_head_icon_list);
            m_levelRewarded.Clear();
            m_levelRewarded.AddRange(proto.level_rewarded);
            m_dicAchievement.Clear();
            m_rewardNum = 0;

            for (int i = 0; i < proto.achieve_list.Length; i++)
            {
                // Copies into a new p_achievement keyed by id; a repeated id keeps the later
                // entry.
                p_achievement achieve = new p_achievement();
                achieve.id = proto.achieve_list[i].id;
                achieve.val = proto.achieve_list[i].val;
                achieve.stat = proto.achieve_list[i].stat;
                m_dicAchievement[achieve.id] = achieve;

                if (proto.achieve_list[i].stat == (int)Achieve_Stat.AS_FINISH)
                {
                    // m_rewardNum is reset before this loop, so a repeated reply counts only once.
                    m_rewardNum++;
                }
            }
            GameDispatcher.Dispatch("proxy_daily_mission_data_updated");
            m_achievePoint = proto.achieve_point;

            InitAchieveData();
        }

        public static void RefresData(achievement_reward_time[] serverData)
        {
            // Both maps are cleared first, so no entries from an earlier reply remain.
            m_HighestDic.Clear();
            m_TimeDic.Clear();
            //刷新最高等级/时间
            var config = ConfigManager.GetConfig<ConfigAchievement>();
            for (int i = 0; i < serverData.Length; i++)
            {
                //  大章id
                var line = config.GetSilverAchieve(serverData[i].achievement_id);
                // Earned ids with no matching config line are skipped and go into neither map.
                if (line != null)
                {
                    if (!m_HighestDic.ContainsKey(line.ID))
                    {
                        m_HighestDic.Add(line.ID, serverData[i]);
                    }
                    else
                    {
                        // When the key already exists, the stored entry is replaced only if
                        // config.IsPreAchieve holds for the new id against the stored one;
                        // otherwise the entry already stored stays.
                        if (config.IsPreAchieve(serverData[i].achievement_id, m_HighestDic[line.ID].achievement_id))
                        {
                            m_HighestDic[line.ID] = serverData[i];
                        }
                    }
                    m_TimeDic.Add(serverData[i].achievement_id, serverData[i]);
                }
            }
        }

        public static AchieveModuleData GetModuleData(int module)
        {
            // Creates the entry on first use with un_get_num at 0, so callers always get an object
            // back.
            if (!m_dicModuleData.ContainsKey(module))
            {
                m_dicModuleData[module] = new AchieveModuleData();
                m_dicModuleData[module].un_get_num = 0;
            }
            return m_dicModuleData[module];
        }

        /// <summary>
        /// 找到队伍标题
        /// </summary>
        /// <param name="module"></param>
        /// <param name="team"></param>
        /// <returns></returns>
        protected static AchiveTeamTitle GetTeamTitle(int module, int team)
        {
            // Linear search; returns null when the module has no titles or none with that team id.
            if (m_dicAchieveTeamTitle.ContainsKey(module))
            {
                List<AchiveTeamTitle> teamList = m_dicAchieveTeamTitle[module];
                foreach (var i in teamList)
                {
                    if (i.teamId == team)
                    {
                        return i;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 增加队伍标题
        /// </summary>
        /// <param name="module"></param>
        /// <param name="teamTitle"></param>
        protected static void AddTeamTitle(int module, AchiveTeamTitle teamTitle)
        {
            // Creates the module's list on first use; it does not check whether a title for the
            // same team was already added.
            List<AchiveTeamTitle> teamList = null;
            if (m_dicAchieveTeamTitle.ContainsKey(module))
            {
                teamList = m_dicAchieveTeamTitle[module];
            }
            else
            {
                teamList = new List<AchiveTeamTitle>();
                m_dicAchieveTeamTitle[module] = teamList;
            }
            teamList.Add(teamTitle);
        }

        /// <summary>
        /// 更新成就数据
        /// </summary>
        /// <param name="achieve"></param>
        protected static void UpdateAchievement(p_achievement achieve)
        {
            ConfigAchievement config = ConfigManager.GetConfig<ConfigAchievement>();
            ConfigAchievementLine line = config.GetLine(achieve.id);
            // Returns early without changes when the id has no config line, or when its module or
            // small team has no prepared list.
            if (line == null)
            {
                return;
            }
            //检测当前主模块是否有该成就数据
            if (!m_dicAchievementData.ContainsKey(line.ModuleTag))
            {
                return;
            }
            //更新成就
            AchiveTeamTitle title = GetTeamTitle(line.ModuleTag, line.SmallTeamTag);
            Dictionary<int, List<AchivementData>> dic = m_dicAchievementData[line.ModuleTag];
            if (!dic.ContainsKey(line.SmallTeamTag))
            {
                return;
            }
            List<AchivementData> list = dic[line.SmallTeamTag];
            //过程，领取，完成
            //process/get/over
            if (achieve.stat != (int)Achieve_Stat.AS_REWARDED)
            {
                // A finished but unclaimed entry raises the unclaimed counters of its team title
                // and module, but only when a team title exists; the matching row then takes the
                // new state and count.
                if (achieve.stat == (int)Achieve_Stat.AS_FINISH)
                {
                    if (title != null)
                    {
                        title.un_get_num++;
                        AchieveModuleData moduleData = GetModuleData(line.ModuleTag);
                        moduleData.un_get_num++;
                    }
                }
                foreach (var i in list)
                {
                    if (i.id == achieve.id)
                    {
                        i.stat = (Achieve_Stat)achieve.stat;
                        i.finishedCount = achieve.val;
                    }
                }
            }
            else
            {
                // Claimed: the line's points are added to the overall, team and module totals, and
                // the unclaimed counters drop by one. A line with AchieveType 2 also records its
                // AchieveTitle under its module.
                m_sumGetAchievePoint += line.Point;
                if (title != null)
                {
                    title.gettedPoint += line.Point;
                    title.un_get_num--;
                    //减少红点
                    AchieveModuleData moduleData = GetModuleData(line.ModuleTag);
                    moduleData.un_get_num--;

                }
                //每大章已获得点数
                if (m_dicSumModuleGetPoint.ContainsKey(line.ModuleTag))
                {
                    m_dicSumModuleGetPoint[line.ModuleTag] += line.Point;
                }
                else
                {
                    m_dicSumModuleGetPoint[line.ModuleTag] = line.Point;
                }
                if (line.AchieveType == 2)   //称号
                {
                    if (!m_dicChenghaoByModule.ContainsKey(line.ModuleTag))
                    {
                        m_dicChenghaoByModule[line.ModuleTag] = new List<int>();
                    }
                    m_dicChenghaoByModule[line.ModuleTag].Add(line.AchieveTitle);
                }

                // The team's list is rebuilt from config: a line is shown when it has no
                // prerequisite or its prerequisite is claimed. Example: for a chain A, B needing
                // A, and C needing B, with A claimed and B not, the list holds A and B, and C
                // appears only after B is claimed. The list stored in m_dicAchievementData is the
                // one that is cleared and refilled.
                list.Clear();
                for (int i = 0; i < config.m_dataArr.Length; i++)
                {
                    //判断成就是否加入
                    ConfigAchievementLine preLine = config.m_dataArr[i];
                    if (preLine.ModuleTag == line.ModuleTag && preLine.SmallTeamTag == line.SmallTeamTag)
                    {
                        //判断是否满足前置条件
                        if (preLine.PreAchieve != 0)
                        {
                            p_achievement preAchieve = GetSyncAchieve(preLine.PreAchieve);
                            if (preAchieve == null || preAchieve.stat != (int)Achieve_Stat.AS_REWARDED)
                            {
                                continue;
                            }
                        }
                        AchivementData preData = new AchivementData();
                        preData.id = preLine.ID;
                        preData.name = preLine.Name;
                        preData.achieveType = (Achieve_Type)(preLine.AchieveType);
                        preData.desc = preLine.Desc;
                        preData.count = preLine.Count;
                        preData.gp = preLine.Point;
                        preData.achieveTitle = preLine.AchieveTitle;
                        preData.achieveIcon = preLine.AchieveIcon;
                        preData.preAchieveId = preLine.PreAchieve;
                        preData.badge = preLine.Badge;

                        // State and count come from the synced data; lines the server did not send
                        // show AS_UN_START with a count of 0.
                        p_achievement syncAchieve = GetSyncAchieve(preData.id);
                        if (syncAchieve != null)
                        {
                            preData.finishedCount = syncAchieve.val;
                            preData.stat = (Achieve_Stat)syncAchieve.stat;
                        }
                        else
                        {
                            preData.finishedCount = 0;
                            preData.stat = Achieve_Stat.AS_UN_START;
                        }
                        list.Add(preData);
                    }
                }
            }
        }
        public static p_achievement GetSyncAchieve(int id)
        {
            // Returns null when the id was not in the last data reply.
            if (m_dicAchievement.ContainsKey(id))
            {
                return m_dicAchievement[id];
            }
            return null;
        }

    }

}
