using System.Collections.Generic;

public partial class AchieveManager
{
    /// <summary>
    /// Rebuilds the view data from config and m_dicAchievement: per module and team the achievements
    /// shown (chain heads, or those whose pre-achievement is rewarded), the team titles with their
    /// points and pending rewards, the module totals and the titles won per module.
    /// </summary>
    static void InitAchieveData()
    {
        // The builder resets every table and total first, so calling this again replaces the view
        // data instead of adding to it.
        BuildAchieveData(GetSyncAchieve, GetTeamTitle, AddTeamTitle, GetModuleData, m_dicAchievementData, m_dicAchieveTeamTitle, m_dicModuleData,
            m_dicSumModulePoint, m_dicSumModuleGetPoint, m_dicChenghaoByModule, ref m_sumAchievePoint, ref m_sumGetAchievePoint);
    }

    /// <summary>
    /// The rebuild on one player's data (own here, another player's in logic.AchieveManager_2): the lookups and the
    /// tables it fills are that player's.
    /// </summary>
    internal static void BuildAchieveData(System.Func<int, p_achievement> GetSyncAchieve, System.Func<int, int, AchiveTeamTitle> GetTeamTitle,
        System.Action<int, AchiveTeamTitle> AddTeamTitle, System.Func<int, AchieveModuleData> GetModuleData,
        Dictionary<int, Dictionary<int, List<AchivementData>>> m_dicAchievementData, Dictionary<int, List<AchiveTeamTitle>> m_dicAchieveTeamTitle,
        Dictionary<int, AchieveModuleData> m_dicModuleData, Dictionary<int, int> m_dicSumModulePoint, Dictionary<int, int> m_dicSumModuleGetPoint,
        Dictionary<int, List<int>> m_dicChenghaoByModule, ref int m_sumAchievePoint, ref int m_sumGetAchievePoint)
    {
        // Everything below only adds to these tables and totals. Without clearing, each rebuild
        // would count every point a second time.
        m_dicAchievementData.Clear();
        m_dicAchieveTeamTitle.Clear();
        m_dicModuleData.Clear();
        m_dicSumModulePoint.Clear();
        m_dicSumModuleGetPoint.Clear();
        m_dicChenghaoByModule.Clear();
        m_sumAchievePoint = 0;
        m_sumGetAchievePoint = 0;
        ConfigAchievement declore = ConfigManager.GetConfig<ConfigAchievement>();
        for (int i = 0; i < declore.m_dataArr.Length; i++)
        {
            ConfigAchievementLine line = declore.m_dataArr[i];
            p_achievement syncAchieve = GetSyncAchieve(line.ID);
            // An achievement with no synced record counts as not started.
            int stat = syncAchieve != null ? syncAchieve.stat : (int)Achieve_Stat.AS_UN_START;
            // A new (module, team) pair gets its title here. It is added right away so later lines
            // of the same team find it and add to its sums.
            AchiveTeamTitle teamTitle = GetTeamTitle(line.ModuleTag, line.SmallTeamTag);
            if (teamTitle == null)
            {
                teamTitle = new AchiveTeamTitle();
                teamTitle.moduleId = line.ModuleTag;
                teamTitle.teamId = line.SmallTeamTag;
                teamTitle.name = line.TeamTagName;
                AddTeamTitle(line.ModuleTag, teamTitle);
            }
            // The team badge comes from the first line of the team with a nonzero badge.
            if (teamTitle.badge == 0)
                teamTitle.badge = line.Badge;
            // Points are summed for every line, including lines hidden further down because their
            // pre-achievement is not rewarded.
            teamTitle.sumPoint += line.Point;
            m_sumAchievePoint += line.Point;
            // Example: two lines of module 3 worth 10 and 20 give m_dicSumModulePoint[3] = 30.
            m_dicSumModulePoint[line.ModuleTag] = (m_dicSumModulePoint.ContainsKey(line.ModuleTag) ? m_dicSumModulePoint[line.ModuleTag] : 0) + line.Point;
            // Finished but not yet rewarded counts as a pending reward for the team and the
            // module.
            if (stat == (int)Achieve_Stat.AS_FINISHED)
            {
                ++teamTitle.un_get_num;
                ++GetModuleData(line.ModuleTag).un_get_num;
            }
            else if (stat == (int)Achieve_Stat.AS_REWARDED)
            {
                teamTitle.gettedPoint += line.Point;
                m_sumGetAchievePoint += line.Point;
                m_dicSumModuleGetPoint[line.ModuleTag] = (m_dicSumModuleGetPoint.ContainsKey(line.ModuleTag) ? m_dicSumModuleGetPoint[line.ModuleTag] : 0) + line.Point;
                if (line.AchieveType == (int)Achieve_Type.AT_TITLE)
                {
                    if (!m_dicChenghaoByModule.ContainsKey(line.ModuleTag))
                        m_dicChenghaoByModule[line.ModuleTag] = new List<int>();
                    // A title id is added once per rewarded line, so two lines with the same title
                    // put it in the list twice.
                    m_dicChenghaoByModule[line.ModuleTag].Add(line.AchieveTitle);
                }
            }
            // The team list exists before the pre-achievement check, so a team whose lines are all
            // hidden still has an empty list.
            if (!m_dicAchievementData.ContainsKey(line.ModuleTag))
                m_dicAchievementData[line.ModuleTag] = new Dictionary<int, List<AchivementData>>();
            Dictionary<int, List<AchivementData>> dicAchieveTeam = m_dicAchievementData[line.ModuleTag];
            if (!dicAchieveTeam.ContainsKey(line.SmallTeamTag))
                dicAchieveTeam[line.SmallTeamTag] = new List<AchivementData>();
            // A PreAchieve of 0 means the line has no pre-achievement. Otherwise the line is shown
            // only once that achievement is rewarded; a missing record counts as not rewarded.
            if (line.PreAchieve != 0)
            {
                p_achievement preAchieve = GetSyncAchieve(line.PreAchieve);
                if (preAchieve == null || preAchieve.stat != (int)Achieve_Stat.AS_REWARDED)
                    continue;
            }
            AchivementData data = new AchivementData();
            data.id = line.ID;
            data.name = line.Name;
            data.achieveType = (Achieve_Type)line.AchieveType;
            data.desc = line.Desc;
            data.count = line.Count;
            data.gp = line.Point;
            data.achieveTitle = line.AchieveTitle;
            data.achieveIcon = line.AchieveIcon;
            data.preAchieveId = line.PreAchieve;
            data.badge = line.Badge;
            // Progress is 0 when the achievement has no synced record.
            data.finishedCount = syncAchieve != null ? syncAchieve.val : 0;
            data.stat = (Achieve_Stat)stat;
            dicAchieveTeam[line.SmallTeamTag].Add(data);
        }
    }
}
