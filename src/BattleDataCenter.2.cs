/*
 * Holds the state of the current battle: the role, monster and dig-group lists, the
 * role-to-cluster map, lane and team configs, the per-id attack, defence and life ratio maps, the
 * main camp and the current map. The constructor allocates the lists and subscribes
 * OnBattleRoleChanged to the BattleRoleCharged event. That handler unpacks the event arguments and
 * passes a hero_action to a battle callback. OnRelease unsubscribes, empties and nulls the
 * collections, and resets the flags.
 */
using UnityEngine;
using System.Collections.Generic;
using Hotfire.Event;

public class BattleDataCenter : BaseGameSceneDataCenter
{
    /// <summary>
    /// Forwards to the instance GameCenter holds, so there is no second static copy to keep in
    /// step.
    /// </summary>
    public static BattleDataCenter singleton
    {
        get { return GameCenter.battleDataCenter; }
    }

    
    public bool m_bTrailMatch; 
    
    public bool m_bCrossService; 
    
    public List<GameRoleData> roleDataList;
    
    public List<MonsterData> monsterDatas;
    
    public List<DigGroupData> digGroupDatas;

    
    public Dictionary<long, int> roleId2Cluster;
    
    public LaneConfig laneConfig;
    
    public List<TeamConfig> teamConfigs;
    
    public Dictionary<long, float> Id2Ratio_Atk;
    
    public Dictionary<long, float> Id2Ratio_Dfe;
    
    public Dictionary<long, float> Id2Ratio_Life;

    
    public GameRoleData deathRole;

    private int m_kHeroMainCamp;          

    public long heroMainUid;

    private GameMap m_kGameMap;

    private Protocols.RpcProxySender m_kRpcExecuter;

    
    public BattleDataCenter()
    {
        roleDataList = new List<GameRoleData>();
        monsterDatas = new List<MonsterData>();
        digGroupDatas = new List<DigGroupData>();
        laneConfig = new LaneConfig();
        roleId2Cluster = new Dictionary<long, int>();
        m_kRpcExecuter = GameCenter.instance.GetOrAddComponent<Protocols.RpcProxySender>();
        
        // Paired with the RemoveListener call in OnRelease; without it the event would keep
        // calling this instance after release.
        EventCenter.Register(EventEnum.BattleRoleCharged, OnBattleRoleChanged);
    }

    public bool IsGlobalBossBattle { get; set; }

    public GameMap gameMap
    {
        get { return m_kGameMap; }
        // Releases the previous map only when a different one replaces it: assigning the same map
        // again keeps it, while assigning null releases the old map and leaves none.
        set
        {
            if (m_kGameMap != null && value != m_kGameMap)
            {
                m_kGameMap.Release();
            }
            m_kGameMap = value;
        }
    }

    public int heroId
    {
        get;
        set;
    }

    /// <summary>
    /// Searches the role list by uid, unlike the heroId property, which is only a stored value; it
    /// needs roleDataList to be non-null, which OnRelease undoes.
    /// </summary>
    public int GetHeroId(long uid)
    {
        // Find returns null when no role has this uid, so the default int value is returned then.
        GameRoleData roleData = roleDataList.Find(m => m.uid == uid);
        return roleData != null ? roleData.heroId : default(int);
    }

    public void OnBattleRoleStateChanged(long roleId, RoleState roleState, bool isHeroRole)
    {
        // Main-role changes go to MainRoleRSA and all others to RoleRSA; when the chosen callback
        // is unset, the change is dropped silently.
        var action = isHeroRole ? GlobalBattleParams.singleton.MainRoleRSA : GlobalBattleParams.singleton.RoleRSA; 
        if (action != null)
        {
            hero_action heroAction = new hero_action();
            heroAction.id = roleId;
            heroAction.act = (int)roleState;
            action(heroAction);
        }
    }

    public void OnBattleRoleChanged(params object[] datas)
    {
        // The payload must be exactly a boxed long, RoleState and bool in that order; unboxing a
        // boxed int as long throws InvalidCastException, and fewer than three items throws
        // IndexOutOfRangeException.
        OnBattleRoleStateChanged((long)datas[0], (RoleState)datas[1], (bool)datas[2]);
    }

    public void OnBattleMonsterRoleStateChanged(long monsterId, int monsterType, bool isAlive)
    { 
        
    }

    public int heroMainCamp
    {
        get
        {
            return m_kHeroMainCamp;
        }
        set
        {
            m_kHeroMainCamp = value;
        }
    }

    public int SpecialCountryCampId = -1;
    
    /// <summary>
    /// -1 means no special camp; e.g. setting SpecialCountryCampId to 3 makes this true until it is
    /// set back to -1.
    /// </summary>
    public bool IsSingleTollgate
    {
        get { return SpecialCountryCampId != -1; }
    }

    public void UpdateRoleData(int camp)
    {
        m_kHeroMainCamp = camp;
    }

    public void OnRelease()
    {
        UnRegisterHandler();

        if (roleDataList != null)
        {
            roleDataList.Clear();
            roleDataList = null;
        }
        if (monsterDatas != null)
        {
            monsterDatas.Clear();
            monsterDatas = null;
        }
        if (digGroupDatas != null)
        {
            digGroupDatas.Clear();
            digGroupDatas = null;
        }
        if (laneConfig != null)
        {
            laneConfig.Clear();
            laneConfig = null;
        }
        if (roleId2Cluster != null)
        {
            roleId2Cluster.Clear();
            roleId2Cluster = null;
        }
        m_kHeroMainCamp = 0;
        m_bTrailMatch = false;
        m_bCrossService = false;

        m_kRpcExecuter = null;
        
        EventCenter.RemoveListener(EventEnum.BattleRoleCharged, OnBattleRoleChanged);
    }
}
