/*
 * Keeps the client's view of the player's missions: a cache of SyncMission entries by id, id lists
 * per mission kind, and counters of DONE missions per group. The static Toc_ methods take toc_
 * message objects, reach the single instance through singleton and pass each mission record to
 * ServerSyncMissiondata, which updates the cached entry, files the id into the list its config
 * Type selects and, for single modifications, moves the counters and passes their state to 젿.졶
 * before dispatching proxy_daily_mission_data_updated. The constructor must run before any static
 * member is used, since they all read singleton. Outgoing requests are the mission data request
 * sent on main_player_join and the reward claim in getMissionReward.
 */
using System.Collections.Generic;

namespace 졶
{
    public class PlayerMissionData
    {
        /// <summary>
        /// Set by the constructor; every static method dereferences it, so they throw if no
        /// instance exists yet.
        /// </summary>
        public static PlayerMissionData singleton;

        /// <summary>
        /// Implicit values follow C# numbering: DAILY 1, NEWHAND_LEVEL 2, NEWHAND_OTHER 3, PRIMARY
        /// 4, BRANCH 5, HEROSUPER 12, HEROLEGEND 13, HEROMISSIONAWARD 42, MASTER 53. The class
        /// tests ConfigMissionLine.Type against raw ints that match these values, such as 2 and 3
        /// for newcomer and 52 and 53 for master.
        /// </summary>
        public enum MissionType
        {
            NONE,

            DAILY,

            NEWHAND_LEVEL,

            NEWHAND_OTHER,

            PRIMARY,

            BRANCH,

            HERONORMAL = 11,

            HEROSUPER,

            HEROLEGEND,

            DAILYACTIVE = 40,

            HEROMISSION = 41,

            HEROMISSIONAWARD,

            HEROTRAINMISSION = 43,

            WEEKLYACTIVE = 44,

            APPRENTICE = 52,

            MASTER,

            LEVEL = 60,

            QUIZ = 70,

            TRAIN = 22
        }

        /// <summary>
        /// OTHER takes the value 2.
        /// </summary>
        public enum MissionLevelKind
        {
            LEVEL = 1,

            OTHER
        }

        /// <summary>
        /// ServerSyncMissiondata compares dealType to the literal del; any other string, including
        /// update, takes the add path.
        /// </summary>
        public const string DEALTYPE_ADD = "add";

        public const string DEALTYPE_DEL = "del";

        public const string DEALTYPE_UPDATE = "update";

        /// <summary>
        /// Source of every config lookup in this class; replaced by Reset.
        /// </summary>
        private ConfigMission m_missionConfig;

        /// <summary>
        /// Daily (Type 1) ids whose EVENT is 0; a nonzero EVENT sends the id to
        /// m_dailyEventMissionList instead.
        /// </summary>
        private List<int> m_dailyMissionList;

        private List<int> m_masterMissionList;

        private List<int> m_quizMissionList;

        private List<int> m_dailyEventMissionList;

        private List<int> m_newHandMissionList;

        /// <summary>
        /// Keyed by getHeroTaskType's result; entries are added only when that result is greater
        /// than zero.
        /// </summary>
        private Dictionary<int, List<int>> m_heroTaskDic;

        private List<int> m_heroTrainMissionList;

        private List<int> m_reservedMissionList;

        /// <summary>
        /// Config lines of Type 60, read once in Init; Reset leaves it as is.
        /// </summary>
        private List<ConfigMissionLine> m_levelMissionCfgList;

        /// <summary>
        /// Count for missions in none of the newcomer, daily, grow or train groups.
        /// </summary>
        public int reward_num;

        /// <summary>
        /// These four counters split by group: newcomer (Type 2 or 3), daily (1, 40 or 44), grow
        /// (60) and train (22), tested in that order.
        /// </summary>
        public int reward_newHandNum;

        public int reward_DailyTaskNum;

        public int reward_GrowTaskNum;

        public int reward_TrainNum;

        /// <summary>
        /// Filled only by GetMission, so every id stored here had a config line when it was added.
        /// </summary>
        private Dictionary<int, SyncMission> m_missionDic;

        public int dailyMissionActivity;

