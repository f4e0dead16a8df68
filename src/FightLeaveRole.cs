/*
 * A plain data holder for one role's battle details: player, hero, camp, team and level, filled
 * either field by field or through the eight-argument constructor.
 */
using UnityEngine;

public class FightLeaveRole
{
    public int actorId = 0;
    public int lvl = 0;
    public string playerName = null;
    public int heroId = 0;
    public int camp = 0;
    public string heroIcon = null;
    public long playerId = 0;
    public int teamId = 0;
    /// <summary>
    /// Neither constructor sets vip or head_frame_id, so both stay 0 until assigned directly.
    /// </summary>
    public int vip;
    public int head_frame_id;

    public FightLeaveRole()
    {
    }

    public FightLeaveRole(int actorId, int lvl, string playerName, int heroId, int camp, string heroIcon, long playerId, int teamId)
    {
        this.actorId = actorId;
        this.lvl = lvl;
        this.playerName = playerName;
        this.heroId = heroId;
        this.camp = camp;
        this.heroIcon = heroIcon;
        this.playerId = playerId;
        this.teamId = teamId;
    }
}
