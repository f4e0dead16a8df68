/*
 * Keeps the client's view of one fight: every hero and servant, indexed by fight id in m_heroDict
 * and in the same order in m_heroList, plus the ids, rules and timing of the current battle.
 * Server messages arrive in the static Toc_* handlers. These look heroes up through singleton and
 * either call them directly or queue the change through a reused HeroActParam from NextActParam.
 * Toc_fight_enter connects and runs OnEnterGame, which stores ids and rules and starts preloading.
 * OnGameInfo then builds the local main hero, the other heroes and the servants. Update drives
 * live heroes while s_inBattle is set, and OnLeaveBattle releases them all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace 졶 {

public class WorldManager {

  /// <summary>
  /// Assigned by each constructor call. A second construction logs an error but still replaces this
  /// reference, so all static handlers act on the newest instance.
  /// </summary>
  public static WorldManager singleton;

  public WorldManager() {
    if (singleton != null) {
      Logger.Error("WorldManager is a singleton");
    }
    singleton = this;
    // Init is called only from this constructor, so the pool, the broadcast list and the watch and
    // replay manager instances are made once per WorldManager, not on each battle entry.
    Init();
  }

  /// <summary>
  /// Two parallel five-entry arrays: a name and a color at the same index belong together, so
  /// growing one array without the other breaks lookups by that index.
  /// </summary>
  public static string[] campNames = { "Free", "Alliance Force", "Rebel", "Cyborg", "Hider" };
  public static string[] campColors = { "#00d2ff", "#ff8a00", "#00d2ff", "#00d2ff", "#00d2ff" };

  public static int s_defaultIndex = 0x00;
  /// <summary>
  /// Size of the ring of reusable HeroActParam objects handed out by NextActParam.
  /// </summary>
  private const int ACT_PARAM_POOL_SIZE = 200;

  /// <summary>
  /// Time of the latest Toc_fight_move. OnGameInfo sets it to zero, and CheckIdle keeps
  /// rescheduling itself only while it stays at zero.
  /// </summary>
  private float m_lastMoveTime;

  public bool m_flag;

  public List<int> freeHeroes = new List<int>();

  // key: fightId
  private Dictionary<int, HeroBase> m_heroDict = new Dictionary<int, HeroBase>();
  /// <summary>
  /// Mirrors m_heroDict, servants included. AddHero, RemoveHero, AddServant and RemoveServant keep
  /// both collections in step. Update, ClearAllHeroState and the range queries walk this list
  /// rather than the dictionary.
  /// </summary>
  private List<HeroBase> m_heroList = new List<HeroBase>();
  private List<Servant> m_servantList = new List<Servant>();
  public List<string> m_tipList;

  // key: actorId
  private static Dictionary<int, FightLeaveRole> s_leaveRoles = new Dictionary<int, FightLeaveRole>();

  // 待应用的换英雄消息，key：actorId
  private static Dictionary<int, toc_fight_change_hero> s_changeHeroCache = new Dictionary<int, toc_fight_change_hero>();

  /// <summary>
  /// One entry per GameObject hash code, each listing the fight ids registered under it; see
  /// RegisterHeroHash.
  /// </summary>
  private List<HeroHashData> m_heroHashList = new List<HeroHashData>();

  /// <summary>
  /// Static, so values from Toc_player_options outlive a battle; OnLeaveBattle does not clear it.
  /// </summary>
  private static Dictionary<string, int> s_playerOptions = new Dictionary<string, int>();

  private static bool s_inBattle = false;
  private int m_fightId = 0; // my fightid
  private uint m_rhd;
  private uint m_rid;
  private string m_gameRule = ""; // mapRule

  private string m_fightType = ""; // type
  private int m_mapId;
  private int m_actParamIndex = 0;
  /// <summary>
  /// Replaced and filled with 200 instances by Init, so NextActParam can index it without checking
  /// for null or an empty list.
  /// </summary>
  private List<HeroActParam> m_actParamPool = new List<HeroActParam>(ACT_PARAM_POOL_SIZE);
  private int m_gameStartTime;
  /// <summary>
  /// Set in OnGameInfo from a server value in milliseconds. For example, realtimeSinceStartup of
  /// 100 s with a server now of 40000 ms gives 60.
  /// </summary>
  private float m_serverTimeDelta; // local time - server time
  private bool m_heroSelected = false; // 进入后是否选择了英雄
  public p_item[] m_items;

  private List<toc_fight_hero_broadcast> m_broadcastList = new List<toc_fight_hero_broadcast>();

  private global::졟.졟졛 m_playModelFactory;

  private BasePlayModel m_playModel;

  private ConfigGameRuleLine m_gameRuleLine;
  private ConfigMapRuleLine m_mapRuleLine;
  internal p_fight_role[] m_roles;
  internal p_special_actor_toc[] m_specialActors;

  #region LeaveScene
  public class LeaveSceneState {
    public static string network_loss = "network_loss";
    public static string rematch = "rematch";
  }
  #endregion

  /// <summary>
  /// Replaced whenever the local hero dies in Toc_fight_actor_die; ShowKillerMark reads it.
  /// </summary>
  private static HeroBase s_killer; // 击杀你的那个player
  private float m_sceneCloseTime;

  private bool m_isWatch;

  private bool m_isGameOver;

  public int GetMapId() {
    return m_mapId;
  }

  public BasePlayModel GetPlayModel() {
    return m_playModel;
  }

  public float GetSceneCloseTime() {
    return m_sceneCloseTime;
  }

  public void SetSceneCloseTime(float value) {
    m_sceneCloseTime = value;
  }

  public bool IsWatch() {
    return m_isWatch;
  }

  public void SetWatch(bool value) {
    m_isWatch = value;
  }

  public bool HasNoFightId() {
    return m_fightId == 0;
  }
  // 主控角色的阵亡标识（true：阵亡/false：存活）
  private bool m_mainDead;

  private static bool s_rematch; // 重排的标志位

  public bool IsGameOver() {
    return m_isGameOver;
  }

  public void SetGameOver(bool value) {
    m_isGameOver = value;
  }

  public static bool IsRematch() {
    return s_rematch;
  }

  public static void SetRematch(bool value) {
    s_rematch = value;
  }

  // 用于回放观战
  public List<object> GetBroadcastList() {
    // Returns a copy, so callers can walk it while AddBroadcast or RemoveFirstBroadcast change the
    // underlying list.
    return new List<object>(m_broadcastList.ToArray());
  }

  // 用于回放观战
  public void AddBroadcast(object broadcast) {
    // The as cast turns an object of any other type into a null entry instead of throwing.
    m_broadcastList.Add(broadcast as toc_fight_hero_broadcast);
  }

  // 用于回放观战
  public void RemoveFirstBroadcast() {
    // On an empty list this does nothing, so callers may call it without checking the count first.
    if (m_broadcastList.Count > 0) {
      m_broadcastList.RemoveAt(0);
    }
  }

  public void ClearBroadcasts() {
    m_broadcastList.Clear();
  }

  private static Action s_onEnterGameLoaded;

  private static Action s_onMapLoaded;

  // just called once for each Battle, so don't clear related state by leaving out
  private void Init() {

    // Fields set here replace the ones made by the field initializers, so the pool starts with 200
    // fresh entries and index 0.
    m_playModelFactory = new global::졟.졟졛();

    m_tipList = new List<string>();
    m_tipList.Clear();

    m_actParamIndex = 0;
    m_actParamPool = new List<HeroActParam>(ACT_PARAM_POOL_SIZE);
    for (int i = 0; i < ACT_PARAM_POOL_SIZE; i++) {
      m_actParamPool.Add(new HeroActParam());
    }

    m_broadcastList = new List<toc_fight_hero_broadcast>();
    new WatchManager(); // mono 动态创建
    new ReplayManager();
  }

  private HeroActParam NextActParam() {
    // The pool is used round-robin. Index 199 hands out the last entry and wraps to 0, so the
    // 201st call returns the same object as the first. A param is therefore only reliable until
    // 200 more have been taken, when the same instance is filled again.
    HeroActParam result = m_actParamPool[m_actParamIndex];
    m_actParamIndex++;
    if (m_actParamIndex >= m_actParamPool.Count) {
      m_actParamIndex = 0;
    }
    return result;
  }

  // just after leave the Battle
  public void OnLeaveBattle() {
    // Releases every hero with Release(true), servants too because they sit in m_heroList, then
    // empties the collections. s_leaveRoles is static and is cleared here as well.
    m_roles = null;

    // clear data and recycle
    m_heroDict.Clear();
    for (int i = 0; i < m_heroList.Count; i++) {
      m_heroList[i].Release(true);
    }
    m_heroList.Clear();

    m_servantList.Clear();

    m_heroHashList.Clear();
    s_leaveRoles.Clear();
  }

  // 检查闲置
  private void CheckIdle() {
    // Started by OnGameInfo and repeated every 2 seconds while no Toc_fight_move has arrived. The
    // first move stores a non-zero time, and the next check stops rescheduling.
    if (m_lastMoveTime == 0) {
      global::졶.점.졃();
      TimerManager.SetTimeOut(2, CheckIdle);
    }
  }

  // 信息转发
  internal static void Send(tos_base message) {
    // Uses the rhd and rid stored by OnEnterGame, so it needs a constructed singleton and, to
    // carry real values, an earlier battle entry.
    global::졶.점.졶(singleton.m_rhd, singleton.m_rid, message);
  }

  /// <summary>
  /// 预加载（包括：UI、材质、场景）
  /// </summary>
  private List<ResourceItem> GetPreloadResources() {
    // Items are added in this order: head UI prefabs, the shared material and shaders, panel
    // resources, the map scene, rule-specific battle resources, then the map prefabs.
    List<ResourceItem> items = new List<ResourceItem>();

    items.Add(new ResourceItem("UI/Head/headName", EResType.UI));
    items.Add(new ResourceItem("UI/Head/headCD", EResType.UI));
    items.Add(new ResourceItem("UI/Head/headHp", EResType.UI));
    items.Add(new ResourceItem("UI/Head/headCrossWall", EResType.UI));
    items.Add(new ResourceItem("UI/Head/headCrossWallEnemy", EResType.UI));
    items.Add(new ResourceItem("UI/Head/headOccupyPointCrossWall", EResType.UI));
    items.Add(new ResourceItem("UI/Head/headCrossWallDying", EResType.UI));
    items.Add(new ResourceItem("UI/Head/headKiller", EResType.UI));
    items.Add(new ResourceItem("UI/Head/headChat", EResType.UI));
    items.Add(new ResourceItem("UI/Head/GrimReaperBulletPos", EResType.UI));
    items.Add(new ResourceItem("UI/Head/GrimReaperBulletPointCrossWall", EResType.UI));
    items.Add(new ResourceItem("Materials/mat_assistLine", EResType.Material));
    items.Add(new ResourceItem("Shader/Texture", EResType.Shader, 1));
    items.Add(new ResourceItem("Shader/Texture_Banding", EResType.Shader, 1));
    items.Add(new ResourceItem("Shader/Texture_Banding_XRay", EResType.Shader, 1));
    items.Add(new ResourceItem("Shader/Transparent_AlphaSet_OneSide", EResType.Shader, 1));
    items.Add(new ResourceItem("Shader/Texture_Color_FriendHpTip_Alpha", EResType.Shader, 1));

    items.AddRange(new PanelSBattle().GetPreloadRes());
    items.AddRange(new PanelSelectHero().GetPreloadRes());

    items.Add(new ResourceItem("Scenes/map_" + global::졶.젻.젮졌.졨() + "/map_" + global::졶.젻.젮졌.졨(), true));

    // The rule line is set by OnEnterGame before this runs. ReloadMap reuses whatever line is
    // current, and with no line or an empty PreloadRes nothing extra is added.
    if (m_gameRuleLine != null && m_gameRuleLine.PreloadRes.Length > 0) {
      for (int i = 0; i < m_gameRuleLine.PreloadRes.Length; i++) {
        items.Add(new ResourceItem(m_gameRuleLine.PreloadRes[i], EResType.Battle));
      }
    }

    // AssetBundle loading adds one bundled prefab per map. Any other load mode adds the Config,
    // ColliderGroup and Occlusion prefabs one by one.
    if (ResourceManager.m_loadMode == ELoadMode.AssetBundle) {
      // 打包模式
      items.Add(new ResourceItem(string.Format("Scenes/map_{0}/Prefab+Scenes_map_{0}", global::졶.젻.젮졌.졨()), EResType.Battle));
    } else {
      // 编辑器模式
      string[] pathArr = new string[] {
                "Config",
                "ColliderGroup",
                "Occlusion",
            };
      for (int i = 0; i < pathArr.Length; ++i) {
        items.Add(new ResourceItem(string.Format("Scenes/map_{0}/Prefab/{1}", global::졶.젻.젮졌.졨(), pathArr[i]), false));
      }
    }
    return items;
  }

  #region received

  private static void Toc_fight_msg(toc_fight_msg proto) {
    ShowTip(string.Format("Message: {0}", proto.message), Color.cyan);
  }

  private static void Toc_fight_hero_broadcast(toc_fight_hero_broadcast proto) {
    // Only broadcasts whose item id exists in item data are logged and kept for replay; the rest
    // are dropped.
    ConfigItemLine itemRule = ItemDataManager.GetItem(proto.item_id);
    if (itemRule != null) {
      UnityEngine.Debug.LogError(string.Format("player:{0}   item:{1}    title:{2}", proto.actor_id, proto.item_id, proto.broadcast_key_name));

      // 回放
      singleton.m_broadcastList.Add(proto);
    }
  }

  private static void Toc_fight_contribute(toc_fight_contribute proto) {
    HeroBase hero = singleton.GetHero(proto.from);
    if (hero != null) {
      hero.heroData.졶(proto);
    }
  }

  private static void Toc_fight_battle_settle(toc_fight_battle_settle data) {
    // The heal-end event fires only for a positive healing total.
    if (data.cure_sum > 0) {
      GameDispatcher.Dispatch("mainplayer_heal_end");
    }
  }

  // 大厅进入战斗
  private static void Toc_fight_enter(toc_fight_enter proto) {
    global::졶.젟.젮젺 = TimeUtil.GetNowTimeStamp();
    GameNetManager.singleton.ResetUdpTime();
    GameNetManager.singleton.Init();

    singleton.m_broadcastList.Clear(); // 回放
    // canRecord also gates the connection attempt. While a replay is at its Start status, both
    // connecting and recording are skipped, and the method goes straight on to the map check and
    // entering.
    bool canRecord = true;
    if (BattleRecordManager.singleton.isPlaying) {
      // A live battle entered while a replay plays ends the replay; the replay's own enter
      // (sent while it starts) does not connect to a server.
      if (BattleRecordManager.singleton.recordPlayer.status != 战报播放.PlayerStatus.Start) {
        BattleRecordManager.singleton.recordPlayer.End();
      }
      else {
        canRecord = false;
      }
    }

    if (canRecord) {
      // Connects at most three times. A throw on the first or second attempt continues the loop
      // and success breaks out. A throw on the third attempt shows a platform-specific tip and
      // returns before s_inBattle or OnEnterGame are reached.
      var maxTryTimes = 3;
      for (int i = 0; i < maxTryTimes; ++i) {
        try {
          global::졶.점.졟(proto.server_addr, proto.server_port);
        }
        catch (Exception) {
          if (i >= maxTryTimes - 1) {
            string strGoBack = "";
            switch (Driver.m_platform) {
              case EnumPlatform.web:
                strGoBack = "Please refresh the game (F5)";
                break;
              case EnumPlatform.pc:
                strGoBack = "Please restart the game";
                break;
              default:
                strGoBack = "Please log in again";
                break;
            }

            UIManager.ShowTipPanel("Reconnecting failed. " + strGoBack, global::졶.젻.젣);
            return;
          }
          continue;
        }
        break;
      }
      BattleRecordManager.singleton.StartRecord(BattleRecordEnum.HighLights);
    }

    //通知玩家有包外资源缺失，优化资源易缺失导致的崩溃问题
    int mapID = proto.map;
    ConfigMapListLine mapListLine = ConfigManager.GetConfig<ConfigMapList>().GetLine(mapID);
    // Only maps flagged PackageOutside are checked. The light probe path stays empty when the map
    // line names none. A failed CRC check is only reported to the log server, and entering still
    // continues.
    if (mapListLine != null && mapListLine.PackageOutside)
    {
      string mapLogicPath = "Scenes/" + PathHelper.GetBattleScenePath(mapID);
      string prefabPath = PathHelper.GetScenePrefabPath(mapID);
      string lightmapPath = PathHelper.GetLightMapPath(mapID);
      string lightProbePath = "";
      if (!ExtendFuncHelper.IsNullOrEmpty(mapListLine.LightProbe))
        lightProbePath = PathHelper.GetLightProbePath(mapID, mapListLine.LightProbe);

      string[] resArray = { mapLogicPath, prefabPath, lightmapPath, lightProbePath };
      bool result = ResourceManager.CheckOutsideAssetsCrc(resArray);
      if (!result)
      {
        Driver.SendLogServer(2000, "{0}:进入战斗时包外地图资源缺失{1}", TimeUtil.GetNowTime().ToString("yyyy/MM/dd HH:mm:ss"), mapID);
      }
    }

    // Set before OnEnterGame, so Update starts driving heroes as soon as any are created.
    s_inBattle = true;

    singleton.OnEnterGame(proto);
    global::졶.점.졶();
  }

  public RuleModel GetRuleModel() {
    // Checked in order: exact "ow" or "ow_teach" first, then any type containing "team_pvp", and
    // anything else gives AD. Needs a game rule line loaded through singleton.
    if (singleton.GetGameRuleLine().GameType.Equals("ow") || singleton.GetGameRuleLine().GameType.Equals("ow_teach")) {
      return RuleModel.OW;
    }
    else if (singleton.GetGameRuleLine().GameType.Contains("team_pvp")) {
      return RuleModel.TeamPVP;
    }
    else {
      return RuleModel.AD;
    }
  }

  private static void Toc_fight_game_info(toc_fight_game_info proto) {
    singleton.OnGameInfo(proto);
  }

  private static void Toc_player_leave_scene(CDict proto) {
    object value;
    proto.TryGetValue("val", out value);
    // Cleared on every leave and set again only for the rematch reason, so the flag never carries
    // over from an earlier rematch.
    SetRematch(false); //rematch过后退出战场，需要将此标识符置回false
    if (value.ToString() == LeaveSceneState.rematch) {
      SetRematch(true);
    }

    // For a network loss, DoLeaveScene is passed to the tip panel as its callback instead of being
    // run here. Any other reason leaves at once through LeaveScene.
    if (value.ToString() == LeaveSceneState.network_loss) {
      UIManager.ShowTipPanel("You have been kicked out of the battle", DoLeaveScene);
    }
    else {
      LeaveScene();
    }
  }

  public static void LeaveScene() {
    DoLeaveScene();
  }

  private static void DoLeaveScene() {
    // Resets the close countdown and s_inBattle, which stops Update from driving heroes. It then
    // releases the watch and replay managers that OnEnterGame initialised. Heroes are released
    // separately by OnLeaveBattle.
    singleton.SetSceneCloseTime(0f);
    s_inBattle = false;
    WatchManager.singleton.Release();
    ReplayManager.singleton.Release();
    global::졶.젻.젮졌.젎();
  }

  private static void Toc_fight_join(toc_fight_join proto) {
    // A repeated join for a known id releases the old hero before the new one is created, so one
    // id never maps to two live objects.
    if (singleton.GetHeroDict().ContainsKey(proto.role.id)) {
      singleton.RemoveHero(proto.role.id).Release(true);
    }

    singleton.CreateHeroOther(proto.role);
    if (BattleDataCenter.singleton != null) {
      BattleDataCenter.singleton.졶(proto.role);
    }

    p_friend_data player = ToFriendData(proto.role);
    // Players who are friends or already in the recent list are skipped. The list is capped at 20:
    // with 20 entries the oldest, at index 0, is removed before adding, so the count stays at 20.
    if ((!FriendModel.IsInRecentList(player.player_id)) && (!FriendModel.IsFriend(player.player_id))) {
      if (FriendModel.m_recentPlayer.Count < 20) {
        FriendModel.m_recentPlayer.Add(player);
      }
      else {
        FriendModel.m_recentPlayer.RemoveAt(0);
        FriendModel.m_recentPlayer.Add(player);
      }
    }
  }

  private static p_friend_data ToFriendData(p_fight_role role) {
    p_friend_data player = new p_friend_data {
      honor = role.honor,
      icon = role.icon,
      name = role.name,
      level = role.level,
      player_id = role.pid,
      handle = 1,
      nick_name = role.name,
    };
    return player;
  }

  private static void Toc_fight_leave(toc_fight_leave proto) {

    // Before release, the leaving hero's ids, level, name, camp, team and icon are copied into
    // s_leaveRoles. A second leave for the same actor overwrites its entry, and a hero without
    // heroCfg gets no entry.
    HeroBase hero = singleton.RemoveHero(proto.val);

    if (hero != null && hero.heroCfg != null) {
      FightLeaveRole leaveRole = new FightLeaveRole();
      leaveRole.actorId = proto.val;
      leaveRole.heroId = hero.heroCfg.ID;
      leaveRole.lvl = hero.heroData.졟().level;
      leaveRole.playerName = hero.heroData.졟().name;
      leaveRole.camp = hero.heroData.camp;
      leaveRole.heroIcon = hero.heroCfg.Icon;
      leaveRole.playerId = hero.heroData.pid;
      leaveRole.teamId = hero.heroData.졟().team_id;
      if (s_leaveRoles.ContainsKey(leaveRole.actorId))
        s_leaveRoles[leaveRole.actorId] = leaveRole;
      else
        s_leaveRoles.Add(leaveRole.actorId, leaveRole);
    }

    if (BattleDataCenter.singleton != null) {
      BattleDataCenter.singleton.RemoveHero(proto.val);
    }

    if (hero != null) {
      hero.Release(false);
    }
    else {
      Logger.Warning("HeroLeave hero is null. val:" + proto.val);
    }
  }

  private static void Toc_fight_disppart(toc_fight_disppart proto) {
    Logger.Log("Toc_fight_disppart id:{0}, disp:{1}", proto.from, proto.disp_part);
    // A change applies only when Toc_fight_change_hero has already cached one for this actor. The
    // cached message is then removed, so a later disppart with no new change message only runs the
    // empty-parts check.
    if (s_changeHeroCache.ContainsKey(proto.from)) {
      ChangeHero(s_changeHeroCache[proto.from], proto.disp_part);
      s_changeHeroCache.Remove(proto.from);
      if ((HeroMain.singleton != null) && (HeroMain.singleton.heroData.졟().pid == proto.from)) {
        UIManager.HidePanel<PanelSelectHero>();
      }
    }
    if ((proto.disp_part == null) || (proto.disp_part.Length == 0)) {
      Logger.Error("toc_fight_disppart, 没有英雄皮肤：" + proto.from);
    }
  }

  // 皮肤选择带给英雄
  private static void Toc_fight_change_hero(toc_fight_change_hero proto) {
    Logger.Log("Toc_fight_change_hero id:{0}, hero_id:{1}", proto.from, proto.hero_id);
    // Only caches the request, keeping the latest per actor. ChangeHero runs when the matching
    // Toc_fight_disppart brings the display parts.
    if (s_changeHeroCache.ContainsKey(proto.from)) {
      s_changeHeroCache[proto.from] = proto;
    }
    else {
      s_changeHeroCache.Add(proto.from, proto);
    }
  }

  // 切换英雄
  private static void ChangeHero(toc_fight_change_hero proto, string[] dispPart) {
    HeroBase hero = singleton.GetHero(proto.from);
    if (hero != null) {
      var roleData = hero.heroData.졟();
      // Nothing is rebuilt when both the hero id and the display parts already match the role
      // data.
      if ((roleData.hero_id != proto.hero_id) || !GameUtil.ArrayIsEqual(roleData.disp_part, dispPart)) {

        // Before a hero is selected, the hero is simply recreated from the updated role data.
        // After selection, the replacement also gets the old model position and a copy of every
        // life entry. The main hero additionally takes the old hero's position timestamp, so the
        // swap keeps both place and health.
        if (!hero.heroData.heroSelected) {
          roleData.hero_id = proto.hero_id;
          roleData.disp_part = dispPart;

          singleton.RemoveHero(proto.from);
          hero.Release(true);
          if (proto.from == singleton.GetFightId()) {
            hero = singleton.CreateHeroMain(roleData);
          }
          else {
            hero = singleton.CreateHeroOther(roleData);
          }
        }
        else {

          // Position and life values are read before Release, because they come from the old
          // hero's model and data.
          roleData.pos[0] = hero.modelUnit.position.x;
          roleData.pos[1] = hero.modelUnit.position.y;
          roleData.pos[2] = hero.modelUnit.position.z;
          List<LifeInfo> life_info = new List<LifeInfo>();
          for (int i = 0; i < hero.heroData.lifeInfo.Count; ++i) {
            var curLifeInfo = new LifeInfo();
            curLifeInfo.life = hero.heroData.lifeInfo[i].life;
            curLifeInfo.life_max = hero.heroData.lifeInfo[i].life_max;
            curLifeInfo.recover_speed = hero.heroData.lifeInfo[i].recover_speed;
            curLifeInfo.recover_max_speed = hero.heroData.lifeInfo[i].recover_max_speed;

            life_info.Add(curLifeInfo);
          }

          roleData.hero_id = proto.hero_id;
          roleData.disp_part = dispPart;
          singleton.RemoveHero(proto.from);
          hero.Release(true);
          if (proto.from == singleton.GetFightId()) {
            Logger.Log($"<color=#66FF33>【街机】toc_fight_change_hero, heroSelected为true, proto.from == singleton.fightId");
            var newHero = singleton.CreateHeroMain(roleData);
            newHero.SetPosTimeStamp(hero);
            newHero.heroData.InitData_LifeInfo(life_info);
            hero = newHero;
          }

          else {
            hero = singleton.CreateHeroOther(roleData);
            hero.heroData.InitData_LifeInfo(life_info);
          }
        }
      }
    }
    else {
      Logger.Error("Toc_fight_change_hero, 找不到英雄：" + proto.from);
    }

    // The data center and the hero_change event are notified in every case, with hero null when
    // the actor was not found.
    if (BattleDataCenter.singleton != null) {
      BattleDataCenter.singleton.졶(proto);
    }

    GameDispatcher.Dispatch("hero_change", hero);
  }

  private static void Toc_fight_move(toc_fight_move proto) {

    singleton.m_lastMoveTime = Time.timeSinceLevelLoad;

    HeroBase hero = singleton.GetHero(proto.from);
    if (hero != null) {
      // Stores the receive time on the server clock: realtime minus the delta set by OnGameInfo.
      hero.lastRecvUDPTime = Time.realtimeSinceStartup - singleton.GetServerTimeDelta();

      if (hero is HeroMain) {
        var heroMain = hero as HeroMain;
        // Speed arrives scaled by ten, so a moveSpeed of 55 sets 5.5.
        heroMain.modelUnit.heroCtrl.SetBuffpeed(proto.moveSpeed / 10f);
      }

      // Movement reaches the hero through a pooled param; see NextActParam for how long it stays
      // valid.
      HeroActParam param = singleton.NextActParam();
      param.졶(proto);

      hero.졶(param);
    }
  }

  private static void Toc_fight_fixpos(toc_fight_fixpos proto) {

  }

  private static void Toc_fight_fire(toc_fight_fire proto) {
    // Fire from the local player is applied at once through ApplyFire. Other players' fire is
    // queued on their hero through a pooled param.
    if (proto.from == singleton.GetFightId()) {  //mainplayerfire
      ApplyFire(proto);
    }
    else {

      HeroBase hero = singleton.GetHero(proto.from);
      if (hero != null) {
        HeroActParam param = singleton.NextActParam();
        param.졶(proto);

        hero.졶(param);
      }
    }
  }

  private static void Toc_fight_switch_weapon(toc_fight_switch_weapon proto) {
    ApplySwitchWeapon(proto);
  }

  private static void Toc_fight_multi_atk(toc_fight_multi_atk proto) {
    HeroBase hero = singleton.GetHero(proto.from);
    if (hero != null) {
      hero.졶(proto);
    }
  }

  // 渲染用，不用于处理数据
  internal static void ApplyFire(toc_fight_fire proto) {

    //攻击者
    HeroBase curHero = singleton.GetHero(proto.from);
    if (curHero == null) {
      return;
    }
    //当前角色执行开火
    if (proto.from != 0 && proto.from != singleton.GetFightId() && curHero.heroData.alive) {
      curHero.졶(proto);
    }

    //遍历子弹命中信息
    foreach (p_hit_info_toc hitInfo in proto.hitList) {
      if (hitInfo.life < 0) continue;  //非正常伤害

      HeroBase defender = singleton.GetHero(hitInfo.actorId);
      if (defender == null) continue;  //未找到已命中角色
      HeroBeHitParam hitParam = new HeroBeHitParam() {
        attacker = curHero,
        hitPos = proto.hitPos,
        졵졶 = hitInfo,
        bulletId = proto.bullet_id,
      };

      //判定被击中的角色，是否是本地角色
      int preLife = 0;
      if (defender.heroData != null) {
        // Computed before Proto_Behit, which may change CurLife. CurLife 100 and a hit life of 70
        // give 30, so mainplayer_be_hit fires. A hit life of 100 or more gives 0 or less and skips
        // it.
        preLife = defender.heroData.CurLife - (int)hitInfo.life;
      }

      defender.Proto_Behit(hitParam);

      // A local defender gets hit-direction feedback. Otherwise, a hit made by the local attacker
      // raises mainplayer_attack.
      if (defender.isHeroMain) {
        //普通命中，命中反馈准星
        Vector3 firePos = HeroActParam.졶(proto.firePos);
        Vector3 val = (firePos - proto.hitPos);
        val.Normalize();
        GameDispatcher.Dispatch<int, Vector3>("mainplayer_hit_back", proto.bullet_id, firePos);

        if (preLife > 0) {
          GameDispatcher.Dispatch("mainplayer_be_hit", proto.bullet_id);
        }
      }
      else if (curHero.isHeroMain) {
        GameDispatcher.Dispatch("mainplayer_attack", proto.bullet_id);
      }
    }
  }

  /// <summary>
  /// 开始蓄力
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_poweron(toc_fight_poweron proto) {
    int fightId = proto.from;

    // Skips id 0 and the local player. While watching, GetFightId is 0, so only id 0 is skipped.
    // The hero also needs a loaded model and must not be released.
    if (fightId == 0 || fightId == singleton.GetFightId()) { //自己释放的技能在本地进行播放，其他玩家的技能才播放服务器同步下来的技能信息
      return;
    }

    HeroBase hero = singleton.GetHero(fightId);

    if (hero != null && hero.modelUnit.modelLoaded && !hero.released) {
      hero.modelUnit.aniCtrl.졶("poweron", true);
      hero.PlaySoundFx("banzang_xuli", hero.heroData.alive);
      var shanzoSkillMgr = hero.skillMgr as SHanzoSkillManager;
      if (shanzoSkillMgr != null) {
        shanzoSkillMgr.젓();
        shanzoSkillMgr.졶(proto.timeStamp);
      }
    }
  }

  /// <summary>
  /// 结束蓄力（发射）
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_poweroff(toc_fight_poweroff proto) {
    int fightId = proto.from;
    if (fightId == 0 || fightId == singleton.GetFightId()) {
      return;
    }

    HeroBase hero = singleton.GetHero(fightId);
    if (hero != null && hero.modelUnit.modelLoaded && !hero.released) {
      hero.modelUnit.aniCtrl.졶("poweron", false);
      var shanzoSkillMgr = hero.skillMgr as SHanzoSkillManager;
      if (shanzoSkillMgr != null) {
        shanzoSkillMgr.졟(proto.timeStamp);
      }

      // The end of the charge is replayed as an ordinary attack with index 0, carrying the charge
      // message's pose, direction and bullet id.
      toc_fight_atk atk_msg = new toc_fight_atk {
        firePose = proto.firePose,
        fireDir = proto.fireDir,
        index = 0,
        bullet_id = proto.bullet_id
      };
      hero.졶(atk_msg);
    }
  }


  private static void Toc_fight_hit(toc_fight_hit proto) {

    HeroBase attacker = singleton.GetHero(proto.from);

    //检查子弹的命中列表
    foreach (p_hit_info_toc hitInfo in proto.hitList) {
      // Entries with negative life are skipped. The attacker may be null, and each use of it below
      // is checked.
      if (hitInfo.life < 0) continue;     //非正常伤害

      HeroBase defender = singleton.GetHero(hitInfo.actorId);
      if (defender != null) {
        HeroBeHitParam hitParam = new HeroBeHitParam() {
          졵졶 = hitInfo,
          attacker = attacker,
          hitPos = proto.fromPos,
          bulletId = proto.bullet_id,
        };

        // Any negative attack index is normalised to -1.
        if (proto.atkIdx >= 0) {
          hitParam.atkIdx = proto.atkIdx;
        }
        else {
          hitParam.atkIdx = -1;
        }

        var preLife = 0;
        if (defender.heroData != null) {
          preLife = defender.heroData.CurLife - (int)hitInfo.life;
        }

        defender.Proto_Behit(hitParam);

        if (defender.isHeroMain) {
          GameDispatcher.Dispatch("mainplayer_hit_back", proto.bullet_id, proto.fromPos);
          if (preLife > 0) {
            GameDispatcher.Dispatch("mainplayer_be_hit", proto.bullet_id);
          }
        }
        // For bullet 1202, the defender is pulled unless it has buff 10072 or is a servant. In
        // those cases the attacker's HookSkill swings with no target and completes at once;
        // otherwise it swings at the defender.
        if (proto.bullet_id == 1202) //chumo technology
        {
          //免疫debuff的玩家不会被拉动
          if (!defender.HasBuff(10072) && !(defender is Servant)) {
            defender.DealHook(attacker);
          }
          if (attacker != null) {
            var swingSkill = attacker.skillMgr.GetSkill<HookSkill>();
            if (swingSkill != null) {
              //绳索技能不对免疫debuff的玩家造成伤害,但镜头会拉过去
              if (defender.HasBuff(10072) || (defender is Servant)) {
                swingSkill.DoSwingSkill(null);
                swingSkill.CompleteSkill();
              }
              else {
                swingSkill.DoSwingSkill(defender);
              }
            }
          }
        }
      }
      // Runs for every entry with life not below zero, outside the defender check. An attacker
      // with config id 1007 reflects on any bullet except 704, and is given whatever hero the
      // lookup returned.
      if (attacker != null && attacker.heroCfg.ID == 1007 && proto.bullet_id != 704) {
        attacker.DealReflect(defender);
      }
    }

    // The drag event fires only for bullet 809 from an enemy attacker, once per message rather
    // than once per hit.
    if (attacker != null && attacker.isEnemy && proto.bullet_id == 809) {
      GameDispatcher.Dispatch("mainplayer_Drag", proto.bullet_id, proto.fromPos);
    }

    // A 1202 shot with no hit entries ends the swing with no target.
    if (proto.bullet_id == 1202 && attacker != null) {
      var hookSkill = attacker.skillMgr.GetSkill<HookSkill>();
      if (hookSkill != null && (proto.hitList == null || proto.hitList.Length == 0)) {
        hookSkill.DoSwingSkill(null);
        hookSkill.CompleteSkill();
      }
    }
  }

  private static void Toc_fight_atk(toc_fight_atk proto) {
    HeroBase hero = singleton.GetHero(proto.from);
    // Remote heroes replay the attack, and every unreleased hero, the local one included, updates
    // its cooldown. The int cast applies before the division, so a TimeCD of 2500 gives 2 and 999
    // gives 0.
    if (proto.from != 0 && hero != null && !hero.released && hero.isHeroMain == false) {
      hero.졶(proto);
    }
    if (proto.from != 0 && hero != null && !hero.released)
    {
      var bulletRule = ConfigManager.GetConfig<ConfigBullet>().GetLine(proto.bullet_id);
      hero.UpdateSkillCd(proto.bullet_id, (int)bulletRule.TimeCD / 1000);
    }
  }

  private static void Toc_fight_reload(toc_fight_reload proto) {
    int fightId = proto.from;
    // Own and id-0 reloads are skipped; other reloads are queued through a pooled param.
    // ApplyReload below handles the non-render update the same way.
    if (fightId == 0 || fightId == singleton.GetFightId()) {
      return;
    }

    HeroBase hero = singleton.GetHero(fightId);

    if (hero != null) {
      HeroActParam param = singleton.NextActParam();
      param.졶(proto);
      hero.졶(param);
    }
  }

  /// <summary>
  /// 换弹的非渲染数据更新（渲染数据在HeroActParam）
  /// </summary>
  /// <param name="proto"></param>
  internal static void ApplyReload(toc_fight_reload proto) {
    int fightId = proto.from;
    if (fightId == 0 || fightId == singleton.GetFightId()) {
      return;
    }

    HeroBase hero = singleton.GetHero(fightId);

    if (hero != null) {
      hero.졶(proto);
    }
  }

  /// <summary>
  /// 切枪的非渲染数据更新（渲染数据在HeroActParam）
  /// </summary>
  /// <param name="proto"></param>
  internal static void ApplySwitchWeapon(toc_fight_switch_weapon proto) {
    int fightId = proto.from;
    // Same own-id filter as ApplyReload; the switch event lets listeners refresh the other hero's
    // weapon.
    if (fightId == 0 || fightId == singleton.GetFightId()) {
      return;
    }

    HeroBase hero = singleton.GetHero(fightId);

    if (hero != null) {
      hero.졶(proto);
      GameDispatcher.Dispatch("hero_other_switch_weapon", hero);
    }
  }

  private static void Toc_fight_crouch(toc_fight_crouch proto) {
    int fightId = proto.from;
    // Crouch and stand are only replayed for other players; the local hero handles its own.
    if (fightId == 0 || fightId == singleton.GetFightId()) {
      return;
    }

    HeroBase hero = singleton.GetHero(fightId);
    if (hero != null) {
      hero.Proto_Crouch();
    }
  }

  private static void Toc_fight_stand(toc_fight_stand proto) {
    int fightId = proto.from;
    if (fightId == 0 || fightId == singleton.GetFightId()) {
      return;
    }

    HeroBase hero = singleton.GetHero(fightId);
    if (hero != null) {
      hero.Proto_Stand();
    }
  }

  /// <summary>
  /// 其他玩家buffer列表变化
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_actorstate(toc_fight_actorstate proto) {
    foreach (var l in proto.list) {
      HeroBase hero = singleton.GetHero(l.id);
      // Released or unknown heroes are skipped; the buffs and invulnerability end time are
      // replaced wholesale.
      if (hero == null || hero.released)
        continue;
      hero.SetBuff(l.buff_list);
      hero.GodTime = l.god_end;
    }
  }

  /// <summary>
  /// 为红蓝队重分配角色
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_actors_camp(toc_fight_actors_camp proto) {
    var campInfoData = proto.list;
    // The first pass updates only the local main hero, stopping at the first match. The second
    // pass gives every other live hero its camp from the list, or keeps its current camp when the
    // list omits it.
    for (int i = 0; i < campInfoData.Length; i++) {
      HeroBase curHero = singleton.GetHero(campInfoData[i].actor_id);
      if (curHero != null && !curHero.released) {
        if (curHero.isHeroMain) {
          if (BattleDataCenter.singleton.playerDic.ContainsKey(curHero.id)) {
            BattleDataCenter.singleton.playerDic[curHero.id].camp = campInfoData[i].camp;
          }
          curHero.SetCamp(campInfoData[i].camp);
          GameDispatcher.Dispatch("hero_change", curHero);
          break;
        }
      }
    }

    var heros = singleton.GetHeroList();
    for (int i = 0; i < heros.Count; i++) {
      HeroBase curHero = heros[i];
      if (curHero != null && !curHero.released && !curHero.isHeroMain) {
        int changesCamp = curHero.heroData.camp;
        for (int j = 0; j < campInfoData.Length; j++) {
          if (campInfoData[j].actor_id == curHero.id) {
            BattleDataCenter.singleton.playerDic[curHero.id].camp = campInfoData[j].camp;
            changesCamp = campInfoData[j].camp;
            break;
          }
        }
        curHero.SetCamp(changesCamp);
      }
    }
    // Dispatched once after both passes, so listeners see the complete new camp layout.
    GameDispatcher.Dispatch("battle_camp_change");
  }

  /// <summary>
  /// 玩家死亡
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_actor_die(toc_fight_actor_die proto) {
    HeroBase die = singleton.GetHero(proto.actor_id);
    // A repeated death with the same timestamp is ignored, so a duplicated message does not replay
    // the death.
    if (die == null || die.dieTimeStamp == proto.timeStamp)
      return;

    die.dieTimeStamp = proto.timeStamp;
    die.reviveTime = proto.revive_time;

    HeroBase killer = singleton.GetHero(proto.killer);

    // The mark on the previous killer is hidden before s_killer is replaced.
    if (die.isHeroMain) {
      ShowKillerMark(false);
      s_killer = killer;
    }
    GameDispatcher.Dispatch("player_killed", killer, die);

    HeroDieParam param = new HeroDieParam {
      졈졤 = proto,
      killer = killer,
      diePos = die.position,
      killerPos = killer != null ? killer.position : Vector3.zero,
    };
    die.Proto_Die(param);

    if (killer != null && killer.isHeroMain) {
      killer.Proto_Kill(param);

      string countinuKill = "CountinuKill";
      string totalKill = "TotalKill";
      var eventList = new[] {
                countinuKill,
                totalKill
            };
      var numList = new[] {
                killer.heroData.CountinuKillNum,
                killer.heroData.TotalKillNum
            };
      GameDispatcher.Dispatch("proxy_player_fight_achieve", eventList, numList);

      // TuanMie is reported when every non-servant hero in another camp than the local hero is
      // dead after this kill. The same kill counts are sent with it.
      bool isKillAll = true;
      foreach (var hero in singleton.GetHeroDict().Values) {
        if (hero.isServant)
          continue;

        if (hero.heroData.camp != HeroMain.singleton.heroData.camp && hero.heroData.alive) {
          isKillAll = false;
          break;
        }
      }
      if (isKillAll) {
        eventList = new[]
        {
                    "TuanMie"
                };
        GameDispatcher.Dispatch("proxy_player_fight_achieve", eventList, numList);
      }

    }
  }

  /// <summary>
  /// 复活
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_revive(toc_fight_revive proto) {
    HeroBase hero = singleton.GetHero(proto.actor);
    if (hero != null) {
      hero.Proto_Revive(new HeroReviveParam {
        pos = VectorHelper.ToVector3(proto.pos),
        rot = HeroData.GetRot(proto.pos),
      });
      GameDispatcher.Dispatch("player_revive", hero);


      // The helper tip appears only when the revived actor is the local hero and a positive helper
      // id resolves to a hero with data.
      if (proto.helper_id > 0 && HeroMain.singleton != null && proto.actor == HeroMain.singleton.id) {
        HeroBase helper = singleton.GetHero(proto.helper_id);
        if (helper != null && helper.heroData != null)
          젌.졶().졶(string.Format("Revived by <color=#53E8D6>{0}</color>", helper.heroData.졟().name), new Vector4(), new Vector2(), 3, 1f);
      }
    }
  }

  /// <summary>
  /// 複數玩家 復活 同時通知
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_actors_revive(toc_fight_actors_revive proto) {
    foreach (var revive_proto in proto.list) {
      HeroBase hero = singleton.GetHero(revive_proto.actor_id);
      if (hero != null) {
        hero.Proto_Revive(new HeroReviveParam {
          pos = VectorHelper.ToVector3(revive_proto.pos),
          rot = HeroData.GetRot(revive_proto.pos),
        });
        GameDispatcher.Dispatch("player_revive", hero);
      }
    }
  }

  public static void ShowKillerMark(bool show) {
    // Only a living remote killer with a TV model unit shows or hides the mark; any other killer
    // is left alone.
    if (s_killer != null
      && s_killer is HeroOther
      && s_killer.modelUnitType == EModelUnitType.TV
      && s_killer.modelUnit != null
      && s_killer.heroData.alive) {
      (s_killer as HeroOther).modelUnitTV.ShowHeadCrossWallEnemyKillerUI(show);
      (s_killer as HeroOther).modelUnitTV.ShowSkillerBanding(show);
    }
  }

  private static void Toc_fight_actor_life(toc_fight_actor_life proto) {
    HeroBase hero = singleton.GetHero(proto.from);
    if (hero == null) {
      Logger.Warning("---------------------英雄为空");
      return;
    }
    // Add-life speed goes to heroData when present, otherwise to servantData for servants. The
    // life info is forwarded either way.
    if (hero.heroData != null)
      hero.heroData.TotalAddLifeSpeed = proto.add_life_speed;
    else if (hero.isServant)
      (hero as Servant).servantData.TotalAddLifeSpeed = proto.add_life_speed;
    hero.졶(proto.life_info);
  }

  private static void Toc_fight_set_power(toc_fight_set_power proto) {
    // Every list entry whose id matches receives the power, so a duplicated id updates each copy.
    if (HeroMain.singleton != null) {
      if (proto.from == HeroMain.singleton.id) {
        HeroMain.singleton.Proto_Power(proto.power);
      }
      else {
        for (int i = 0; i < singleton.GetHeroList().Count; i++) {
          if (singleton.GetHeroList()[i].id == proto.from) {
            singleton.GetHeroList()[i].Proto_Power(proto.power);
          }
        }
      }
    }
    else {
      for (int i = 0; i < singleton.GetHeroList().Count; i++) {
        if (singleton.GetHeroList()[i].id == proto.from) {
          singleton.GetHeroList()[i].Proto_Power(proto.power);
        }
      }
    }
  }

  private static void Toc_fight_actor_energy(toc_fight_actor_energy proto) {
    HeroBase hero = singleton.GetHero(proto.actor);
    if (hero != null) {
      hero.Proto_Energy(proto.energy);
      // The energy event fires for the first-view hero, or for the hero the spectator is currently
      // watching.
      if (hero.isFV) {
        GameDispatcher.Dispatch("hero_main_energy_change", proto.energy);
      }
      else if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.id == hero.id) {
        GameDispatcher.Dispatch("hero_main_energy_change", proto.energy);
      }
    }
  }

  private static void Toc_fight_actor_buff_list(toc_fight_actor_buff_list proto) //技能解锁buffer
  {
    HeroBase target = singleton.GetHero(proto.id);
    if (target == null) {
      return;
    }

    int kPlayerHeartBuffId = 10091;
    int kPlayerVulnerableBuffId = 10113;
    bool heartExist = false;
    bool vulnerableExist = false;    //  for proj5V5v3 feature
    // Entries without a giver id are skipped entirely, so they also do not count as present for
    // the loss checks below.
    for (int i = 0; i < proto.buff_list.Length; ++i) {
      if (proto.buff_list[i] == null || proto.buff_list[i].from_ids == null || proto.buff_list[i].from_ids.Length == 0)
        continue;

      HeroBase giver = singleton.GetHero(proto.buff_list[i].from_ids[0]);

      if (proto.buff_list[i].buff_id == kPlayerHeartBuffId) {
        heartExist = true;
        // Gain tips fire only when the buff is new to the target, which needs HasBuff to see the
        // old state; that is why SetBuff runs last.
        if (giver != null && !target.HasBuff(kPlayerHeartBuffId)) {
          if (target.isHeroMain)
            GameDispatcher.Dispatch<string>("ui_show_tip", string.Format("Received <color=#00d2ff>{0}</color>'s <color=#00d2ff>Heart</color>", giver.heroData.졟().name));
          if (giver.isHeroMain)
            GameDispatcher.Dispatch<string>("ui_show_tip", "<color=#00d2ff>Heart</color> activated");
        }
      }
      else if (proto.buff_list[i].buff_id == kPlayerVulnerableBuffId) {
        vulnerableExist = true;
        if (giver != null && !target.HasBuff(kPlayerVulnerableBuffId)) {
          if (target.isHeroMain)
            GameDispatcher.Dispatch<string>("ui_show_tip", string.Format("Receive <color=#f64440>Vulnerable</color> from <color=#f64440>{0}</color>", giver.heroData.졟().name));
          if (giver.isHeroMain)
            GameDispatcher.Dispatch<string>("ui_show_tip", "<color=#f64440>Vulnerable</color> in effect");
        }
      }
    }

    // Loss tips go only to the local hero, comparing the new list with the old buffs. At most one
    // fires per message, and heart is checked first.
    if (target.isHeroMain) {
      if (!heartExist && target.HasBuff(kPlayerHeartBuffId))
        GameDispatcher.Dispatch<string>("ui_show_tip", "<color=#00d2ff>Heart</color> invalid");
      else if (!vulnerableExist && target.HasBuff(kPlayerVulnerableBuffId))
        GameDispatcher.Dispatch<string>("ui_show_tip", "<color=#f64440>Vulnerable</color> expired");
    }

    target.SetBuff(proto.buff_list);
  }

  /// <summary>
  /// 复活无敌时间结束
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_actor_god_end(toc_fight_actor_god_end proto) {
    HeroBase hero = singleton.GetHero(proto.id);
    if (hero == null) {
      return;
    }

    hero.GodTime = proto.god_end;
  }

  /// <summary>
  /// 更改位置
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_actor_pos(toc_fight_actor_pos proto) {
    HeroBase hero = singleton.GetHero(proto.id);
    if (hero == null) {
      return;
    }

    // A hero with buff 10121 ignores server position corrections.
    if (hero.HasBuff(10121)) {
      return;
    }
    hero.SetPosNow(new Vector3(proto.pos[0], proto.pos[1], proto.pos[2]));
  }

  /// <summary>
  /// 道具状态更新
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_scene_items(toc_fight_scene_items proto) {
    // Both scene item messages are passed on unchanged.
    global::졶.젻.젮졌.Toc_ShowSceneItems(proto);
  }

  /// <summary>
  /// 更新道具状态
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_total_scene_items(toc_fight_total_scene_items proto) {
    global::졶.젻.젮졌.Toc_TotalSceneItems(proto);
  }

  /// <summary>
  /// 넉백
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_weapon_motion(toc_fight_weapon_motion proto) {
    int actorId = proto.from;
    HeroBase hero = singleton.GetHero(actorId);
    if (hero == null) {
      Logger.Error("Toc_fight_weapon_motion, Can't get hero, id " + actorId);
      return;
    }
    // Knockback and the add and delete motion messages are queued through a pooled param. The
    // Apply* counterparts act directly and also skip released heroes.
    HeroActParam param = singleton.NextActParam();
    param.졶(proto);
    hero.졶(param);
  }

  private static void Toc_fight_add_motion(toc_fight_add_motion proto) {
    int actorId = proto.from;
    HeroBase hero = singleton.GetHero(actorId);
    if (hero == null) {
      Logger.Error("Toc_fight_add_motion, Can't get hero, id " + actorId);
      return;
    }
    HeroActParam param = singleton.NextActParam();
    param.졶(proto);
    hero.졶(param);
  }

  private static void Toc_fight_del_motion(toc_fight_del_motion proto) {
    int actorId = proto.from;
    HeroBase hero = singleton.GetHero(actorId);
    if (hero == null) {
      Logger.Error("Toc_fight_del_motion, Can't get hero, id " + actorId);
      return;
    }
    HeroActParam param = singleton.NextActParam();
    param.졶(proto);
    hero.졶(param);
  }

  internal static void ApplyWeaponMotion(toc_fight_weapon_motion proto) {
    int actorId = proto.from;
    HeroBase hero = singleton.GetHero(actorId);
    if (hero == null || hero.released) {
      return;
    }
    hero.졶(proto);
  }
  internal static void ApplyAddMotion(toc_fight_add_motion proto) {
    int actorId = proto.from;
    HeroBase hero = singleton.GetHero(actorId);
    if (hero == null || hero.released) {
      return;
    }
    hero.졶(proto);
  }
  internal static void ApplyDelMotion(toc_fight_del_motion proto) {
    int actorId = proto.from;
    HeroBase hero = singleton.GetHero(actorId);
    if (hero == null || hero.released) {
      return;
    }
    hero.졶(proto);
  }

  internal static void ApplyCancelSkill(toc_fight_cancel_skill proto) {
    int fightId = proto.from;
    // Cancelled skills from id 0 or the local player are ignored.
    if (fightId == 0 || fightId == singleton.GetFightId()) {
      return;
    }

    HeroBase hero = singleton.GetHero(fightId);

    if (hero != null) {
      hero.졶(proto);
    }
  }

  /// <summary>
  /// 一体现技能使用效果
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_use_skill(toc_fight_use_skill proto) {
    int fightId = proto.from; // 使用技能对应的玩家
    HeroBase hero = singleton.GetHero(fightId);
    if (hero == null) {
      Logger.Error("Toc_fight_use_skill, Can't get player, id " + fightId);
      return;
    }
    // A missing hero is logged as an error, and the message is dropped.
    hero.졶(proto);
  }

  /// <summary>
  /// 天使技能使用
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_chant_skill(toc_fight_chant_skill proto) {
    int fightId = proto.from; // 使用技能对应的玩家
    HeroBase hero = singleton.GetHero(fightId);
    if (hero == null) {
      Logger.Error("Toc_fight_use_skill, Can't get player, id " + fightId);
      return;
    }
    hero.졶(proto);
  }

  public HeroBase GetHeroByPid(long pid) {
    // Scans the dictionary by heroData pid. GetHeroInListByPid below scans the list by role data
    // pid instead.
    foreach (var hero in singleton.GetHeroDict().Values) {
      if (hero != null && hero.heroData != null && hero.heroData.pid == pid) {
        return hero;
      }
    }
    return null;
  }

  private static void Toc_fight_change_role(toc_fight_change_role proto) {
  }

  private static void Toc_fight_game_start_time(toc_fight_game_start_time proto) {
    if (Logger.IsShowLog)
      Logger.Log("Toc_fight_game_start_time  lefttime=" + (proto.time - TimeUtil.GetNowTimeStamp()));
    // Only a start time still in the future is stored and announced.
    if (proto.time > TimeUtil.GetNowTimeStamp()) {
      singleton.SetGameStartTime(proto.time);
      if (BattleNoticeManager.Instance != null)
        BattleNoticeManager.Instance.PlayGameStartNotice();
    }
  }

  private static void Toc_fight_wait_time(toc_fight_wait_time proto) {
    Logger.Log("Toc_fight_wait_time  lefttime=" + proto.time);

    if (proto.time > 0) {
      // The relative wait becomes an absolute time: a wait of 15 at timestamp 1000 stores 1015. A
      // wait of 0 or less is ignored.
      singleton.SetGameStartTime(proto.time + TimeUtil.GetNowTimeStamp());
      if (BattleNoticeManager.Instance != null)
        BattleNoticeManager.Instance.PlayGameStartNotice();
    }
  }

  private static void Toc_fight_role_select_list(toc_fight_role_select_list proto) {

  }

  private static void Toc_fight_cancel_skill(toc_fight_cancel_skill proto) {
    // The local player's own cancels are not replayed; others go through a pooled param.
    if (proto.from != singleton.GetFightId())
    {
      HeroBase hero = singleton.GetHero(proto.from);
      if (hero != null) {
        HeroActParam param = singleton.NextActParam();
        param.졶(proto);
        hero.졶(param);
      }
    }
  }

  // 天使技能DEMO
  private static void Toc_fight_scene_sound(toc_fight_scene_sound proto) {
    SceneSoundInfo sound = ConfigManager.GetConfig<ConfigSSceneSound>().GetLine(proto.sound_id);

    if (sound == null) {
      Logger.Error("SceneSound表中不存在声音配置 ：" + proto.sound_id);
      return;
    }

    // Groups 10 to 14, and group 15 with a 2 delay, play only before the game state reaches Done.
    // Every other group plays on the sending hero, if known, and the second argument is true only
    // for group 3.
    if (sound.GroupId >= 10 && sound.GroupId <= 14) //角色语音
    {
      if (BattleDataCenter.singleton.gameState < GameState.Done)
        SoundManager.Instance.PlaySpeechSound(sound.Sound);
    }
    else if (sound.GroupId == 15) //战况语音，所有人不管在哪听得到
    {
      if (BattleDataCenter.singleton.gameState < GameState.Done)
        SoundManager.Instance.PlaySoundDelay(sound.Sound, 2);
    }
    else //音乐BGM，环境声
    {
      if (singleton.m_heroDict.ContainsKey(proto.from))
        singleton.m_heroDict[proto.from].PlaySoundFx(proto.sound_id, sound.GroupId == 3, sound.GroupId, 0);
    }
  }

  private static void Toc_fight_special_actor_list(toc_fight_special_actor_list proto) {
    singleton.InitServants(proto.list);
  }

  private static void Toc_fight_special_actor_join(toc_fight_special_actor_join proto) {
    singleton.CreateServant(proto.actor);
  }

  private static void Toc_fight_special_actor_leave(toc_fight_special_actor_leave proto) {
    singleton.RemoveServant(proto.id);
  }

  private static void Toc_fight_special_actor_update(toc_fight_special_actor_update proto) {
    // Updates and deaths for unknown servant ids are silently dropped.
    Servant servant = singleton.GetServant(proto.actor.id);
    if (servant != null) {
      servant.졶(proto.actor);
    }
  }

  private static void Toc_fight_special_actor_die(toc_fight_special_actor_die proto) {
    Servant servant = singleton.GetServant(proto.actor_id);
    if (servant != null) {
      ServantDieParam param = new ServantDieParam {
        졵정 = proto
      };
      servant.졶(param);
    }

  }

  private static void Toc_fight_reinhardt_barrier_switch(toc_fight_reinhardt_barrier_switch proto) {
    Servant servant = singleton.GetServant(proto.id);
    if (servant != null) {
      // The servant receives the new state as given.
      servant.SetCustomState(proto.state);
    }
    else {
      Logger.Error("Toc_fight_reinhardt_barrier_switch servant not found id:" + proto.id + "   state:" + proto.state);
    }
  }

  //观战者跟随信息
  private static void Toc_fight_follow_info(toc_fight_follow_info proto) {
    Logger.Log("Toc_fight_follow_info  pid:{0}  camp:{1}", proto.actor, proto.camp);
    if (WatchManager.singleton != null) {
      // Follow info is ignored when no WatchManager exists yet.
      WatchManager.singleton.SetFollowInfo(proto.actor, proto.camp, false);
    }
  }

  private static void Toc_fight_clear_motion(toc_fight_clear_motion proto) {
    HeroBase hero = singleton.GetHero(proto.actor);
    if (hero == null) {
      return;
    }
    hero.졶(proto);
  }

  private static void Toc_fight_use_skill_fail(toc_fight_use_skill_fail proto) {
    // Skill failures only concern the local player, so the hero is looked up by the own fight id.
    HeroBase hero = singleton.GetHero(singleton.GetFightId());
    if (hero == null) {
      return;
    }
    hero.졶(proto);
  }

  /// <summary>
  /// 我的选项
  /// </summary>
  /// <param name="_key"></param>
  /// <returns></returns>
  public int GetOption(string _key) {
    // A linear scan over the options; a missing key returns 0.
    foreach (KeyValuePair<string, int> kvp in s_playerOptions) {
      if (kvp.Key == _key) {
        return kvp.Value;
      }
    }
    return 0;
  }

  private static void Toc_player_options(toc_player_options data) {
    string key = "";
    // Each option is inserted or overwritten, so the latest value for a type wins and older types
    // stay.
    for (int i = 0; i < data.options.Length; i++) {
      key = data.options[i].option_type;
      if (s_playerOptions.ContainsKey(key)) {
        s_playerOptions[key] = data.options[i].option_val;
      }
      else {
        s_playerOptions.Add(key, data.options[i].option_val);
      }
    }
  }

  /// <summary>
  /// 场景关闭倒计时
  /// </summary>
  /// <param name="proto"></param>
  private static void Toc_fight_scene_close(toc_fight_scene_close proto) {
    if (singleton != null) {
      singleton.SetSceneCloseTime(Time.realtimeSinceStartup + proto.delay_time); //IOS系统-更改系统时间会导致服务器闭服时间误差,导致倒计时出问题,服务器闭服需要客户端倒计时
    }
    GameDispatcher.Dispatch<int>("game_scene_close", proto.delay_time);
  }

  internal static void OnFightState(toc_fight_state proto) {
    // Begin clears the state of every live hero; Over only sets the game-over flag.
    GameState state = (GameState)proto.state.state;
    if (state == GameState.Begin) {
      singleton.ClearAllHeroState();
    }
    else if (state == GameState.Over) {
      singleton.SetGameOver(true);
    }
  }
  // just before
  private void OnEnterGame(toc_fight_enter proto) {

    // Order matters here. The data center must exist before it takes the message, and the ids and
    // rule must be stored before the rule lookups, since GetGameRule reads m_gameRule. The watch
    // flag must be set before the spectate send and the loading delay.
    m_heroSelected = false;

    BattleGOChche.Init();

    VertificateUtil.Reset();
    Singleton<UDPping>.Instance.Init();
    UIManager.DestroyAllPanel();
    ResourceManager.GarbageCollect();

    new global::졟.졟졟();

    if (BattleDataCenter.singleton == null) {
      new BattleDataCenter();
    }

    BattleDataCenter.singleton.졶(proto);

    m_playModel = m_playModelFactory.Create(proto);

    m_fightId = proto.myid;
    m_rhd = proto.rhd;
    m_rid = proto.rid;
    m_gameRule = proto.rule;
    m_fightType = proto.type;
    m_mapId = proto.map;
    if (m_gameRule != "ow_teach" && !m_gameRule.Contains("hero_teach"))
      GuideManager.StartChapterName("Finish");
    SetGameOver(false);
    // An own id of zero means spectating, and GetFightId then returns 0.
    SetWatch(proto.myid == 0);
    Logger.Warning("OnEnterGame, m_fightType: " + m_fightType + " m_gameRule " + m_gameRule + "   isWatch:" + IsWatch());

    ConfigGameRule configGameRule = ConfigManager.GetConfig<ConfigGameRule>();
    m_gameRuleLine = configGameRule.GetLine(m_gameRule);

    m_mapRuleLine = ConfigManager.GetConfig<ConfigMapRule>().GetRule(proto.map, GetGameRule());
    global::졶.젻.젮졌.젣(proto.map);

    WatchManager.singleton.Init();
    ReplayManager.singleton.Init();

    if (!BattleRecordManager.singleton.isPlaying) {
      // The spectate request is sent only for live battles, not for replays.
      Send(new tos_fight_spectate { player_id = global::졶.젟.젮졥 });
    }

    AudioManager.StopBgMusic();

    UnityEngine.Debug.Log("load battle here");
    List<ResourceItem> items = GetPreloadResources();
    // Created once and reused, so the same delegate is passed on every entry.
    if (s_onEnterGameLoaded == null) {
      s_onEnterGameLoaded = OnEnterGameLoaded;
    }

    // Spectators of a live battle get a loading delay of delay_watch minus round_time; everyone
    // else gets 0.
    UIManager.ShowLoadingWithProBar(items, s_onEnterGameLoaded, (IsWatch() && !BattleRecordManager.singleton.isPlaying) ? (proto.delay_watch - proto.round_time) : 0F);

    GameDispatcher.Dispatch("ui_enter_game");
  }

  public void ReloadMap(int curMapID) {
    global::졶.젻.젮졌.젣(curMapID);
    List<ResourceItem> items = GetPreloadResources();
    if (s_onMapLoaded == null) {
      s_onMapLoaded = OnMapLoaded;
    }
    UIManager.ShowLoadingWithProBar(items, s_onMapLoaded, 0);
  }

  private void OnGameInfo(toc_fight_game_info data) {
    Logger.Warning("OnGameInfo");

    BattleDataCenter.singleton.졶(data);

    // Converts the server's millisecond clock to seconds before taking the difference; see
    // m_serverTimeDelta.
    m_serverTimeDelta = Time.realtimeSinceStartup - (data.now / 1000f);
    m_roles = data.list;

    freeHeroes.Clear();
    freeHeroes.AddRange(data.free_heros);

    m_lastMoveTime = 0;
    // Starts idle polling; see CheckIdle.
    TimerManager.SetTimeOut(2, CheckIdle);

    // Heroes are built before servants, and both go into m_heroDict. InitHeros returns early when
    // the role list is null.
    InitHeros();
    InitServants(data.special_list);
  }

  /// <summary>
  /// 是否是免费英雄
  /// </summary>
  public bool IsFreeHero(int heroId) {
    return (ItemDataManager.IsWeekFree(heroId));
  }

  private void InitHeros() {
    if (m_roles == null) {
      return;
    }

    InitHeroMain();
    InitOtherHeros();

    GameDispatcher.Dispatch("hero init complete");
  }

  private void InitHeroMain() {
    p_fight_role mainRoleData = null;
    HeroBase hero = null;
    foreach (var item in m_roles) {
      // Finds the role with the own fight id and releases any hero already stored for it. When
      // watching, GetFightId is 0, so a match exists only for a role with id 0.
      if (item != null && item.id == GetFightId()) {
        mainRoleData = item;
        hero = singleton.GetHero(item.id);
        if (hero != null) {
          singleton.RemoveHero(item.id);
          hero.Release(true);
        }
        break;
      }
    }

    if (mainRoleData == null) {
      Logger.Log("战斗数据中无主角数据");
      return;
    }

    m_heroSelected = (mainRoleData.hero_id != 0);

    if (mainRoleData.hero_id == 0) {
      Logger.Log("未选英雄，进入英雄选择界面");
    }

    BattleDataCenter.singleton.heroMainCamp = mainRoleData.camp;

    HeroMain newHeroMain = CreateHeroMain(mainRoleData);
    // The new main hero takes over the position timestamp of the hero it replaced.
    if (hero != null)
      newHeroMain.SetPosTimeStamp(hero);
  }

  private void InitOtherHeros() {
    if (m_roles == null) {
      return;
    }
    foreach (var item in m_roles) {

      // Every role except the local one is rebuilt, releasing any existing hero with that id
      // first.
      if (item.id != GetFightId()) {
        HeroBase hero = singleton.GetHero(item.id);
        if (hero != null) {
          singleton.RemoveHero(item.id);
          hero.Release(true);
        }
        CreateHeroOther(item);
      }
    }
  }

  public HeroBase GetHeroInListByPid(long pid) {
    for (int i = 0; i < GetHeroList().Count; i++) {
      // Compares against the role data pid, which may differ from the heroData pid used by
      // GetHeroByPid.
      if (pid == GetHeroList()[i].heroData.졟().pid) {
        return GetHeroList()[i];
      }
    }
    return null;
  }

  private HeroOther CreateHeroOther(p_fight_role roleData) {
    HeroOther hero = GameUtil.졶<HeroOther>(roleData);
    AddHero(roleData.id, hero);
    return hero;
  }

  // main player
  private HeroMain CreateHeroMain(p_fight_role roleData) {
    m_heroSelected = (roleData.hero_id != 0);
    Logger.Log($"<color=#66FF33>【街机】CreateHeroMain(p_fight_role roleData), m_heroSelected:{m_heroSelected}, hero_id: {roleData.hero_id}</color>");

    if (roleData.hero_id == 0) {
      Logger.Log("未选英雄，进入英雄选择界面");
    }

    BattleDataCenter.singleton.heroMainCamp = roleData.camp;

    HeroMain hero = GameUtil.졶<HeroMain>(roleData);
    AddHero(roleData.id, hero);
    return hero;
  }

  private void AddHero(int fightId, HeroBase hero) {
    if (hero == null) {
      Logger.Error("AddHero hero is null");
      return;
    }

    Logger.Log("AddHero {0}", fightId);
    // For a duplicate id, the old hero is removed from both collections without being released,
    // then the new one is stored. Releasing the replaced hero is left to the caller.
    if (!m_heroDict.ContainsKey(fightId)) {
      m_heroDict.Add(fightId, hero);
      m_heroList.Add(hero);
    }
    else {
      RemoveHero(fightId);
      Logger.Log("AddHero same id");
      m_heroDict[fightId] = hero;
      m_heroList.Add(hero);
    }
  }

  private HeroBase RemoveHero(int fightId) {
    Logger.Log("RemoveHero {0}", fightId);
    HeroBase val = null;
    // An unknown id logs a warning and returns null. Removing null from the list changes nothing.
    m_heroDict.TryGetValue(fightId, out val);
    bool isSuc = m_heroDict.Remove(fightId);
    if (!isSuc) {
      Logger.Warning("RemoveHero failed");
    }
    m_heroList.Remove(val);
    return val;
  }

  public void RegisterHeroHash(int heroFightId, int GOHashCode) {
    HeroHashData hashData = null;
    // Linear scan for the hash entry, created on demand. The same fight id twice under one hash is
    // logged and ignored.
    for (int i = 0; i < m_heroHashList.Count; i++) {
      if (m_heroHashList[i].젬졵 == GOHashCode) {
        hashData = m_heroHashList[i];
        break;
      }
    }
    if (hashData == null) {
      hashData = new HeroHashData();
      hashData.젬졵 = GOHashCode;
      m_heroHashList.Add(hashData);
    }
    if (hashData.젬졪.Contains(heroFightId)) {
      Logger.Error("HeroGOHash Register Dumplicate!");
      return;
    }
    hashData.젬졪.Add(heroFightId);
  }

  public void UnregisterHeroHash(int heroFightId, int GOHashCode) {
    HeroHashData hashData = null;
    for (int i = 0; i < m_heroHashList.Count; i++) {
      if (m_heroHashList[i].젬졵 == GOHashCode) {
        hashData = m_heroHashList[i];
        break;
      }
    }
    if (hashData != null) {
      // An unknown hash is ignored.
      hashData.젬졪.Remove(heroFightId);
    }
  }

  public HeroBase GetHeroByHash(int GOHashCode) {
    HeroHashData hashData = null;
    for (int i = 0; i < m_heroHashList.Count; i++) {
      if (m_heroHashList[i].젬졵 == GOHashCode) {
        hashData = m_heroHashList[i];
        break;
      }
    }
    HeroBase val = null;
    if (hashData != null && hashData.젬졪.Count > 0) {
      // Returns the hero of the first id registered under the hash, or null when the hash is
      // unknown or its list is empty.
      val = GetHero(hashData.젬졪[0]);
    }
    return val;
  }

  public HeroBase GetHero(int fightId) {
    HeroBase val = null;
    singleton.GetHeroDict().TryGetValue(fightId, out val);
    return val;
  }

  public List<HeroBase> GetHerosInRange(Vector3 targetPos, float radius, bool includeSelf, int camp, HeroBase skipHero = null, int coverLevel = 1) {
    List<HeroBase> myList = new List<HeroBase>();
    for (int i = 0; i < m_heroList.Count; i++) {
      HeroBase hero = m_heroList[i];
      // Released heroes, servants, heroes without a selected hero and dead heroes are never
      // returned.
      if (hero.released || hero.isServant || !hero.heroData.heroSelected || !hero.heroData.alive) {
        continue;
      }
      if (!includeSelf && hero.isHeroMain) {
        continue;
      }
      if (hero == skipHero) {
        continue;
      }

      // camp 2 takes everyone, camp 0 takes heroes outside the local hero's camp and camp 1 those
      // inside it. The local hero also passes whenever includeSelf is set.
      if (!((camp == 2) || (camp == 0 && hero.heroData.camp != BattleDataCenter.singleton.heroMainCamp) || ((camp == 1 && hero.heroData.camp == BattleDataCenter.singleton.heroMainCamp) || (includeSelf && hero.isHeroMain)))) {
        continue;
      }

      // With coverLevel 0, heroes that AutoAim says the point does not reach are dropped as well.
      if (coverLevel == 0 && IsCovered(targetPos, hero)) {
        continue;
      }

      Vector3 coordInHero = hero.position;
      // The target height is clamped into the hero's span before measuring. For a hero at y 0 with
      // height 2 and a target at y 5, the point is taken at y 2. With a horizontal offset of 3,
      // the squared distance is 18, which is outside radius 4 (16).
      if (targetPos.y > hero.position.y + hero.modelUnit.height) {
        coordInHero.y = hero.position.y + hero.modelUnit.height;
      }
      else if (targetPos.y < hero.position.y) {
        coordInHero.y = hero.position.y;
      }
      else {
        coordInHero.y = targetPos.y;
      }
      float distance = (coordInHero - targetPos).sqrMagnitude;
      if (distance <= (radius * radius)) {
        myList.Add(hero);
      }
    }
    return myList;
  }

  private bool IsCovered(Vector3 hitPos, HeroBase hero) {
    return !AutoAim.IsHitPosAimTarget(hitPos, hero);
  }

  public List<HeroBase> GetVisibleHerosInRange(Vector3 targetPos, float radius, bool includeSelf, int camp, HeroBase skipHero = null, bool startHigh = false) {
    List<HeroBase> myList = new List<HeroBase>();
    Vector3 offsetToLine = new Vector3(0, 0.5f, 0);
    for (int i = 0; i < m_heroList.Count; i++) {
      HeroBase hero = m_heroList[i];
      if (hero.released || hero.isServant || !hero.heroData.heroSelected || !hero.heroData.alive) {
        continue;
      }
      if (!includeSelf && hero.isHeroMain) {
        continue;
      }
      if (hero == skipHero) {
        continue;
      }

      if (!((camp == 2) || (camp == 0 && hero.heroData.camp != BattleDataCenter.singleton.heroMainCamp) || ((camp == 1 && hero.heroData.camp == BattleDataCenter.singleton.heroMainCamp) || (includeSelf && hero.isHeroMain)))) {
        continue;
      }

      bool isUpper = false;
      bool isUnder = false;
      Vector3 coordInHero = hero.position;
      // Unless startHigh, a hero is skipped when its feet are more than 1 above the target or its
      // top is more than 0.2 below it.
      if (!startHigh && (coordInHero.y > targetPos.y + 1.0f || (coordInHero.y + hero.modelUnit.height < targetPos.y - 0.2f))) {  //targetPos really on the ground
        continue;
      }

      if (targetPos.y > hero.position.y + hero.modelUnit.height) {
        isUpper = true;
        coordInHero.y = hero.position.y + hero.modelUnit.height;
      }
      else if (targetPos.y < hero.position.y) {
        isUnder = true;
        coordInHero.y = hero.position.y;
      }
      else {
        coordInHero.y = targetPos.y;
      }
      float distance = (coordInHero - targetPos).sqrMagnitude;
      if (distance <= (radius * radius)) {

        // From above, a blocked line to the top of the hero rejects it.
        if (isUpper && Physics.Linecast(targetPos, coordInHero, global::졶.젎.젭젾)) {
          continue;
        }

        // From below, the line starts 0.5 higher; if it is blocked, the hero is rejected.
        if ((isUnder && Physics.Linecast(targetPos + offsetToLine, coordInHero, global::졶.젎.젭젾))) {
          continue;
        }

        // Otherwise the hero counts as visible if any of the four lines between target and hero,
        // each end optionally raised by 0.5, is clear.
        if ((!Physics.Linecast(targetPos, coordInHero, global::졶.젎.젭젾)) ||
          !Physics.Linecast(targetPos, coordInHero + offsetToLine, global::졶.젎.젭젾) ||
          !Physics.Linecast(targetPos + offsetToLine, coordInHero, global::졶.젎.젭젾) ||
          !Physics.Linecast(targetPos + offsetToLine, coordInHero + offsetToLine, global::졶.젎.젭젾)) {
          myList.Add(hero);
        }
      }
    }
    return myList;
  }

  public void Update() {
    if (s_inBattle) {
      // Heroes are driven only while s_inBattle is set by Toc_fight_enter and until DoLeaveScene
      // clears it.
      for (int i = 0; i < m_heroList.Count; i++) {
        HeroBase hero = m_heroList[i];
        if (hero.released == false) {
          hero.Update();
        }
      }
      WatchManager.singleton.Update();

      // Moves the game from Begin to Play once gameTime passes the rule's Time_begin; nothing
      // happens without a rule line.
      if (BattleDataCenter.singleton != null && BattleDataCenter.singleton.gameState == GameState.Begin && m_gameRuleLine != null && BattleDataCenter.singleton.gameTime > m_gameRuleLine.Time_begin) {
        BattleDataCenter.singleton.SetGameState(GameState.Play);
      }
    }
  }

  public void ClearAllHeroState() {
    // The count is read once, so heroes added during the loop are not visited.
    for (int i = 0, iMax = m_heroList.Count; i < iMax; i++) {
      HeroBase hero = m_heroList[i];
      if (hero != null && hero.released == false) {
        hero.ClearState();
      }
    }
  }

  private void InitServants(p_special_actor_toc[] actors) {
    if (actors == null) {
      return;
    }
    // Stored before creating, so m_specialActors holds the last list passed in, even if a creation
    // fails.
    m_specialActors = actors;
    for (int i = 0; i < actors.Length; i++) {
      p_special_actor_toc item = actors[i];
      CreateServant(item);
    }
  }

  private Servant CreateServant(p_special_actor_toc actor) {
    Logger.Log("CreateServant  id:{0}, hero_id:{1}", actor.id, actor.hero_id);
    Servant servant = GameUtil.졶<Servant>(actor);
    AddServant(actor.id, servant);
    return servant;
  }

  private void AddServant(int fightId, Servant servant) {
    if (servant == null) {
      Logger.Error("AddServant servant is null");
      return;
    }

    Logger.Log("AddServant {0}", fightId);
    // Unlike AddHero, a duplicate id is rejected and the existing servant kept.
    if (!m_heroDict.ContainsKey(fightId)) {
      m_heroDict.Add(fightId, servant);
      m_heroList.Add(servant);
      m_servantList.Add(servant);
    }
    else {
      Logger.Error("AddServant duplicated");
    }
  }

  private Servant RemoveServant(int fightId) {
    Logger.Log("RemoveServant {0}", fightId);
    HeroBase val = null;
    GetHeroDict().TryGetValue(fightId, out val);
    bool isSuc = GetHeroDict().Remove(fightId);
    if (!isSuc) {
      Logger.Warning("m_allServant failed");
    }
    // The subtype checked here runs its own removal first. Then the servant is released and taken
    // out of the list and the servant list, after already leaving the dictionary.
    if (val is ServantZarya) {
      (val as ServantZarya).RemoveServant();
    }
    (val as Servant).Release(true);
    m_heroList.Remove(val);
    m_servantList.Remove(val as Servant);
    return val as Servant;
  }

  public Servant GetServant(int fightId) {
    HeroBase val = null;
    GetHeroDict().TryGetValue(fightId, out val);
    return val as Servant;
  }

  public static void ShowTip(string msg, Color color, int fontSize = 18) {
    GameDispatcher.Dispatch("ui_tip_info", msg, color, fontSize);
  }


  /// <summary>
  /// 聊天
  /// </summary>
  /// <param name="proto"></param>
  internal static void OnChat(toc_fight_chat proto) {
    HeroBase hero = singleton.GetHeroByPid(proto.from);
    if (hero != null) {
      hero.ReceiveCommandMessage(proto.command_id);
    }
  }

  #endregion

  #region properties

  public Dictionary<int, HeroBase> GetHeroDict() {
    return m_heroDict;
  }

  public List<HeroBase> GetHeroList() {
    return m_heroList;
  }

  /// <summary>
  /// Live heroes whose centre is within range of a blast at pos that hurts damageTarget (the enemy
  /// side, the own side or all, seen from the local player); the local hero only when hurtSelf,
  /// and never except. Unless penetrateWall, a building between the blast and a hero shields it.
  /// </summary>
  public List<HeroBase> GetEnemiesInRange(Vector3 pos, float range, bool hurtSelf, int damageTarget, HeroBase except, bool penetrateWall) {
    List<HeroBase> result = new List<HeroBase>();
    foreach (HeroBase hero in m_heroList) {
      if (hero == null || hero == except || hero.released || hero.heroData == null || !hero.heroData.alive) {
        continue;
      }
      // The local hero is hurt only when hurtSelf. For others, TARGET_All hurts everyone and
      // TARGET_Emeny hurts heroes with isEnemy; any other value hurts heroes without isEnemy.
      bool hurt = hero.isHeroMain ? hurtSelf : (damageTarget == (int)ENUM_DAMAGE_TARGET.TARGET_All || hero.isEnemy == (damageTarget == (int)ENUM_DAMAGE_TARGET.TARGET_Emeny));
      Vector3 offset = hero.centerPos - pos;
      if (!hurt || offset.magnitude > range) {
        continue;
      }
      // The ray runs from the blast toward the hero's centre for exactly the distance between
      // them, against the building mask only.
      if (!penetrateWall && Physics.Raycast(pos, offset, offset.magnitude, SGameSetting.LAYER_MASK_BUILDING)) {
        continue;
      }
      result.Add(hero);
    }
    return result;
  }

  public List<Servant> GetServantList() {
    return m_servantList;
  }

  public static Dictionary<int, FightLeaveRole> GetLeaveRoles() {
    return s_leaveRoles;
  }

  public float GetServerTimeDelta() {
    return m_serverTimeDelta;
  }

  public string GetGameRule() {
    return m_gameRule;
  }

  public ConfigGameRuleLine GetGameRuleLine() {
    return m_gameRuleLine;
  }

  public bool CanChangeHero() {
    // Changing hero is blocked when watching or with no rule loaded. In team_pvp it also needs the
    // local hero at full life, and otherwise it is allowed only when HeroRandom is 0.
    if (IsWatch() || m_gameRuleLine == null) {
      return false;
    }

    if (singleton.GetGameRuleLine().Type == "team_pvp" && HeroMain.singleton != null
      && HeroMain.singleton.heroData != null && !HeroMain.singleton.heroData.isFullLife) {
      return false;
    }

    return (m_gameRuleLine.HeroRandom == 0);
  }

  public bool IsGameRule(string rule) {
    if (string.IsNullOrEmpty(m_gameRule)) {
      return false;
    }
    // A null or empty rule never matches, even an empty argument.
    return m_gameRule == rule;
  }

  public string GetFightType() {
    return m_fightType;
  }

  public uint GetRoomId() {
    return m_rid;
  }

  public int GetFightId() {
    // Watching hides the stored id, so every own-id filter above treats a spectator as id 0.
    return (!IsWatch()) ? m_fightId : 0;
  }

  public bool IsInBattle() {
    return s_inBattle;
  }

  public int GetGameStartTime() {
    return m_gameStartTime;
  }

  public void SetGameStartTime(int time) {
    m_gameStartTime = time;
  }

  public bool IsOffline() {
    return false;
  }

  public string[] GetMusic() {
    if (m_gameRuleLine == null) {
      return null;
    }

    return m_gameRuleLine.Music;
  }

  public bool IsZombieMode() // is zombie mode ?
      {
    // Each mode check below compares the stored rule string exactly, so a rule name differing in
    // case or spacing matches none of them.
    return (IsZombie() || IsZombieHero() || IsZombieUltimate());
  }

  public bool IsZombie() {
    return (GetGameRule() == "zombie");
  }

  public bool IsZombieHero() {
    return (GetGameRule() == "zombie_hero");
  }

  public bool IsZombieUltimate() {
    return (GetGameRule() == "zombie_ultimate");
  }

  public bool IsPveMode() {
    return IsSurvival() || IsDefend() || IsBoss() || IsChallenge();
  }

  public bool IsSurvival() {
    return (GetGameRule() == "eradicate" || GetGameRule() == "eradicate2" || GetGameRule() == "survival");
  }

  public bool IsDefend() {
    return (GetGameRule() == "defend" || GetGameRule() == "defend0" || GetGameRule() == "defend2" || GetGameRule() == "sur_snipe");
  }

  public bool IsBoss() {
    return (GetGameRule() == "world_boss" || GetGameRule() == "boss4newer");
  }

  public bool IsChallenge() {
    return (GetGameRule() == "challenge");
  }

  public bool IsHide() {
    return (GetGameRule() == "hide");
  }

  public bool IsBigHead() {
    return (GetGameRule() == "big_head");
  }

  public bool IsDota() {
    return (GetGameRule() == "dota");
  }

  public bool IsHeroSelected() {
    return m_heroSelected;
  }

  #endregion

  #region event handler

  private static void OnEnterGameLoaded() {
    // Both load callbacks finish the same way, whether the map came from entering a battle or from
    // ReloadMap.
    global::졶.젻.젮졌.좂();
  }

  private static void OnMapLoaded() {
    global::졶.젻.젮졌.좂();
  }

  #endregion

  // Define Camp
  public enum CAMP_DEFINE : int {
    ALONE = 0,
    UNION = 1,
    REBEL = 2,
    ZOMBIE = 3,
    CAT = 4,

    SURVIVAL_PEOPLE = 11,
    SURVIVAL_ZOMBIE = 12,
  }
}

}
