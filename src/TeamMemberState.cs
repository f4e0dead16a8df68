/*
 * Holds one team member's identity, hero and team data. heroType looks up the hero's config line
 * by heroId and returns its Type, or 0 when no line exists.
 */
using UnityEngine;

public class TeamMemberState
{
    public int uid;
    public int heroId;
    public string name;
    public int level;
    public long playerId;
    public int from;//队伍来源 1 系统匹配 2 自建队伍
    public int teamId; //队伍Id
    public bool upHasTeam;
    public bool isMain;
    public int head_frame;

    public int heroType
    {
        get
        {
            ConfigHeroLine configInfo = ConfigManager.GetConfig<ConfigHero>().GetLine(heroId);
            if (configInfo == null)
            {
                return 0;
            }
            else
            {
                return configInfo.Type;
            }
        }
    }
}
