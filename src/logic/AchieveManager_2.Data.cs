using System.Collections.Generic;

namespace logic
{
    public partial class AchieveManager_2
    {
        /// <summary>
        /// Rebuilds the view data from config and m_dicAchievement: per module and team the achievements
        /// shown (chain heads, or those whose pre-achievement is rewarded), the team titles with their
        /// points and pending rewards, the module totals and the titles won per module.
        /// </summary>
        static void InitAchieveData()
        {
            AchieveManager.BuildAchieveData(GetSyncAchieve, GetTeamTitle, AddTeamTitle, GetModuleData, m_dicAchievementData, m_dicAchieveTeamTitle, m_dicModuleData,
                m_dicSumModulePoint, m_dicSumModuleGetPoint, m_dicChenghaoByModule, ref m_sumAchievePoint, ref m_sumGetAchievePoint);
        }
    }
}
