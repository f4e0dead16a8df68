/*
 * Shared team constants and config lookups. The hall's opening level is read from ConfigMisc once
 * and cached. The apply and invite cooldowns are fixed numbers of seconds. The recruit interval is
 * read fresh on every call. The class also holds preset notice strings and a lazily built list of
 * score title names.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;


public class TeamDefine
{
    /// <summary>
    /// -1 marks the value as not loaded yet; if the config itself returns -1, the getter reads it
    /// again on every access.
    /// </summary>
    private static int LEVEL_LIMIT_1 = -1;
    public static int LEVEL_LIMIT//开启队伍大厅最低等级
    {
        get
        {
            if (LEVEL_LIMIT_1 == -1)
            {
                LEVEL_LIMIT_1 = ConfigMisc.GetInt("team_hall_open_lv");
            }
            return LEVEL_LIMIT_1;
        }
    }

    /// <summary>
    /// Seconds, compared with differences of Time.realtimeSinceStartup in
    /// PanelTeamList.canApplyThisTeam; CD_INVITE is used the same way in TeamModel.InvitePlayers.
    /// </summary>
    public static float CD_APPLY = 3;

    public static float CD_INVITE = 10;

    //招募间隔时间
    public static int get_recruit_interval()
    {
        return ConfigMisc.GetInt("team_hall_recruit_interval");
    }
    
    //队伍招募常见语句
    public static string[] notice = new string[] {
        "Quick Match for practice",
        "Team up for quests",
        "Pro needed",
        "Waiting for you!"
        };

    static string[] allScoreTitleList = null;
    /// <summary>
    /// An instance method that caches into a static field, so the names are built once, in config
    /// array order, and later config changes are not reflected.
    /// </summary>
    public string[] GetAllScoreTitleList()
    {
        if (allScoreTitleList == null)
        {
            List<TDScoreTitle> tds = new List<TDScoreTitle>(ConfigManager.GetConfig<ConfigScoreTitle>().m_dataArr);
            allScoreTitleList = new string[tds.Count];
            for (int i = 0; i < tds.Count; i++)
            {
                allScoreTitleList[i] = tds[i].Name;
            }
        }
        return allScoreTitleList;
    }

    public static void log(string msg)
    {
        Logger.Log(msg);
    }
}