        /// <summary>
        /// Latest activity record per hero id, overwritten by each hero activity message.
        /// </summary>
        public Dictionary<int, p_hero_mission_activity_data> m_heroMissionDIC;
        /// <summary>
        /// A second construction logs an error but still takes over singleton, so the static
        /// methods then work on the newest instance only.
        /// </summary>
        public PlayerMissionData()
        {
            if (singleton != null)
            {
                Logger.Error("PlayerMissionData is a singleton", null);
            }

            singleton = this;
            Init();
        }

        private void Init()
        {
            m_dailyMissionList = new List<int>();
            m_masterMissionList = new List<int>();
            m_quizMissionList = new List<int>();
            m_dailyEventMissionList = new List<int>();
            m_newHandMissionList = new List<int>();
            m_missionDic = new Dictionary<int, SyncMission>();
            m_heroTaskDic = new Dictionary<int, List<int>>();
            m_missionConfig = ConfigManager.GetConfig<ConfigMission>();
            m_heroMissionDIC = new Dictionary<int, p_hero_mission_activity_data>();
            m_heroTrainMissionList = new List<int>();
            // The listener is added only here, not in Reset, so Reset does not register it again.
            GameDispatcher.AddEventListener<toc_login_select>("main_player_join", OnMainPlayerJoin);
            m_levelMissionCfgList = m_missionConfig.GetListByType(60);
        }

        /// <summary>
        /// Clears per-player state but keeps m_levelMissionCfgList and dailyMissionActivity. Lists
        /// are replaced, not cleared, so references handed out earlier by the Get...List methods
        /// keep the old contents.
        /// </summary>
        public void Reset()
        {
            m_dailyMissionList = new List<int>();
            m_masterMissionList = new List<int>();
            m_quizMissionList = new List<int>();
            m_dailyEventMissionList = new List<int>();
            m_newHandMissionList = new List<int>();
            m_missionDic = new Dictionary<int, SyncMission>();
            m_heroTaskDic = new Dictionary<int, List<int>>();
            m_missionConfig = ConfigManager.GetConfig<ConfigMission>();
            m_heroMissionDIC = new Dictionary<int, p_hero_mission_activity_data>();
            m_heroTrainMissionList = new List<int>();
            reward_num = 0;
            reward_newHandNum = 0;
            reward_DailyTaskNum = 0;
            reward_GrowTaskNum = 0;
            reward_TrainNum = 0;
        }

        /// <summary>
        /// Returns the cached entry or, for an id with a config line, creates and caches one with
        /// status CANNTDO, progress 0 and the configured Count as target; ids without a config line
        /// give null and nothing is cached.
        /// </summary>
        public SyncMission GetMission(int id)
        {
            SyncMission mission = null;
            if (m_missionDic.TryGetValue(id, out mission))
            {
                return mission;
            }

            ConfigMissionLine line = m_missionConfig.GetLine(id);
            if (line == null)
            {
                return null;
            }

            mission = new SyncMission();
            mission.m_iMissionId = id;
            mission.m_configCount = line.Count;
            mission.m_doneCount = 0;
            mission.m_status = SyncMission.MISSION_STATE.CANNTDO;
            m_missionDic.Add(id, mission);
            return mission;
        }

        public ConfigMissionLine GetMissionCfg(int id)
        {
            ConfigMissionLine line = m_missionConfig.GetLine(id);
            return line;
        }

        public string GetMissionDesc(int id)
        {
            ConfigMissionLine line = m_missionConfig.GetLine(id);
            if (line == null)
            {
                return "";
            }

            return line.Desc;
        }

        /// <summary>
        /// Returns the first ClientParams entry; a missing line and a null or empty ClientParams
        /// give two different fallback strings.
        /// </summary>
        public string GetMissionBigTitle(int id)
        {
            ConfigMissionLine line = m_missionConfig.GetLine(id);
            if (line == null)
            {
                return "nobigtitle";
            }

            if (line == null || line.ClientParams == null || line.ClientParams.Length <= 0)
            {
                return "no big title";
            }

            return line.ClientParams[0];
        }

        public string GetMissionRewardId(int id)
        {
            ConfigMissionLine line = m_missionConfig.GetLine(id);
            if (line == null)
            {
                return "";
            }

            return line.RewardId;
        }

        public string GetMissionIcon(int id)
        {
            ConfigMissionLine line = m_missionConfig.GetLine(id);
            if (line == null)
            {
                return "";
            }

            return line.Icon;
        }

        public bool isHasNewHandMission()
        {
            return m_newHandMissionList.Count > 0;
        }

