/*
 * Per-role battle record copied from a p_fight_role message; its state, death time and power flag
 * change through the setters, and its enemy test reads the main camp of BattleDataCenter.
 */
using UnityEngine;

public class GameRoleData
{
    public long uid;        
    public string name;     
    public int level;       
    public GameRoleState state;
    public float deadTime;
    public int camp;
    public bool isPower;
    public long playerId;
    public int teamId;
    public degree_list[] degreeList;
    internal GameRoleData(p_fight_role role)
    {
        uid = role.id;
        m_kHeroId = role.hero_id;
        name = role.name;
        level = role.level;
        // An int with no named GameRoleState member still casts without error and matches no named
        // state.
        state = (GameRoleState)role.state;
        playerId = role.pid;
        camp = role.camp;
        teamId = role.team_id;
        degreeList = role.hero_degrees;
        icon = role.icon;
        head_frame_id = role.head_frame_id;
        vip_level = role.vip_level;
    }

    public bool isEnemy
    {
        // Evaluated on every read, so it follows changes to the main camp; e.g. camp 2 against
        // main camp 1 gives true.
        get { return camp != BattleDataCenter.singleton.heroMainCamp; }
    }

    public void SetDead(float deadTime)
    {
        this.state = GameRoleState.Die;
        this.deadTime = deadTime;
    }

    /// <summary>
    /// deadTime keeps its last value.
    /// </summary>
    public void SetAlive()
    {
        this.state = GameRoleState.Alive;
    }

    public void SetPower(bool isPower)
    {
        this.isPower = isPower;
    }

    public int icon;
    public int head_frame_id;
    public int vip_level;

    private int m_kHeroId;
    public int heroId
    {
        get
        {
            return m_kHeroId;
        }
        set
        {
            m_kHeroId = value;
        }
    }

    public bool hasbeReported;
}
