/*
 * Holds the client's view of the current match: game state and round, camp scores, the player
 * table, and the controlled hero's camp, config and weapon. Server messages arrive through the
 * Toc_ handlers. These write the fields, some of them as static methods that reach the data
 * through singleton, and then announce changes through GameDispatcher events. The constructor
 * registers the single instance and listens for weapon switches and capture point changes.
 * OnExitBattle removes those listeners, clears the player table and drops singleton, so a new
 * battle needs a new instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 战场数据管理
/// 此类保存这局游戏的当前信息、配置信息、和玩家数据
/// </summary>
public partial class BattleDataCenter
{
    /// <summary>
    /// Set by the constructor and cleared by ExitBattle; the static Toc_ handlers reach all data
    /// through it, so it must be set before they run.
    /// </summary>
    public static BattleDataCenter singleton;

    /// <summary>
    /// 游戏当前状态
    /// </summary>
    public GameState gameState
    {
        private set
        {
            // Logging, clearing and dispatching happen only on a real change, so setting the same
            // state again is silent. Dropped items are cleared only when the new state is Begin.
            if(mGameState != value)
            {
                mGameState = value;
                Logger.Log("gameState = {0}", mGameState);
                
                //当前这一局游戏结束，删除地面武器
                if(mGameState != GameState.Done)
                {
                    if(mGameState == GameState.Begin)
                        SDropItemManager.singleton.ClearDropItems();
                }
                GameDispatcher.Dispatch<GameState>(GameEvent.OW_GAMESTATE_CHANGE, mGameState);
            }
        }

        get { return mGameState; }
    }

    private bool mHeroCollisionAreaZonePoint = false;
    /// <summary>
    /// 英雄是否进入巅峰出生点
    /// </summary>
    public bool inHomeZone
    {
        get
        {
            return mHeroCollisionAreaZonePoint;
        }
        set
        {
            mHeroCollisionAreaZonePoint = value;
        }
    }
    
    /// <summary>
    /// 英雄阵营   1或2
    /// </summary>
    public int heroMainCamp {
        get
        {
            return mHeroMainCamp;
        }
        set
        {
            mHeroMainCamp = value;
        }
    }

    /// <summary>
    /// 敌对阵营  1或者2
    /// </summary>
    public int enemyCamp
    {
        get
        {
            // Any camp other than 1 maps to 1, so after SetMainRoleData(null) sets the camp to 0
            // this reads 1.
            return heroMainCamp == 1
                                    ? 2 : 1;
        }
    }

    /// <summary>
    ///  自己阵营变量
    /// </summary>
    public int attckCamp;

    /// <summary>
    /// 主控英雄ID(是玩家选择的英雄ObjID)
    /// </summary>
    public int heroMainID
    {
        get
        {
            return mHeroMainID;
        }
        set
        {
            mHeroMainID = value;
        }
    }

    /// <summary>
    /// The player's own hero's id, HeroMain's (0 while watching or playing back, when heroMainID follows the watched hero)
    /// </summary>
    public int mainRoleID
    {
        get
        {
            return global::졶.WorldManager.singleton.GetFightId();
        }
    }

    /// <summary>
    /// 选择的英雄TemplateID
    /// </summary>
    public int heroMainCfgID
    {
        get
        {
            return mHeroMainCfgID;
        }
        // Setting the ID also loads the matching hero config line, which keeps heroMainCfg in step
        // with it.
        protected set {
            mHeroMainCfgID = value;
            mHeroMainCfg = SGlobalConfig.hero.GetLine(value);
        }
    }

    /// <summary>
    /// 主控英雄的基础配置
    /// </summary>
    public ConfigHeroLine heroMainCfg
    {
        get
        {
            return mHeroMainCfg;
        }
    }

    ConfigWeaponLine mHeroMainCurWeaponCfg;
    /// <summary>
    /// 玩家的当前武器配置
    /// </summary>
    public ConfigWeaponLine heroMainCurWeaponCfg
    {
        get
        {
            return mHeroMainCurWeaponCfg;
        }
        set
        {
            mHeroMainCurWeaponCfg = value;
        }
    }

    int mLastWin;
    int mHeroMainCamp;
    int mHeroMainID;
    int mHeroMainCfgID;
    ConfigHeroLine mHeroMainCfg;
    /// <summary>
    /// Weapon index, 1 by default; HeroSetCfg resets it to 1 whenever the hero changes.
    /// </summary>
    int mHeroCurWeapon = 1; //英雄当前使用的武器

    /// <summary>
    /// 玩家当前使用的武器
    /// </summary>
    public int heroMainCurWeapon
    {
        get
        {
            return mHeroCurWeapon;
        }
        protected set
        {
            mHeroCurWeapon = value;
        }
    }

    int mFinalWin;
    int mRound;
    GameRoleData mMainRoleData;
    int mHeroClipSize;  //玩家此把枪正在使用的子弹量
    float mRoundTime;
    p_camp_info[] mCampInfos;
    float mGameBeginTime;

    /// <summary>
    /// 玩家是否已选英雄
    /// </summary>
    public bool heroSelected
    {
        get
        {
            // HeroSetCfg ignores IDs of 0 or less, so this stays false until a positive hero ID
            // arrives.
            return mHeroMainCfgID > 0;
        }
    }

    /// <summary>
    /// 这个时间不意味着服务器时间，这个值可能不准
    /// </summary>
    public float gameTime
    {
        get
        {
            // mGameBeginTime is back-dated by the server's elapsed time. If unscaledTime is 100
            // when a round_time of 30 arrives, the start becomes 70, and five seconds later this
            // reads 35.
            return Time.unscaledTime - mGameBeginTime;
        }
    }

    /// <summary>
    /// 设置游戏状态
    /// </summary>
    public void SetGameState(GameState state)
    {
        gameState = state;
    }

    /// <summary>
    /// 游戏状态
    /// </summary>
    GameState mGameState;

    /// <summary>
    /// 上一场的获胜队伍
    /// </summary>
    public int LastWin
    {
        get
        {
            return mLastWin;
        }
        private set
        {
            mLastWin = value;
        }
    }
    /// <summary>
    /// 最终获胜队伍
    /// </summary>
    public int FinalWin
    {
        get
        {
            return mFinalWin;
        }
        private set
        {
            mFinalWin = value;
        }
    }

    /// <summary>
    /// 当前第多少局(从0开始)
    /// </summary>
    public int round
    {
        get
        {
            return mRound;
        }
        private set
        {
            mRound = value;
        }
    }

    /// <summary>
    /// 玩家数据
    /// </summary>
    public Dictionary<long, GameRoleData> playerDic;

    /// <summary>
    /// The role data of the hero a spectator watches; null while none is picked.
    /// </summary>
    internal p_fight_role watchTarget;

    /// <summary>
    /// 英雄数据
    /// </summary>
    public GameRoleData mainRoleData
    {
        get
        {
            return mMainRoleData;
        }
        private set
        {
            mMainRoleData = value;
        }
    }

    /// <summary>
    /// 英雄的生命值上限
    /// </summary>
    public int HeroMaxHp
    {
        get
        {
            // Without a live HeroMain, falls back to the config value for the selected hero.
            if (HeroMain.singleton == null)
                return SGlobalConfig.hero.GetLine(heroMainCfgID).MaxHP;
            else
                return HeroMain.singleton.heroData.MaxLife;
        }
    }

    /// <summary>
    /// 玩家此把枪正在使用的子弹量
    /// </summary>
    public int HeroClipSize
    {
        get
        {
            return mHeroClipSize;
        }
        protected set
        {
            mHeroClipSize = value;
        }
    }

    /// <summary>
    /// 当前局剩余时间
    /// </summary>
    public float RoundTime
    {
        get
        {
            return mRoundTime;
        }
        protected set
        {
            mRoundTime = value;
        }
    }

    /// <summary>
    /// 阵营分数信息
    /// </summary>
    public p_camp_info[] CampInfos {
        get
        {
            return mCampInfos;
        }
        protected set
        {
            mCampInfos = value;
        }
    }

    /// <summary>Whether the point is in overtime, when capturing scores a bonus.</summary>
    public bool isPointBonus;
    public int targertId;
    public ADPointType targertType;
    public int lastRoundMaxTargertId;
    public float lastRoundMaxTargertRate;

    float mStartClientTime;
    public float StartClientTime
    {
        get
        {
            return mStartClientTime;
        }
    }

    public BattleDataCenter()
    {
        // A second instance logs and returns before Init, which leaves its player table null and
        // singleton unchanged.
        if (singleton != null) {
            Logger.Error("BattleDataCenter is a singleton!", null);
            return;
        }
        singleton = this;
        Init();
    }

    void Init()
    {
        mGameState = GameState.None;
        playerDic = new Dictionary<long, GameRoleData>();
        // Both listeners are removed again in ExitBattle using the same method groups.
        GameDispatcher.AddEventListener<int>("weapon_switch", HeroSetWeaponCfg);
        GameDispatcher.AddEventListener<int>("occupy_point_change", OnTargetPointOccupyChange);
    }


    void OnTargetPointOccupyChange(int tid)
    {
        // Stores the new target point ID, then resolves its type from the scene's point list.
        singleton.targertId = tid;
        targertType = GetADTargertType();
    }
    
    /// <summary>
    /// Unregisters before dropping singleton, so no further weapon or capture point event reaches
    /// this instance after exit.
    /// </summary>
    void ExitBattle()
    {
        GameDispatcher.RemoveEventListener<int>("weapon_switch", HeroSetWeaponCfg);
        GameDispatcher.RemoveEventListener<int>("occupy_point_change", OnTargetPointOccupyChange);
        playerDic.Clear();
        singleton = null;
        ChatModel.singleton.Release();
    }

    public void OnExitBattle()
    {
        ExitBattle();
    }

    internal void Toc_fight_enter(toc_fight_enter proto)
    {
        // proto.myid becomes heroMainID, which Toc_fight_game_info later uses to pick the main
        // hero out of the player list.
        heroMainID = proto.myid;
        mStartClientTime = Time.time;
    }

    /// <summary>
    /// 设置英雄数据
    /// </summary>
    internal void SetMainRoleData(p_fight_role proto)
    {
        // mainRoleData is found only when the player is already in playerDic, which is why
        // Toc_fight_game_info adds the entry first. The config is set without raising the
        // hero-changed event, and a null proto resets the camp to 0.
        if (proto != null) {
            heroMainCamp = proto.camp;
            HeroSetCfg(proto.hero_id, false);
            if (playerDic.ContainsKey(proto.id)) {
                mainRoleData = playerDic[proto.id];
            }
            else
            {
                mainRoleData = null;
            }
            
        }else{
            heroMainCamp = 0;
            mainRoleData = null;
        }
    }

    void HeroSetCfg(int cfgID, bool dispatchEvent = true)
    {
        // IDs of 0 or less leave the current hero and weapon untouched.
        if (cfgID <= 0)
            return;
        heroMainCfgID = cfgID;
        // A new hero always starts on weapon index 1.
        HeroSetWeaponCfg(1);

        if(dispatchEvent)
            GameDispatcher.Dispatch(GameEvent.HEROMAIN_HEROID_UPDATE);
    }

    /// <summary>
    /// Also serves as the handler for the weapon_switch event, whose int argument is the weapon
    /// index for the current hero.
    /// </summary>
    void HeroSetWeaponCfg(int index)
    {
        mHeroCurWeapon = index;
        mHeroMainCurWeaponCfg = SGlobalConfig.GetHeroWeaponCfg(heroMainCfgID, index);
    }

    static void Toc_fight_state(toc_fight_state proto)
    {
        // Only the Ready and Begin states back-date the start time, so gameTime counts from the
        // start of those states.
        if (proto.state.state == (int)GameState.Ready || proto.state.state == (int)GameState.Begin)
        {
            singleton.mGameBeginTime = Time.unscaledTime - proto.state.state_time;
        }
        singleton.gameState = (GameState)proto.state.state;
        singleton.round = proto.state.round;
        singleton.attckCamp = proto.state.attack_camp;
        singleton.lastRoundMaxTargertRate = proto.state.max_occupy_rate;
        singleton.lastRoundMaxTargertId = proto.state.max_target_id;
        // Damage records and fight contribution are reset on every state message.
        if (HeroMain.singleton != null && HeroMain.singleton.heroData != null && HeroMain.singleton.heroData.m_BeAttckHarmList != null) {
            HeroMain.singleton.heroData.m_BeAttckHarmList.Clear();
            HeroMain.singleton.heroData.fightContribute = 0.0f;
        }
        
        (Facade.Instance.GamePlayModel as OwPlayModel)?.Toc_fight_state(proto);
        // Dispatches whether or not the state changed; when it did change, the gameState setter
        // has already sent the same event once.
        GameDispatcher.Dispatch<GameState>(GameEvent.OW_GAMESTATE_CHANGE, singleton.gameState);
    }



    public bool IsMyTeamAttack
    {
        get
        {
            // Compares the main hero's camp with the attacking camp that arrives with each state
            // or game info message.
            if (singleton.heroMainCamp == singleton.attckCamp)
                return true;
            return false;
        }
    }

    public int MyTeamScore()
    {
        // Returns the score of the first camp entry that matches the main hero's camp, or 0 when
        // none matches.
        foreach (var item in CampInfos)
        {
            if (item.camp == heroMainCamp)
            {
                return item.score;
            }
        }
        return 0;
    }

    public int EnemyTeamScore()
    {
        // Takes the first camp that is not the main hero's, and returns 0 when every entry belongs
        // to the main hero's camp.
        foreach (var item in CampInfos)
        {
            if (item.camp != heroMainCamp)
            {
                return item.score;
            }
        }
        return 0;
    }

    /// <summary>
    /// 攻防模式自己的阵营类型
    /// </summary>
    /// <returns></returns>
    public int GetMyAttackType()
    {
        // Outside AD rules this is just the camp number; under AD rules 1 means attacking and 2
        // means defending.
        if (global::졶.WorldManager.singleton.GetRuleModel() != RuleModel.AD)
        {
            return singleton.heroMainCamp;
        }
        return IsMyTeamAttack ? 1 : 2;
    }

    /// <summary>
    /// 获取攻方出生区域
    /// </summary>
    /// <returns></returns>
    public int GetAttackHomeZone()
    {
        // targertId is 1-based, and IDs of 0 or below clamp to the first point: targertId 3 reads
        // index 2, and targertId 0 reads index 0. An empty point list yields 0.
        if (global::졶.SceneManager.singleton.m_pointList.Count == 0) return 0;
        return global::졶.SceneManager.singleton.m_pointList[targertId - 1 < 0 ? 0 : targertId - 1].atkBornArea;
    }

    /// <summary>
    /// 获取守方出生区域
    /// </summary>
    /// <returns></returns>
    public int GetDefHomeZone()
    {
        if (global::졶.SceneManager.singleton.m_pointList.Count == 0) return 0;
        return global::졶.SceneManager.singleton.m_pointList[targertId - 1 < 0 ? 0 : targertId - 1].defBornArea;
    }

    /// <summary>
    /// 获取目标点类型
    /// </summary>
    /// <returns></returns>
    public ADPointType GetADTargertType()
    {
        // Uses the same indexing as the home zone lookups; an empty list gives the plain point
        // type.
        if (global::졶.SceneManager.singleton.m_pointList.Count == 0) return ADPointType.point;
        return global::졶.SceneManager.singleton.m_pointList[targertId - 1 < 0 ? 0 : targertId - 1].pointType;
    }

    internal void Toc_fight_game_info(toc_fight_game_info proto)
    {
        // A negative round_time leaves the start time as it was.
        if (proto.round_time >= 0) {
            mGameBeginTime = Time.unscaledTime - proto.round_time;
        }
        attckCamp = proto.state.attack_camp;

        Debug.Log("heroMainCamp = " + heroMainCamp + "attckCamp1 ============================================= " + attckCamp);

        RoundTime = proto.round_time;
        gameState = (GameState)proto.state.state;
        round = proto.state.round;
        CampInfos = proto.camps;

        lastRoundMaxTargertId = proto.state.max_target_id;
        lastRoundMaxTargertRate = proto.state.max_occupy_rate;

        // The player table is rebuilt from the full list each time this message arrives.
        playerDic.Clear();
        foreach (var item in proto.list) {
            playerDic[item.id] = new GameRoleData(item);
            // The table entry is added before SetMainRoleData runs, so that method can find it.
            if (item.id == heroMainID) {
                SetMainRoleData(item);
            }
            else if (item.pid > 0)
            {
                // Other real players (pid above 0) who are neither friends nor already recent are
                // added to the recent list. The list is capped at 20 by dropping the oldest entry
                // at index 0 before adding, so once full the count stays at 20.
                p_friend_data pro = ConvertToFrienData(item);
                if (!FriendModel.IsInRecentList(pro.player_id) && !FriendModel.IsFriend(pro.player_id))
                {
                    if (FriendModel.m_recentPlayer.Count < 20)
                        FriendModel.m_recentPlayer.Add(pro);
                    else
                    {
                        FriendModel.m_recentPlayer.RemoveAt(0);
                        FriendModel.m_recentPlayer.Add(pro);
                    }
                }
            }
        }
        // Dispatched only after the table and the main hero data are complete.
        GameDispatcher.Dispatch(GameEvent.BATTLE_GET_GAME_INFO);
    }

    internal void Toc_fight_change_hero(toc_fight_change_hero proto)
    {
        GameRoleData grd;
        if (playerDic.TryGetValue((long)proto.from, out grd))
        {
            // The team chat notice is sent only for players in the main hero's camp whose old hero
            // config is found and differs from the new one.
            if(grd.camp == heroMainCamp)
            {
                var heros = ConfigManager.GetConfig<ConfigHero>();
                var heroCfg01 = heros.GetLine(grd.heroId);
                var heroCfg02 = heros.GetLine(proto.hero_id);
                if(heroCfg01 != null)
                {
                    if (heroCfg01.ID != heroCfg02.ID)
                    {
                        ChatModel.singleton.AddMessage(new Message(MessageType.Team, 0, "[System]", 0, string.Format("{0} switches to {1} (Used {2} before)", grd.name, heroCfg02.DispName, heroCfg01.DispName)));
                    }
                }
            }

            // The stored hero ID is updated for players in any camp.
            grd.heroId = proto.hero_id;
        }
        else
        {
            Logger.Error("ChangeHero can't find GameRoleData " + proto.from, null);
        }

        // Runs even when the sender was not in playerDic. It reloads the main hero config, resets
        // the weapon to 1 and raises the hero-changed event.
        if (proto.from == heroMainID) {
            HeroSetCfg(proto.hero_id);
        }
    }

    internal void Toc_fight_new_hero(p_fight_role hero)
    {
        // A duplicate ID is only logged, and the new entry replaces the old one.
        if (playerDic.ContainsKey(hero.id))
        {
            Logger.Log("BattleDataCenter AddHero Duplicated! " + hero.id);
        }
        GameRoleData rd = new GameRoleData(hero);
        singleton.playerDic[hero.id] = rd;
        ChatModel.singleton.AddMessage(new Message(
            MessageType.Fight, -1, "[System]"
            , 0, string.Format("[{0}] joined the game", hero.name)));
        GameDispatcher.Dispatch(GameEvent.OW_PLAYER_JOIN, rd);
    }

    public void RemoveHero(int id)
    {
        GameRoleData rd;
        // The int ID widens to the long dictionary key. The leave notice and event are sent only
        // when the player exists.
        if (singleton.playerDic.TryGetValue(id, out rd)) {
            ChatModel.singleton.AddMessage(new Message(
                MessageType.Fight, -1, "[System]"
                , 0, string.Format("[{0}] left the game", rd.name)));
            singleton.playerDic.Remove(id);
            GameDispatcher.Dispatch(GameEvent.OW_PLAYER_LEAVE, id);
        }else {
            Logger.Error("BattleDataCenter RemoveHero hero doesn't exist! " + id);
        }
    }

    static void Toc_fight_game_score(toc_fight_game_score protoGameScore)
    {
        //protoGameScore.camps [0] is 1st camp, 1 is 2nd
        //loop each camps to save win so we can know who won last round
        foreach (var item in singleton.CampInfos)
        {
            foreach (var itemNew in protoGameScore.camps)
            {
                // A camp whose win count rose compared with the stored info won the last round.
                // For example, stored win 2 and new win 3 for camp 1 sets LastWin to 1. If no
                // count rose, LastWin keeps its value.
                if (item.camp == itemNew.camp && item.win < itemNew.win)
                {
                    singleton.LastWin = item.camp;
                }
            }
        }
        // Stored only after the comparison, because the comparison needs the old counts.
        singleton.CampInfos = protoGameScore.camps;
        GameDispatcher.Dispatch(GameEvent.OW_GAME_SCORE_CHANGE);
    }

    static void Toc_fight_actor_die(toc_fight_actor_die proto)
    {
        GameRoleData rd;
        if (singleton.playerDic.TryGetValue(proto.actor_id, out rd)) {
            // The death is stamped with the client-side gameTime, not a server time.
            rd.SetDead(singleton.gameTime);
        }
    }

    static void Toc_fight_revive(toc_fight_revive proto)
    {
        GameRoleData rd;
        if (singleton != null && singleton.playerDic != null && singleton.playerDic.TryGetValue(proto.actor, out rd)) {
            rd.SetAlive();
        }
    }



    /// <summary>
    /// 进入战场时，通知属性心好友的ID信息(展示给队友看的)
    /// </summary>
    /// <param name="proto"></param>
    static void Toc_fight_ideal_friend_show_id(toc_fight_ideal_friend_show_id proto)
    {
        // Ignored when no battle is active; otherwise the list is replaced by a copy of the
        // message's list.
        if (singleton == null) return;
        if (singleton.showfriend_list == null)
            singleton.showfriend_list = new List<ideal_friend_show>();
        singleton.showfriend_list.Clear();
        singleton.showfriend_list = new List<ideal_friend_show>(proto.list);
        
    }
    public List<ideal_friend_show> showfriend_list = new List<ideal_friend_show>();

    /// <summary>
    /// 获取一个玩家设置的专属好友对象(可以为null, 表示他没有或者不想展示给你看)
    /// </summary>
    /// <param name="pid"></param>
    /// <returns></returns>
    public ideal_friend_show GetShowFriend(long pid)
    {
        // Linear search by player ID; returns null when the player has no entry.
        for (int i = 0; i < showfriend_list.Count; i++)
        {
            if (showfriend_list[i].player_id == pid)
            {
                return showfriend_list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Convert the Model from war to friend social model
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    p_friend_data ConvertToFrienData(p_fight_role player)
    {
        p_friend_data f = new p_friend_data();
        f.honor = player.honor;
        f.icon = player.icon;
        f.name = player.name;
        f.level = player.level;
        f.player_id = player.pid;
        // handle is set to 1 and nick_name copies the in-match name, while player_id comes from
        // pid rather than the fight ID.
        f.handle = 1;
        f.nick_name = player.name;
        return f;
    }
}
