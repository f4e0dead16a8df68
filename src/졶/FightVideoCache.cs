/*
 * Static state shared by the battle-record screens: the latest history reply, its game type, and
 * the id and flag set when a record is played. It also has helpers that pass the player's honor
 * value to ConfigScoreTitle's 졶 member to get a title entry. Toc_record_history_list stores each
 * reply and refreshes PanelFightVideo only while that panel is open.
 */
using UnityEngine.UI;
using UnityEngine;

namespace 졶
{
    static class FightVideoCache
    {
        static toc_record_history_list m_recordData;
        /// <summary> 当前查看的战斗类型 </summary>
        public static string m_curFightType;
        /// <summary> 战斗视频领取的Id </summary>
        public static long m_fightVideoId;

        public static toc_record_history_list GetRecordData()
        {
            return m_recordData;
        }
        public static TDScoreTitle GetScoreTitle()
        {
            int playerScore = 젟.젮종.honor;
            var cofig = ConfigManager.GetConfig<ConfigScoreTitle>();
            var titleCfg = cofig.졶(playerScore);
            return titleCfg;
        }
        public static string GetScoreTitleName()
        {
            string name = "";
            int playerScore = 젟.젮종.honor;
            var cofig = ConfigManager.GetConfig<ConfigScoreTitle>();
            var titleCfg = cofig.졶(playerScore);
            // A missing title yields an empty name rather than null.
            if (titleCfg != null)
                name = titleCfg.Name;
            return name;
        }
        public static bool m_isPlaying = false;
        public static bool m_extraFlag = false;

        private static void Toc_record_history_list(toc_record_history_list recordData)
        {
            m_recordData = recordData;
            m_curFightType = m_recordData.game_type;
            var p = UIManager.GetPanel<PanelFightVideo>();
            // The reply is stored even when the panel is closed; only the refresh is skipped.
            if (p != null && p.IsOpen())
                p.UpdateViewInfo();
        }
    }

}

public class record_history
{
    public int FightType = 0;
    public int HonorId = 0;
    public int CurPage = 1;
    public int TotalPage = 1;

    internal p_record_history[] RecordList;
}