        /// <summary>
        /// These getters return the live lists, so a caller that edits one changes this object's
        /// state.
        /// </summary>
        public List<int> GetNewHandMissionList()
        {
            return m_newHandMissionList;
        }

        public List<int> GetDailyMissionList()
        {
            return m_dailyMissionList;
        }

        public List<int> GetMasterMissionList()
        {
            return m_masterMissionList;
        }

        public List<int> GetQuizMissionList()
        {
            return m_quizMissionList;
        }

        public List<ConfigMissionLine> GetLevelClientCfgList()
        {
            return m_levelMissionCfgList;
        }

        /// <summary>
        /// Walks the level lines in config order and returns the GroupId of the first whose mission
        /// is DONE, or 0 if none. It goes through GetMission, so every level id visited gets a
        /// cache entry as a side effect.
        /// </summary>
        public int GetLevelMissionCanRewardGroupId()
        {
            for (int i = 0; i < m_levelMissionCfgList.Count; i++)
            {
                SyncMission mission = GetMission(m_levelMissionCfgList[i].ID);
                if (mission.m_status == SyncMission.MISSION_STATE.DONE)
                {
                    return m_levelMissionCfgList[i].GroupId;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the id of the first line in group cfgLev whose Cond is level_up, in config
        /// order, or 0 when there is none.
        /// </summary>
        public int GetLevelMissionRewardTaskId(int cfgLev)
        {
            for (int i = 0; i < m_levelMissionCfgList.Count; i++)
            {
                if (cfgLev == m_levelMissionCfgList[i].GroupId && m_levelMissionCfgList[i].Cond == "level_up")
                {
                    return m_levelMissionCfgList[i].ID;
                }
            }

            return 0;
        }

        /// <summary>
        /// Counterpart of GetLevelMissionRewardTaskId: all lines of the group whose Cond is not
        /// level_up. An empty result is a zero-length array, never null.
        /// </summary>
        public ConfigMissionLine[] GetLevelMissionTaskArr(int cfgLev)
        {
            ConfigMissionLine[] result = new ConfigMissionLine[0];
            List<ConfigMissionLine> lines = new List<ConfigMissionLine>();
            for (int i = 0; i < m_levelMissionCfgList.Count; i++)
            {
                if (cfgLev == m_levelMissionCfgList[i].GroupId && m_levelMissionCfgList[i].Cond != "level_up")
                {
                    lines.Add(m_levelMissionCfgList[i]);
                }
            }

            if (lines.Count > 0)
            {
                result = lines.ToArray();
            }

            return result;
        }

        public List<int> GetDailyEventMissonList()
        {
            return m_dailyEventMissionList;
        }

        /// <summary>
        /// Scans the whole config on each call for Type 41 (HEROMISSION) lines of this hero whose
        /// Cond is finish_mission.
        /// </summary>
        public List<ConfigMissionLine> GetHeroMissions(int heroId)
        {
            List<ConfigMissionLine> result = new List<ConfigMissionLine>();
            foreach (ConfigMissionLine line in m_missionConfig.m_dataArr)
            {
                if (line.Type == 41 && line.HeroId == heroId && line.Cond == "finish_mission")
                {
                    result.Add(line);
                }
            }

            return result;
        }

        /// <summary>
        /// Sums ActivityAdd over the same lines GetHeroMissions returns; for lines worth 10, 20 and
        /// 30 the total is 60, and a hero with none gives 0.
        /// </summary>
        public int GetHeroMissionsAllActiveNum(int heroId)
        {
            int total = 0;
            foreach (ConfigMissionLine line in m_missionConfig.m_dataArr)
            {
                if (line.Type == 41 && line.HeroId == heroId && line.Cond == "finish_mission")
                {
                    total += line.ActivityAdd;
                }
            }

            return total;
        }

        /// <summary>
        /// Type 42 (HEROMISSIONAWARD) lines of the hero, with no Cond filter.
        /// </summary>
        public List<ConfigMissionLine> GetHeroMissionsAward(int heroId)
        {
            List<ConfigMissionLine> result = new List<ConfigMissionLine>();
            foreach (ConfigMissionLine line in m_missionConfig.m_dataArr)
            {
                if (line.Type == 42 && line.HeroId == heroId)
                {
                    result.Add(line);
                }
            }

            return result;
        }

        public string GetGoSystem(int id)
        {
            ConfigMissionLine line = m_missionConfig.GetLine(id);
            if (line == null)
            {
                return "";
            }

            return line.GoSystem;
        }

        /// <summary>
        /// Only sends the claim; no local status or counter changes here.
        /// </summary>
        public static void getMissionReward(int missionId)
        {
            tos_player_get_mission_reward reward = new tos_player_get_mission_reward();
            reward.mission_id = missionId;
            NetClient.Send(reward);
        }

        /// <summary>
        /// Full snapshot from the server. Only the newcomer list and the reward_num and
        /// reward_newHandNum counters are cleared here. Missions the server already sent into
        /// m_missionDic are skipped (a newcomer one is only filed again in the cleared newcomer
        /// list), so their status is not refreshed and they are not counted again; a CANNTDO entry
        /// that GetMission made before any server data is taken as new. The daily,
        /// grow and train counters keep any earlier value and keep growing.
        /// </summary>
        private static void Toc_player_mission_data(toc_player_mission_data data)
        {
            singleton.m_newHandMissionList = new List<int>();
            p_mission_data_toc[] missions = data.missions;
            singleton.reward_num = 0;
            singleton.reward_newHandNum = 0;
            for (int i = 0; i < missions.Length; i++)
            {
                p_mission_data_toc missionData = missions[i];
                if (!singleton.m_missionDic.ContainsKey(missionData.id) || singleton.m_missionDic[missionData.id].m_status == SyncMission.MISSION_STATE.CANNTDO)
                {
                    singleton.ServerSyncMissiondata(missionData, "add");
                    // For example, an unseen Type 1 mission arriving with status 2 goes through
                    // the add path and raises reward_DailyTaskNum by 1. A mission is counted in
                    // the first group whose test passes; Types outside all four groups land in
                    // reward_num.
                    if (isNewHandTask(missionData.id))
                    {
                        singleton.reward_newHandNum += ((missionData.status == 2) ? 1 : 0);
                    }
                    else if (isDailyTask(missionData.id))
                    {
                        singleton.reward_DailyTaskNum += ((missionData.status == 2) ? 1 : 0);
                    }
                    else if (isGrowTask(missionData.id))
                    {
                        singleton.reward_GrowTaskNum += ((missionData.status == 2) ? 1 : 0);
                    }
                    else if (isTrainTask(missionData.id))
                    {
                        singleton.reward_TrainNum += ((missionData.status == 2) ? 1 : 0);
                    }
                    else
                    {
                        singleton.reward_num += ((missionData.status == 2) ? 1 : 0);
                    }
                }
                else if (isNewHandTask(missionData.id))
                {
                    singleton.m_newHandMissionList.Add(missionData.id);
                }
            }

            // The values for 젿.졶 are set from the totals after the loop: NewHandTask, DailyTask,
            // GrowTask and TrainBubble as booleans, MissionNormal with the raw count.
            if (singleton.reward_newHandNum > 0)
            {
                젿.졶("NewHandTask", true, true);
            }
            else
            {
                젿.졶("NewHandTask", false, true);
            }

            젿.졶("MissionNormal", singleton.reward_num, true);
            젿.졶("DailyTask", (singleton.reward_DailyTaskNum > 0), true);
            젿.졶("GrowTask", (singleton.reward_GrowTaskNum > 0), true);
            젿.졶("TrainBubble", (singleton.reward_TrainNum > 0), true);
            // MasterManager is asked with id 0 here, while ServerSyncMissiondata passes the
            // modified mission's id.
            젿.졶("MasterTask", MasterManager.showTaskRewardBubble(0), true);
            GameDispatcher.Dispatch("proxy_daily_mission_data_updated");
        }

        private static void Toc_player_hero_mission_activity(toc_player_hero_mission_activity data)
        {
            // Each hero record replaces any earlier one for that hero; its missions go through
            // ServerSyncMissiondata without fire_event, so the reward counters and the 젿.졶 values
            // stay unchanged.
            p_hero_mission_activity_data[] heroMissionData = data.hero_mission_data;
            foreach (p_hero_mission_activity_data heroData in heroMissionData)
            {
                if (singleton.m_heroMissionDIC.ContainsKey(heroData.hero_id))
                {
                    singleton.m_heroMissionDIC[heroData.hero_id] = heroData;
                }
                else
                {
                    singleton.m_heroMissionDIC.Add(heroData.hero_id, heroData);
                }

                p_mission_data_toc[] heroMissions = heroData.mission;
                foreach (p_mission_data_toc missionData in heroMissions)
                {
                    singleton.ServerSyncMissiondata(missionData, "add");
                }
            }

            GameDispatcher.Dispatch("hero_mission_updated");
        }

        public static int getHeroTaskType(int missionId)
        {
            int result = -1;
            ConfigMissionLine line = singleton.m_missionConfig.GetLine(missionId);
            if (line == null)
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// Newcomer means config Type 2 or 3 (NEWHAND_LEVEL, NEWHAND_OTHER); an id without a config
        /// line falls in none of these four groups.
        /// </summary>
        public static bool isNewHandTask(int missionId)
        {
            ConfigMissionLine line = singleton.m_missionConfig.GetLine(missionId);
            if (line == null)
            {
                return false;
            }

            return line.Type == 2 || line.Type == 3;
        }

        public static bool isTrainTask(int missionId)
        {
            ConfigMissionLine line = singleton.m_missionConfig.GetLine(missionId);
            if (line == null)
            {
                return false;
            }

            return line.Type == 22;
        }

        /// <summary>
        /// Daily covers Type 1, 40 and 44 (DAILY, DAILYACTIVE, WEEKLYACTIVE), wider than the Type 1
        /// test that picks the daily lists in ServerSyncMissiondata, so a Type 40 mission counts
        /// toward reward_DailyTaskNum without being filed in m_dailyMissionList.
        /// </summary>
        public static bool isDailyTask(int missionId)
        {
            ConfigMissionLine line = singleton.m_missionConfig.GetLine(missionId);
            if (line == null)
            {
                return false;
            }

            return line.Type == 1 || line.Type == 40 || line.Type == 44;
        }

        public static bool isGrowTask(int missionId)
        {
            ConfigMissionLine line = singleton.m_missionConfig.GetLine(missionId);
            if (line == null)
            {
                return false;
            }

            return line.Type == 60;
        }

        private static void Toc_player_modify_mission(toc_player_modify_mission data)
        {
            // The server's own deal type is passed on and fire_event is set, so this path moves
            // the counters one mission at a time.
            singleton.ServerSyncMissiondata(data.mission, data.type, fire_event: true);
        }

        /// <summary>
        /// Unknown ids return at once. Status and progress are written into the cached entry before
        /// dealType is checked, so even a del updates the object that is then dropped from the
        /// cache.
        /// </summary>
        public void ServerSyncMissiondata(p_mission_data_toc missionData, string dealType = "add", bool fire_event = false)
        {
            int iMissionId = missionData.id;
            SyncMission mission = GetMission(iMissionId);
            if (mission == null)
            {
                return;
            }

            mission.m_status = (SyncMission.MISSION_STATE)missionData.status;
            mission.m_doneCount = missionData.progress;
            ConfigMissionLine configMissionLine = m_missionConfig.GetLine(iMissionId);
            // On del the id leaves the cache and whichever list its Type selects; List.Remove on
            // an absent id just returns false.
            if (dealType == "del")
            {
                if (m_missionDic.ContainsKey(iMissionId))
                {
                    m_missionDic.Remove(iMissionId);
                }

                if (configMissionLine.Type == 1)
                {
                    if (configMissionLine.EVENT == 0)
                    {
                        m_dailyMissionList.Remove(iMissionId);
                    }
                    else
                    {
                        m_dailyEventMissionList.Remove(iMissionId);
                    }
                }
                else if (configMissionLine.Type == 52 || configMissionLine.Type == 53)
                {
                    m_masterMissionList.Remove(iMissionId);
                }
                else if (configMissionLine.Type == 70)
                {
                    m_quizMissionList.Remove(iMissionId);
                }
                else if (isNewHandTask(iMissionId))
                {
                    m_newHandMissionList.Remove(iMissionId);
                }
                else
                {
                    int heroTaskType = getHeroTaskType(iMissionId);
                    if (heroTaskType > 0 && m_heroTaskDic.ContainsKey(heroTaskType) && m_heroTaskDic[heroTaskType].IndexOf(iMissionId) != -1)
                    {
                        m_heroTaskDic[heroTaskType].Remove(iMissionId);
                    }
                }
            }
            else if (configMissionLine.Type == 1)
            {
                // Type is tested before isNewHandTask, and each branch adds an id only when it is
                // not listed yet, so repeated syncs do not duplicate entries; a Type 1 id is
                // checked against both daily lists, since EVENT decides which one holds it.
                if (m_dailyMissionList.IndexOf(iMissionId) == -1 && m_dailyEventMissionList.IndexOf(iMissionId) == -1)
                {
                    if (configMissionLine.EVENT == 0)
                    {
                        m_dailyMissionList.Add(iMissionId);
                    }
                    else
                    {
                        m_dailyEventMissionList.Add(iMissionId);
                    }
                }
            }
            else if (configMissionLine.Type == 52 || configMissionLine.Type == 53)
            {
                if (m_masterMissionList.IndexOf(iMissionId) == -1)
                {
                    m_masterMissionList.Add(iMissionId);
                }
            }
            else if (configMissionLine.Type == 70)
            {
                if (m_quizMissionList.IndexOf(iMissionId) == -1)
                {
                    m_quizMissionList.Add(iMissionId);
                }
            }
            else if (isNewHandTask(iMissionId))
            {
                if (m_newHandMissionList.IndexOf(iMissionId) == -1)
                {
                    m_newHandMissionList.Add(iMissionId);
                }
            }
            else if (configMissionLine.Type == 43)
            {
                if (m_heroTrainMissionList.IndexOf(iMissionId) == -1)
                {
                    m_heroTrainMissionList.Add(iMissionId);
                }
            }
            else
            {
                int heroTaskType2 = getHeroTaskType(iMissionId);
                if (heroTaskType2 > 0)
                {
                    if (!m_heroTaskDic.ContainsKey(heroTaskType2))
                    {
                        m_heroTaskDic.Add(heroTaskType2, new List<int>());
                    }

                    if (m_heroTaskDic[heroTaskType2].IndexOf(iMissionId) == -1)
                    {
                        m_heroTaskDic[heroTaskType2].Add(iMissionId);
                    }
                }
            }

            // Counters move only for non-del modifications: DONE adds one to the mission's group,
            // GOTREWARD takes one away, and any other status leaves them. For example, a daily
            // mission reported DONE and then GOTREWARD takes reward_DailyTaskNum from 0 to 1 and
            // back to 0.
            if (fire_event && dealType != "del")
            {
                if (mission.m_status == SyncMission.MISSION_STATE.DONE)
                {
                    if (isNewHandTask(iMissionId))
                    {
                        reward_newHandNum++;
                    }
                    else if (isDailyTask(iMissionId))
                    {
                        singleton.reward_DailyTaskNum++;
                    }
                    else if (isGrowTask(iMissionId))
                    {
                        singleton.reward_GrowTaskNum++;
                    }
                    else if (isTrainTask(iMissionId))
                    {
                        singleton.reward_TrainNum++;
                    }
                    else
                    {
                        reward_num++;
                    }
                }
                else if (mission.m_status == SyncMission.MISSION_STATE.GOTREWARD)
                {
                    if (isNewHandTask(iMissionId))
                    {
                        reward_newHandNum--;
                    }
                    else if (isDailyTask(iMissionId))
                    {
                        singleton.reward_DailyTaskNum--;
                    }
                    else if (isGrowTask(iMissionId))
                    {
                        singleton.reward_GrowTaskNum--;
                    }
                    else if (isTrainTask(iMissionId))
                    {
                        singleton.reward_TrainNum--;
                    }
                    else
                    {
                        reward_num--;
                    }
                }

                // The values for 젿.졶 are refreshed from the updated totals.
                if (singleton.reward_newHandNum > 0)
                {
                    젿.졶("NewHandTask", true, true);
                }
                else
                {
                    젿.졶("NewHandTask", false, true);
                }

                젿.졶("DailyTask", (reward_DailyTaskNum > 0), true);
                젿.졶("GrowTask", (reward_GrowTaskNum > 0), true);
                젿.졶("MasterTask", MasterManager.showTaskRewardBubble(iMissionId), true);
                젿.졶("TrainBubble", (singleton.reward_TrainNum > 0), true);
                GameDispatcher.Dispatch("proxy_daily_mission_data_updated");
            }
        }

        /// <summary>
        /// The login payload is not read; only a mission data request is sent.
        /// </summary>
        private void OnMainPlayerJoin(toc_login_select data)
        {
            tos_player_mission_data miss = new tos_player_mission_data();
            NetClient.Send(miss);
        }
    }
}
