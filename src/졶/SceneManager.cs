/*
 * Sets Unity's layer collision matrix once at Awake, then builds and tears down battle maps as
 * Unity finishes loading levels. Battle setup runs as a chain: LoadBattleScene() loads the "map_"
 * scene, and OnLevelWasLoaded calls LoadBattleScene(int). That leads to LoadBattleScenePrefab,
 * which caches child roots and light probes, and InitializeClientSceneItem, which loads items for
 * the current game rule. OnClientSceneItemLoaded then calls OnBattleSceneLoaded, which sets up
 * layers, colliders, springs, effects and mode-specific zones. The flags _isInitSceneItemRes,
 * _isInitSceneItemComp and _isInitBattleScene gate each step. Reset, ExitBattleScene and the
 * static exit methods release resources and load the "Empty" scene.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace 졶 {
    /// <summary>
    /// 战场环境管理类，负责管理游戏中的环境变量以及加载场景和预设。
    /// </summary>
    public class SceneManager : MonoBehaviour {
        /// <summary>
        /// 场景管理器单例对象。
        /// </summary>
        public static SceneManager singleton;

        // 非静态私有成员补个 _ 前缀
        private GameObject _sceneInst;
        /// <summary>
        /// Holds the prefab's "Scene/SceneItem" child, or a new "SceneItem" object parented to the
        /// scene instance when that child is missing. Client scene items are parented here.
        /// CheckDMMItem, RefreshItemMat and CheckItemMat read its renderers without a null check,
        /// so they need a loaded battle prefab.
        /// </summary>
        private Transform _itemParent;
        /// <summary>
        /// Holds "Scene/Building" from the scene prefab. It is static-batched on load, set to
        /// MapLayer, and has its shaders swapped in Lightmap. It is exposed as m_curBuilding.
        /// </summary>
        private Transform _buildingParent;
        /// <summary>
        /// Holds the scene's "Config" child, set in InitializeBattleScene. Both GetBone overloads
        /// and the three mode initializers look up named children here.
        /// </summary>
        private Transform _configParent;
        /// <summary>
        /// Holds a fresh top-level "EffectRoot" object created on every battle prefab load and
        /// exposed through m_effectsParent.
        /// </summary>
        private Transform _effectParent;
        /// <summary>
        /// Holds a fresh top-level "SceneItemRoot" object created alongside the effect root on
        /// every prefab load.
        /// </summary>
        private Transform _itemEffectParent;
        /// <summary>
        /// Holds a top-level "ReclaimRoot" placed at the same coordinates as _bornAreaHiddenPos and
        /// exposed as m_reclaimRoot.
        /// </summary>
        private Transform _reclaimRoot;
        /// <summary>
        /// Feeds every map-specific path, asset name and config lookup, and the name check on the
        /// loaded prefab. The m_curBattleMapID setter writes it and also refreshes _curMapItemLine.
        /// LoadBattleScene(int) writes it directly without that refresh.
        /// </summary>
        private int _curBattleMapID;
        /// <summary>
        /// Becomes true in OnBattleSceneLoaded, after client scene items are handled. Reset and
        /// BattleUnloadComplete clear it. Both GetBone overloads return nothing while it is false.
        /// </summary>
        private bool _isInitBattleScene;
        /// <summary>
        /// Set by OnClientSceneItemLoaded. InitializeSceneItems does nothing until this is true.
        /// </summary>
        private bool _isInitSceneItemComp;
        /// <summary>
        /// Set once client item resources are loaded, or at once when the map has no item config.
        /// OnClientSceneItemLoaded returns early while it is false.
        /// </summary>
        private bool _isInitSceneItemRes;
        private List<GameObject> _sceneItemList;
        /// <summary>
        /// 对当前场景内容的表格数据引用
        /// </summary>
        private ConfigMapRuleLine _curMapRule;

        /// <summary>
        /// Holds the ConfigMapItem row of the map id last assigned through m_curBattleMapID. It is
        /// null when that map has no row. LoadOccupyPointUI reads its Pos.
        /// </summary>
        private ConfigMapItemLine _curMapItemLine;
        /// <summary>
        /// InitializeSceneItems skips all work while this is null. CreateSceneItem reads its
        /// Length, so that method relies on the null check. Reset sets it back to null.
        /// </summary>
        private p_scene_item_toc[] _sceneItemToc;
        /// <summary>
        /// Maps a scene item id to its pooled instances. An instance counts as free while it is
        /// inactive, which is what GetUnusedSceneItem looks for.
        /// </summary>
        private Dictionary<int, List<GameObject>> _sceneItemDic = new Dictionary<int, List<GameObject>>();
        /// <summary>
        /// 切换下一张地图时要创建的场景物件ID数组
        /// </summary>
        private int[] _needCreateSceneItem;
        /// <summary>
        /// Caches hit material by GameObject instance id. SetItemTransformMat and GetMaterialEffect
        /// fill it, and Reset clears it, so a cached value stays fixed for that object until then.
        /// </summary>
        private Dictionary<int, EMat> _matInfoDic = new Dictionary<int, EMat>();
        /// <summary>
        /// Groups the children of "Scene/Effect" by name, so several same-named children share one
        /// list. ShowOcclusion toggles a whole list by that name. Only ExitBattleScene clears it.
        /// </summary>
        private Dictionary<string, List<GameObject>> _effectDic = new Dictionary<string, List<GameObject>>();
        /// <summary>
        /// Maps the integer parsed from each "Config/Direction" child name to that child. It is
        /// refilled in InitializeBattleScene and read by GetSceneItem.
        /// </summary>
        private Dictionary<int, GameObject> _groundBoardDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// Holds the ColliderGroup children that carry a Collider. It runs index for index with
        /// _itemColliderList: entry i of one belongs to entry i of the other.
        /// </summary>
        private List<GameObject> _itemColliderGroupList;
        /// <summary>
        /// 获取战场碰撞Group
        /// </summary>
        public List<GameObject> m_itemColliderGroupList { get { return _itemColliderGroupList; } }

        /// <summary>
        /// Holds the Collider of the matching entry in _itemColliderGroupList. Both lists are
        /// rebuilt on each InitializeBattleScene and set to null by ExitBattleScene.
        /// </summary>
        private List<Collider> _itemColliderList;
        /// <summary>
        /// 获取战场碰撞Collider列表
        /// </summary>
        public List<Collider> m_itemColliderList { get { return _itemColliderList; } }

        /// <summary>
        /// Team deathmatch and race setup first add every DoorControl already under the scene
        /// instance, then add a new one per collider under the Door roots. Team PvP setup only
        /// clears the list.
        /// </summary>
        public List<DoorControl> m_doorList = new List<DoorControl>();
        /// <summary>
        /// Filled only by InitializeRaceData, with one entry per BoxCollider under the numbered
        /// BornArea children.
        /// </summary>
        public List<BornAreaTrigger> m_bornAreaList = new List<BornAreaTrigger>();
        /// <summary>
        /// Holds the cross-wall UI created for the first target point. Reset and ExitBattleScene
        /// call Destory on it when it exists.
        /// </summary>
        private OccupyPointCrossWallUI _occupyPointUI;
        /// <summary>
        /// Race mode target point objects in TargetPoint1..N order. Only the first one is left
        /// active.
        /// </summary>
        public List<GameObject> m_occupyPointList = new List<GameObject>();
        /// <summary>
        /// Maps race-mode HomeZone names to their objects. It is cleared at the start of each race
        /// setup, so Add never meets an old key.
        /// </summary>
        private Dictionary<string, GameObject> _gameModeRange = new Dictionary<string, GameObject>();
        /// <summary>
        /// Race PointData in TargetPoint order, matching m_pointDic and m_occupyPointList.
        /// </summary>
        public List<PointData> m_pointList = new List<PointData>();
        /// <summary>
        /// Race PointData keyed by targetId. Ids run 1..N with no gaps, so each Add gets a new key.
        /// </summary>
        public Dictionary<int, PointData> m_pointDic = new Dictionary<int, PointData>();
        /// <summary>
        /// Returned by m_bornAreaHiddenPos. The same coordinates are used for _reclaimRoot.
        /// </summary>
        private Vector3 _bornAreaHiddenPos = new Vector3(4399.0f, 4399.0f, 4399.0f);
        /// <summary>
        /// Holds the first car-type target point found in race setup, or null when there is none.
        /// </summary>
        public PointData m_raceZoneData;
        /// <summary>
        /// Holds the summed route length of all car points. Each car point's passedMails stores the
        /// sum before its own route is added. Example: routes of 10 and 15 give passedMails 0 and
        /// 10, and a total of 25.
        /// </summary>
        public float m_raceZonePathDis;
        /// <summary>
        /// OnBattleSceneLoaded clears it on every battle load. Other code can set it through
        /// m_isInitDeathZone.
        /// </summary>
        private bool _isInitDeathZone;
        /// <summary>
        /// Awake
        /// </summary>
        private void Awake() {
            // A second instance only logs an error. The assignment below still runs, so the most
            // recently awakened instance becomes singleton.
            if (singleton != null) {
                Logger.Error("SceneManager is singleton!");
            }
            singleton = this;
            // Runs at Awake, so the collision matrix is in place before any battle scene loads.
            this.Init();
        }
        /// <summary>
        /// 设置Layer组
        /// </summary>
        public void Init() {
            // A negative layer constant means the named layer could not be found. The error is
            // logged and setup still goes on.
            if (Constant.PlayerLayer < 0) {
                Logger.Error("找不到 MainPlayer Layer!");
            }
            if (Constant.UILayer < 0) {
                Logger.Error("找不到 UI Layer!");
            }
            // Walks all 32 Unity layers. For each subject layer the code allows the listed
            // partners and ignores every other layer. Physics.IgnoreLayerCollision is symmetric,
            // so when two rows disagree the call at the larger loop index wins. For example, the
            // Bullet row ignores HeroCenter while the HeroCenter row enables Bullet.
            for (int i = 0; i <= 31; i++) {
                // Enemy and LocalEnemy ignore every layer, themselves included.
                Physics.IgnoreLayerCollision(Constant.EnemyLayer, i, true);
                Physics.IgnoreLayerCollision(Constant.LocalEnemyLayer, i, true);
                // Hero collides only with Wall, MainPlayer, Fire and Hit.
                if (i == Constant.WallLayer || i == Constant.MainPlayerLayer || i == Constant.FireLayer || i == Constant.HitLayer) {
                    Physics.IgnoreLayerCollision(Constant.HeroLayer, i, false);
                } else {
                    Physics.IgnoreLayerCollision(Constant.HeroLayer, i, true);
                }
                // MiniMap collides only with Audio, Hit, MainPlayer and Wall.
                if (i == Constant.AudioLayer || i == Constant.HitLayer || i == Constant.MainPlayerLayer || i == Constant.WallLayer) {
                    Physics.IgnoreLayerCollision(Constant.MiniMap, i, false);
                } else {
                    Physics.IgnoreLayerCollision(Constant.MiniMap, i, true);
                }
                // Audio collides only with MiniMap, Map, Wall, RecalBox and Bullet.
                if (i == Constant.MiniMap || i == Constant.MapLayer || i == Constant.WallLayer || i == Constant.RecalBoxLayer || i == Constant.BulletLayer) {
                    Physics.IgnoreLayerCollision(Constant.AudioLayer, i, false);
                } else {
                    Physics.IgnoreLayerCollision(Constant.AudioLayer, i, true);
                }
                // Bullet collides only with Audio and Hit.
                if (i == Constant.AudioLayer || i == Constant.HitLayer) {
                    Physics.IgnoreLayerCollision(Constant.BulletLayer, i, false);
                } else {
                    Physics.IgnoreLayerCollision(Constant.BulletLayer, i, true);
                }
                // Fire collides only with Hero, Map, MainPlayer, RecalBox and HideMap.
                if (i == Constant.HeroLayer || i == Constant.MapLayer || i == Constant.MainPlayerLayer || i == Constant.RecalBoxLayer || i == Constant.HideMapLayer) {
                    Physics.IgnoreLayerCollision(Constant.FireLayer, i, false);
                } else {
                    Physics.IgnoreLayerCollision(Constant.FireLayer, i, true);
                }
                // Hit collides with Hero, Map, MainPlayer, Wall, RecalBox, MiniMap and Bullet.
                if (i == Constant.HeroLayer || i == Constant.MapLayer || i == Constant.MainPlayerLayer || i == Constant.WallLayer || i == Constant.RecalBoxLayer || i == Constant.MiniMap || i == Constant.BulletLayer) {
                    Physics.IgnoreLayerCollision(Constant.HitLayer, i, false);
                } else {
                    Physics.IgnoreLayerCollision(Constant.HitLayer, i, true);
                }
                // HeroCenter collides only with MiniMap, Map, Wall, RecalBox, Bullet and AirWall.
                if (i == Constant.MiniMap || i == Constant.MapLayer || i == Constant.WallLayer || i == Constant.RecalBoxLayer || i == Constant.BulletLayer || i == Constant.AirWall) {
                    Physics.IgnoreLayerCollision(Constant.HeroCenter, i, false);
                } else {
                    Physics.IgnoreLayerCollision(Constant.HeroCenter, i, true);
                }
                // Sight collides only with Hero, Map, MainPlayer, RecalBox, HideMap and AirWall.
                if (i == Constant.HeroLayer || i == Constant.MapLayer || i == Constant.MainPlayerLayer || i == Constant.RecalBoxLayer || i == Constant.HideMapLayer || i == Constant.AirWall) {
                    Physics.IgnoreLayerCollision(Constant.SightLayer, i, false);
                } else {
                    Physics.IgnoreLayerCollision(Constant.SightLayer, i, true);
                }
            }
            // These two calls come after the loop, so nothing in the loop can change
            // FaceMainPlayer's final setting against MainPlayer and Map.
            Physics.IgnoreLayerCollision(Constant.FaceMainPlayerLayer, Constant.MainPlayerLayer, true);
            Physics.IgnoreLayerCollision(Constant.FaceMainPlayerLayer, Constant.MapLayer, true);
            ConfigGameSettingLine config = ConfigManager.GetConfig<ConfigGameSetting>().m_dataArr[0];
        }
        /// <summary>
        /// Tick
        /// </summary>
        public void Tick() {
        }
        /// <summary>
        /// 获取当前地图场景
        /// </summary>
        public Transform m_curBuilding { get { return _buildingParent; } }
        /// <summary>
        /// 重置SceneManager
        /// </summary>
        public void Reset() {
            // The init flags are cleared first, so m_isInitBattleScene reads false while teardown
            // runs.
            UISystem.isMinimizeRoom = false;
            _isInitBattleScene = false;
            _isInitSceneItemComp = false;
            _isInitSceneItemRes = false;
            if (_itemEffectParent != null) {
                UnityEngine.Object.Destroy(_effectParent.gameObject);
                _effectParent = null;
            }
            if (_itemEffectParent != null) {
                UnityEngine.Object.Destroy(_itemEffectParent.gameObject);
                _itemEffectParent = null;
            }
            if (_occupyPointUI) {
                _occupyPointUI.Destory();
            }
            // Drops the per-map item state so the next map starts with empty pools and no material
            // cache.
            _sceneItemList = null;
            _sceneItemDic.Clear();
            _matInfoDic.Clear();
            _itemParent = null;
            _needCreateSceneItem = null;
            _sceneItemToc = null;
            // Destroys the battle scene instance through ResourceManager. The _sceneInst field
            // itself keeps its value.
            ResourceManager.Destroy(_sceneInst);
            // Clears the baked lightmaps and probes, so the next scene does not render with this
            // map's lighting data.
            LightmapSettings.lightmaps = null;
            LightmapSettings.lightProbes = null;
            // An exception in any of these manager calls is logged, and the calls after it are
            // skipped. GarbageCollect below runs either way.
            try {
                WorldManager.singleton.OnLeaveBattle();
                SEffectManager.singleton.ReleaseAllRes();
                BattleGOChche.Release();
                if (CameraManager.singleton != null) {
                    CameraManager.singleton.Reset();
                }
                // Battle-typed resources are cleared after the other managers have released their
                // own holds.
                ResourceManager.Clear(EResType.Battle, true);
            }
            catch (System.Exception e) {
                Logger.Error(string.Concat("ReleaseBattleSceneRes Exception : Msg = ", e.Message, " Source = ", e.Source, "\nStack = ", e.StackTrace));
            }
            ResourceManager.GarbageCollect();
        }
        internal void Toc_TotalSceneItems(toc_fight_total_scene_items proto) {
        }

        internal void Toc_ShowSceneItems(toc_fight_scene_items proto) {
        }

        /// <summary>
        /// 加载Empty场景
        /// </summary>
        /// <param name="loadEndCallback">回调</param>
        public void LoadEmptyScene(Action loadEndCallback = null) {
            // Collects garbage before the switch. When Unity reports the "Empty" level,
            // OnLevelWasLoaded clears battle resources and dispatches "game_hall_scene_loaded".
            ResourceManager.GarbageCollect();
            ResourceManager.LoadScene(PathHelper.GetEmptyScenePath(), loadEndCallback, EResType.Scene);
        }
        /// <summary>
        /// 获取一组场景中的骨骼
        /// </summary>
        /// <param name="bone">骨骼名称</param>
        /// <param name="s">起始id</param>
        /// <param name="num">加载的数量</param>
        /// <returns>获取的骨骼列表</returns>
        public List<Transform> GetBone(string bone, int s, int num) {
            // Looks up children named bone plus an index. With bone "Point", s=1 and num=3 it
            // finds Point1, Point2 and Point3. A missing child still adds a null, so the list
            // length is num once the scene is initialized. Before that it is empty.
            List<Transform> ret_bone = new List<Transform>();
            if (m_isInitBattleScene && _configParent != null) {
                for (int i = s; i < s + num; i++) {
                    Transform tr = _configParent.Find(bone + i);
                    ret_bone.Add(tr);
                }
            }
            return ret_bone;
        }
        /// <summary>
        /// 获取一组场景中的骨骼
        /// </summary>
        /// <param name="bone">骨骼名称</param>
        /// <returns>查找到的transform</returns>
        public Transform GetBone(string bone) {
            // Stays null until the battle scene is initialized and Config exists. Transform.Find
            // also accepts slash-separated paths.
            Transform ret_bone = null;
            if (m_isInitBattleScene && _configParent != null) {
                ret_bone = this._configParent.Find(bone);
            }
            return ret_bone;
        }
        /// <summary>
        /// RetireGame
        /// </summary>
        public static void RetireGame() {
            // Web builds ask the platform to reload with the game server id, and PC builds quit.
            // Other platforms reset any running battle, load Empty, and reopen the hall in the
            // load callback.
            if (Driver.m_platform == EnumPlatform.web) {
                PlatformAPI.Call("reloadGame", new object[] { SdkManager.ConvertGameServerID() });
            }
            else if (Driver.m_platform == EnumPlatform.pc) {
                Application.Quit();
            }
            else {
                if (UIManager.IsBattle()) {
                    // Resets before the empty scene starts loading, so battle state and resources
                    // are released first.
                    SceneManager.singleton.Reset();
                }
                SceneManager.singleton.LoadEmptyScene(() => {
                    // Runs in the Empty scene's load callback. It clears every panel and the guide
                    // before the hall panel opens.
                    UIManager.DestroyAllPanel();
                    GuideManager.DestroyGuide(false);
                    ResourceManager.GarbageCollect();
                    UIManager.PopPanel<PanelHall>(new System.Object[] { true }, false, null, true, LayerType.Chat, false, 0.5f);
                });
            }
            // Runs right after the branch, so on other platforms item data is cleared before the
            // Empty scene finishes loading.
            ClearModule();
        }
        /// <summary>
        /// RetireGameWithBattleEnd
        /// </summary>
        public static void RetireGameWithBattleEnd() {
            if (Driver.m_platform == EnumPlatform.web) {
                PlatformAPI.Call("reloadGame", new object[] { SdkManager.ConvertGameServerID() });
            }
            else if (Driver.m_platform == EnumPlatform.pc) {
                Application.Quit();
            }
            else {
                if (UIManager.IsBattle()) {
                    SceneManager.singleton.Reset();
                }
                SceneManager.singleton.LoadEmptyScene(() => {
                    UIManager.DestroyAllPanel();
                    GuideManager.DestroyGuide(false);
                    ResourceManager.GarbageCollect();
                    // Same flow as RetireGame. Only the arguments passed to PanelHall differ:
                    // true, false, true.
                    UIManager.PopPanel<PanelHall>(new System.Object[] { true, false, true }, false, null, true, LayerType.Chat, false, 0.5f);
                });
            }
            ClearModule();
        }
        /// <summary>
        /// Logout
        /// </summary>
        public static void Logout() {
            if (Driver.m_platform == EnumPlatform.web) {
                PlatformAPI.Call("reloadGame", new object[] { SdkManager.ConvertGameServerID() });
            }
            else if (Driver.m_platform == EnumPlatform.pc) {
                Application.Quit();
            }
            else {
                if (UIManager.IsBattle()) {
                    SceneManager.singleton.Reset();
                }
                SceneManager.singleton.LoadEmptyScene(() => {
                    UIManager.DestroyAllPanel();
                    GuideManager.DestroyGuide(false);
                    ResourceManager.GarbageCollect();
                    // Same flow as RetireGame. Only the PanelHall arguments differ: true, true.
                    UIManager.PopPanel<PanelHall>(new System.Object[] { true, true }, false, null, true, LayerType.Chat, false, 0.5f);
                });
            }
            ClearModule();
        }
        /// <summary>
        /// 退出后清除其他数据
        /// </summary>
        private static void ClearModule() {
            // Runs after every exit path to drop item data held for the session.
            ItemDataManager.Clear();
        }
        /// <summary>
        /// StartGame
        /// </summary>
        /// <param name="sender">发送者</param>
        public void StartGame(string sender = null) {
        }

        /// <summary>
        /// LoadBattleScene
        /// </summary>
        public void LoadBattleScene() {
            // Uses _curBattleMapID, so m_curBattleMapID must be set first. There is no load
            // callback here. Setup continues from OnLevelWasLoaded once the "map_" scene is
            // loaded.
            ResourceManager.GarbageCollect();
            ResourceManager.LoadScene(PathHelper.GetBattleScenePath(_curBattleMapID), null, EResType.Scene);
            string pn = "SceneItem/CheckShader";
            // Loads a CheckShader prefab in parallel, places it at y -4399, and attaches
            // CheckShader. A failed load is skipped.
            ResourceManager.LoadBattlePrefab(pn, delegate (GameObject go, uint handle) {
                if (go == null)
                    return;
                go.transform.position = new Vector3(0, -4399, 0);
                go.AddComponent<CheckShader>();
            }, EResType.Battle, false, false);
        }

        /// <summary>
        /// 场景加载完成回调
        /// </summary>
        /// <param name="level">场景编号</param>
        void OnLevelWasLoaded(int level) {
            string curSceneName = Application.loadedLevelName;
            // Every level load starts with the LIGHTPROBE_OFF keyword. LoadLightProbe turns probes
            // on only after its asset loads.
            SetUseLightProbe(false);
            // Level names starting with "map_" are battle maps and start the prefab setup chain.
            // All other levels unlock the cursor.
            if (curSceneName.StartsWith("map_")) {
                LoadBattleScene(_curBattleMapID);
            }
            else {
                Screen.lockCursor = false;
                // Only the "Empty" level clears battle resources and tells listeners the hall
                // scene is ready.
                if (curSceneName == "Empty") {
                    ResourceManager.Clear(EResType.Battle, true);
                    ResourceManager.GarbageCollect();
                    GameDispatcher.Dispatch("game_hall_scene_loaded");
                    Logger.Warning("ExitBattle RamInfo = " + Util.GetMemoryInfo());
                }
            }
        }
        /// <summary>
        /// 预加载战场
        /// </summary>
        /// <param name="sceneID">场景名</param>
        private void LoadBattleScene(int sceneID) {
            // Writes the field directly, so _curMapItemLine is not refreshed here.
            _curBattleMapID = sceneID;
            string name = PathHelper.GetScenePrefabName(sceneID);
            // If the loaded scene already holds the map's root object, its Config, ColliderGroup
            // and Occlusion children are replaced from assets and setup continues at once with
            // handle 0. Otherwise the scene prefab is loaded asynchronously through the same
            // callback.
            GameObject go = GameObject.Find(name);
            if (go != null) {
                string[] strs = new string[] { "Config", "ColliderGroup", "Occlusion" };
                Transform building = go.transform;
                int count = strs.Length;
                for (int i = 0; i < count; i++) {
                    UnityEngine.Object obj;
                    // The asset path depends on load mode. For map 12 in AssetBundle mode, the
                    // bundle is "Scenes/map_12/Prefab+Scenes_map_12" with asset name "Config".
                    // Otherwise the path is "Scenes/map_12/Prefab/Config".
                    if (ResourceManager.m_loadMode == ELoadMode.AssetBundle) {
                        obj = ResourceManager.LoadAsset(string.Format("Scenes/map_{0}/Prefab+Scenes_map_{0}", sceneID), strs[i], typeof(GameObject));
                    }
                    else {
                        // Windows下从Resources文件夹读
                        obj = ResourceManager.LoadAsset(string.Format("Scenes/map_{0}/Prefab/{1}", sceneID, strs[i]));
                    }
                    if (obj != null) {
                        if (building.Find(strs[i]) != null) {
                            // DestroyImmediate removes the old child in this frame, so a later
                            // Find by the same name hits only the new instance.
                            UnityEngine.Object.DestroyImmediate(building.Find(strs[i]).gameObject);
                        }
                        GameObject inst = UnityEngine.Object.Instantiate(obj) as GameObject;
                        inst.name = obj.name;
                        // worldPositionStays false keeps the local transform authored in the
                        // prefab.
                        inst.transform.SetParent(building, false);
                    }
                }
                LoadBattleScenePrefab(go, 0u);
            }
            else {
                string prefab = PathHelper.GetScenePrefabPath(sceneID);
                ResourceManager.LoadBattlePrefab(prefab, LoadBattleScenePrefab, EResType.Battle, true, true);
            }
        }
        /// <summary>
        /// 战斗场景预设加载完成近调用
        /// </summary>
        /// <param name="go">场景预设</param>
        /// <param name="inHandle">资源句柄</param>
        private void LoadBattleScenePrefab(GameObject go, uint inHandle) {
            // On a failed load, none of the init flags are set, so OnBattleSceneLoaded never runs
            // for this map.
            if (go == null) {
                Logger.Error("场景预设加载失败, id " + _curBattleMapID);
                return;
            }
            // Discards a prefab whose name lacks the current id as a substring. The check is a
            // substring match, so id 1 also accepts a name containing "map_12".
            if (!go.name.Contains(_curBattleMapID.ToString())) {
                ResourceManager.Destroy(go);
                return;
            }
            ConfigMapListLine line = ConfigManager.GetConfig<ConfigMapList>().GetLine(_curBattleMapID.ToString());
            // The camera gets this map's sight position and rotation slots only when both the map
            // list row and the camera manager exist.
            if (line != null && CameraManager.singleton != null) {
                CameraManager.singleton.active = true;
                CameraManager.singleton.positionSlot = line.SightPos;
                CameraManager.singleton.angleSlot = line.SightRot;
            }
            _sceneInst = go;
            _buildingParent = go.transform.Find("Scene/Building");
            if (_buildingParent != null) {
                // 静态合批
                StaticBatchingUtility.Combine(_buildingParent.gameObject);
            }
            _itemParent = go.transform.Find("Scene/SceneItem");
            if (_itemParent == null) {
                _itemParent = new GameObject("SceneItem").transform;
                _itemParent.SetParent(_sceneInst.transform);
            }
            // These roots are created at top level, not under the scene instance.
            _effectParent = new GameObject("EffectRoot").transform;
            _itemEffectParent = new GameObject("SceneItemRoot").transform;
            GameObject reclaimRoot = new GameObject("ReclaimRoot");
            _reclaimRoot = reclaimRoot.transform;
            _reclaimRoot.position = new Vector3(4399, 4399, 4399);
            // A missing map list row or an empty LightProbe name means no probe asset is loaded,
            // and the keyword stays LIGHTPROBE_OFF.
            LoadLightProbe(line != null ? line.LightProbe : "");
            InitializeClientSceneItem();
            QualityManager.OnLoadScenePrefab();
            // Disables the scene camera when a hero is already selected and no battle record is
            // playing.
            if (CameraManager.singleton != null && CameraManager.singleton.camera != null && !BattleRecordManager.singleton.isPlaying && WorldManager.singleton.IsHeroSelected()) {
                CameraManager.singleton.camera.enabled = false;
            }
        }

        /// <summary>
        /// LoadOccupyPointUI
        /// </summary>
        private void LoadOccupyPointUI() {
            string pn = PathHelper.GetOccupyPointPath();
            ResourceManager.LoadModel(pn, (go) => {
                if (go == null) {
                    Logger.Warning("加载Occupy失败 SceneID " + _curBattleMapID);
                    return;
                }
                // Places the loaded model at the Pos of the map item row cached by the
                // m_curBattleMapID setter.
                go.transform.position = m_curMapItemLine.Pos;
            }, true);
        }
        /// <summary>
        /// 加载LightMap
        /// </summary>
        private void LoadLightMap() {
            Logger.RecordTime("LoadLightMap");
            string lightmap = PathHelper.GetLightMapPath(_curBattleMapID);
            LightmapData lightmapData = new LightmapData();
            // A successful load replaces the whole lightmap array with one entry holding this
            // texture as lightmapFar.
            ResourceManager.LoadAsset(lightmap, delegate (UnityEngine.Object go) {
                if (go == null) {
                    Logger.Warning("加载LightMap失败 SceneID " + _curBattleMapID);
                    return;
                }
                Texture2D toTexture2D = go as Texture2D;
                lightmapData.lightmapFar = toTexture2D;
                LightmapSettings.lightmaps = new LightmapData[] { lightmapData };
                Logger.PrintTime("LoadLightMap", "");
            }, true);
        }
        /// <summary>
        /// 加载light probe
        /// </summary>
        /// <param name="lightProbe">资源名</param>
        private void LoadLightProbe(string lightProbe) {
            // An empty or null name means the map uses dynamic lighting, so no probe is loaded.
            if (lightProbe.IsNullOrEmpty()) {
                // 使用Dynamic光照，无需加载LightProbe
                return;
            }
            Logger.RecordTime("LoadLightProbe");
            string path = PathHelper.GetLightProbePath(_curBattleMapID, lightProbe);
            ResourceManager.LoadAsset(path, delegate (UnityEngine.Object go) {
                // The keyword follows the load result: LIGHTPROBE_ON only when the asset arrives,
                // otherwise it stays off.
                SetUseLightProbe(go != null);
                if (go == null) {
                    Logger.Warning("加载LightProbe失败 SceneID " + _curBattleMapID);
                    return;
                }
                LightmapSettings.lightProbes = go as LightProbes;
                Logger.PrintTime("LoadLightProbe", "");
            }, true);
        }

        /// <summary>
        /// 初始化客户端部分场景物件
        /// </summary>
        private void InitializeClientSceneItem() {
            ConfigSceneItem configClientSceneItem = GlobalConfig.configSceneItem;
            ConfigMapItemLine configOfMap = ConfigManager.GetConfig<ConfigMapItem>().GetLine(_curBattleMapID);
            // A map with no item config still finishes setup: the resource flag is set and the
            // chain continues without items.
            if (configOfMap == null) {
                Logger.Warning("躲猫猫没有配置酌定物件 ConfigMapItemLine null, id = " + _curBattleMapID);
                _isInitSceneItemRes = true;
                OnClientSceneItemLoaded();
                return;
            }
            Logger.RecordTime("InitializeClientSceneItem");
            HashSet<ResourceItem> resHashSet = new HashSet<ResourceItem>();
            // Item i is loaded only if GameRules[i] exists and its '|'-separated list contains the
            // current game rule. For example, the entry "2|5" matches rule 5. Indexes beyond
            // GameRules are skipped.
            for (int i = 0; i < configOfMap.DMMItemID.Length; i++) {

                if (i < configOfMap.GameRules.Length) {
                    string[] gameRules = configOfMap.GameRules[i].Split('|');
                    if (ExtendFuncHelper.IndexOf(gameRules, WorldManager.singleton.GetGameRule()) != -1) {
                        ConfigSceneItemLine itemLine = configClientSceneItem.GetLine(configOfMap.DMMItemID[i]);
                        ResourceItem resItem = new ResourceItem("SceneItem/" + itemLine.Model, false);
                        resItem.SetType(EResType.Battle);
                        resHashSet.Add(resItem);
                    }
                }
            }
            // A loading panel covers the batch load and is hidden in the completion callback.
            PanelLoading loadingPanel = UIManager.PopPanel<PanelLoading>(null, false, null, false, LayerType.Loading, true, 0.5f);
            ResourceManager.LoadMulti(ExtendFuncHelper.ToArray(resHashSet), null, delegate () {
                // The second pass repeats the same rule filter and instantiates each matching item
                // from the resources loaded above.
                for (int i = 0; i < configOfMap.DMMItemID.Length; i++) {
                    if (i < configOfMap.GameRules.Length) {
                        string[] gameRules = configOfMap.GameRules[i].Split('|');
                        if (ExtendFuncHelper.IndexOf(gameRules, WorldManager.singleton.GetGameRule()) != -1) {
                            // Copies i so each load callback keeps its own index. Capturing the
                            // loop variable itself would give every callback the value i has when
                            // the loop ends.
                            int index = i;
                            ConfigSceneItemLine itemLine = configClientSceneItem.GetLine(configOfMap.DMMItemID[index]);
                            ResourceManager.LoadBattlePrefab("SceneItem/" + itemLine.Model, delegate (GameObject go, uint handle) {
                                Transform goTrans = go.transform;
                                goTrans.SetParent(_itemParent);
                                // Position, rotation and scale come from arrays indexed in
                                // parallel with DMMItemID, so all four must be at least as long as
                                // the highest used index.
                                goTrans.position = configOfMap.DMMItemPos[index];
                                goTrans.eulerAngles = configOfMap.DMMItemRot[index];
                                goTrans.localScale = configOfMap.DMMItemScale[index];
                                SetItemTransformWithConfig(go, itemLine);
                            }, EResType.Battle, false, false);
                        }
                    }
                }
                loadingPanel.HidePanel();
                Logger.PrintTime("InitializeClientSceneItem", configOfMap.DMMItemID.Length.ToString());
                // Called once every per-item load has been issued. Whether each item callback has
                // already run at this point depends on LoadBattlePrefab.
                _isInitSceneItemRes = true;
                OnClientSceneItemLoaded();
            });
        }
        /// <summary>
        /// 客户端场景物件加载完成
        /// </summary>
        private void OnClientSceneItemLoaded() {
            // Without the resource flag, neither scene items nor the battle scene are initialized.
            if (!_isInitSceneItemRes)
                return;
            _isInitSceneItemComp = true;
            // Scene items are set up first, then the rest of the battle scene.
            InitializeSceneItems();
            OnBattleSceneLoaded();
        }
        /// <summary>
        /// 初始化场景物件
        /// </summary>
        private void InitializeSceneItems() {
            // Needs both the component flag and a server item list. With either missing, the pools
            // are left untouched.
            if (!_isInitSceneItemComp || _sceneItemToc == null)
                return;
            Logger.Log("InitializeSceneItems");
            foreach (KeyValuePair<int, List<GameObject>> kvp in _sceneItemDic) {
                for (int i = 0; i < kvp.Value.Count; i++) {
                    // Every pooled item is deactivated, so all of them count as unused for
                    // GetUnusedSceneItem.
                    kvp.Value[i].TrySetActive(false);
                }
            }
            CreateSceneItem();
        }
        /// <summary>
        /// 创建场景物件
        /// </summary>
        private void CreateSceneItem() {
            // Logs the needed item count from _sceneItemToc and the created count between a
            // RecordTime/PrintTime pair.
            Logger.RecordTime("CreateSceneItem");
            ConfigManager.GetConfig<ConfigSceneItem>();
            int createNum = 0;
            string sb = "\n";
            Logger.PrintTime("CreateSceneItem", "NeedNum:" + _sceneItemToc.Length + "CreanteNum = " + createNum + sb);
        }
        /// <summary>
        /// 配置场景物件表现
        /// </summary>
        /// <param name="obj">场景物件</param>
        /// <param name="configSceneItem">场景物件表格数据</param>
        private void SetItemTransformWithConfig(GameObject obj, ConfigSceneItemLine configSceneItem) {
            Transform objTrans = obj.transform;
            // Moves the item and all its children to MapLayer, then tags its colliders with the
            // configured hit material and enables light probes.
            ExtendFuncHelper.ApplyLayer(obj, Constant.MapLayer, null, null, true);
            // 设置物件的材质
            SetItemTransformMat(objTrans, (EMat)configSceneItem.Material, (ESceneItemType)configSceneItem.Type);
            // 使用LightProbe
            GameObjectHelper.UseLightProbe(objTrans);
        }
        /// <summary>
        /// 战斗场景加载完成
        /// </summary>
        private void OnBattleSceneLoaded() {
            Logger.Warning("OnBattleSceneLoaded");
            // The flag is set before InitializeBattleScene, so GetBone works during mode setup,
            // and listeners of the dispatched event see it as true.
            _isInitBattleScene = true;
            InitializeBattleScene(_sceneInst);
            GameDispatcher.Dispatch("game_battle_scene_loaded");
            m_isInitDeathZone = false;
        }
        /// <summary>
        /// 初始化战场场景参数
        /// </summary>
        /// <param name="go">场景预设</param>
        private void InitializeBattleScene(GameObject go) {
            Transform sceneTf = go.transform;
            // === 设置Layer ===
            if (_buildingParent != null) {
                // building层父节点
                ExtendFuncHelper.ApplyLayer(_buildingParent.gameObject, Constant.MapLayer, null, null, true);
            }
            else {
                // A missing Building root is logged and skipped. Its shader replacement in
                // Lightmap also does nothing.
                Logger.Error("策划场景问题 Can't find Scene Child: Scene/Building, SceneName: " + go.name);
            }
            // The building colliders go to MapLayer, and airwall colliders go to AirWall.
            Transform buildingCol = sceneTf.Find("ColliderGroup/building");
            if (buildingCol != null) {
                // building碰撞组父节点
                ExtendFuncHelper.ApplyLayer(buildingCol.gameObject, Constant.MapLayer, null, null, true);
            }
            else {
                Logger.Error("策划场景问题 Can't find Scene Child: ColliderGroup/building, SceneName: " + go.name);
            }
            if (_buildingParent != null) {
                // skybox层父节点
                Transform skyTF = ExtendFuncHelper.Find2(_buildingParent, "skybox", true);
                if (skyTF != null) {
                    skyTF.gameObject.layer = Constant.SkyboxLayer;
                }
            }
            Transform airWall = sceneTf.Find("ColliderGroup/airwall");
            if (airWall != null) {
                // airwall层父节点
                ExtendFuncHelper.ApplyLayer(airWall.gameObject, Constant.AirWall, null, null, true);
            }
            Transform ladder = sceneTf.Find("ColliderGroup/ladder");
            if (ladder != null) {
                // Every traversed ladder child becomes a LadderLayer trigger with a LadderEvent.
                // GetComponent's result is used without a check, so each child needs a
                // BoxCollider.
                GameObjectHelper.VisitChildByTraverse(ladder, (child) => {
                    child.layer = Constant.LadderLayer;
                    BoxCollider boxCollider = GameObjectHelper.GetComponent<BoxCollider>(child);
                    boxCollider.isTrigger = true;
                    child.AddMissingComponent<LadderEvent>();
                }, false);
            }
            // Springs are set up only when the map rule for this map and game rule has UseSpring
            // equal to 1.
            var config = ConfigManager.GetConfig<ConfigMapRule>().GetRule(SceneManager.singleton.m_curBattleMapID, WorldManager.singleton.GetGameRule());
            if (config != null && config.UseSpring == 1) {
                Transform spring = sceneTf.Find("ColliderGroup/spring");
                if (spring != null) {
                    GameObjectHelper.VisitChildByTraverse(spring, delegate (GameObject child) {
                        //子节点
                        child.layer = Constant.LadderLayer;
                        // Children whose names start with "slot" keep LadderLayer but get no
                        // trigger or SpringEvent.
                        if (child.name.StartsWith("slot")) {
                            return;
                        }
                        BoxCollider boxCollider = GameObjectHelper.GetComponent<BoxCollider>(child);
                        boxCollider.isTrigger = true;
                        // The component is added before the name is checked, so a rejected name
                        // leaves a SpringEvent on which Init was not called.
                        SpringEvent springEvent = child.AddMissingComponent<SpringEvent>();
                        // A name is split on '-'. For example, "fx-2-0.5-6" gives effect fx,
                        // diameter 2, effect height offset 0.5 and jump height 6. Because '-' is
                        // the separator, negative values cannot be written.
                        string[] listName = child.name.Split(new char[] { '-' });
                        if (listName == null || listName.Length != 4 && listName.Length != 6) {
                            Logger.Error("弹簧名称【" + child.name + "】格式错误，名称格式：特效名-直径-特效高度位移-跳跃高度[-强制方向-速度]");
                            return;
                        }
                        string path = listName[0]; //文件路径
                        float springDiameter = 0; //弹簧直径
                        float.TryParse(listName[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out springDiameter);
                        float heightmove = 0;
                        float.TryParse(listName[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out heightmove);
                        float jumpheight = 0; //跳跃高度
                        float.TryParse(listName[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out jumpheight);

                        // A failed parse leaves 0, so a bad diameter or jump height is rejected. A
                        // bad height offset silently becomes 0.
                        if (string.IsNullOrEmpty(path) || springDiameter <= 0 || jumpheight <= 0) {
                            Logger.Error("弹簧名称【" + child.name + "】输入有误，名称格式：特效名-直径-特效高度位移-跳跃高度[-强制方向-速度]");
                            return;
                        }
                        int isForward = 0; //0 不强制方向；1 强制方向
                        float speed = 0; //特殊速度
                        // A six-part name such as "fx-2-0.5-6-1-12" forces the jump direction to
                        // the child's forward and sets speed 12. Only the value 1 forces the
                        // direction.
                        if (listName.Length == 6) {
                            int.TryParse(listName[4], out isForward);
                            float.TryParse(listName[5], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out speed);
                        }
                        springEvent.Init(path, springDiameter, heightmove, jumpheight, isForward == 1, child.transform.forward, speed);
                    }, false);
                }
            }
            Transform deathbox = sceneTf.Find("ColliderGroup/deathbox");
            if (deathbox != null) {
                // Deathbox colliders move to IgnoreRaycast.
                ExtendFuncHelper.ApplyLayer(deathbox.gameObject, Constant.IgnoreRaycast, null, null, true);
            }
            Transform effect = sceneTf.Find("Scene/Effect");
            if (effect != null) {
                ExtendFuncHelper.ApplyLayer(effect.gameObject, Constant.BlockFxRayLayer, null, null, true);
                // Effect children are grouped by name for ShowOcclusion. Entries add up across
                // loads until ExitBattleScene clears the map.
                for (int i = 0, max = effect.childCount; i < max; i++) {
                    List<GameObject> list = null;
                    Transform child = effect.GetChild(i);
                    if (!_effectDic.TryGetValue(child.name, out list)) {
                        list = new List<GameObject>();
                        _effectDic.Add(child.name, list);
                    }
                    list.Add(child.gameObject);
                }
            }
            // When the lightmap shader loads, Lightmap swaps it onto the building renderers.
            ResourceManager.LoadShader("FPS/Texture_Lightmap", Lightmap, false);
            Transform collider = sceneTf.Find("ColliderGroup");
            _itemColliderGroupList = new List<GameObject>();
            _itemColliderList = new List<Collider>();
            if (collider != null) {
                // Only visited children with a Collider are added, to both lists at once, which
                // keeps them index-aligned.
                collider.VisitChild(delegate (GameObject child) {
                    Collider c = child.GetComponent<Collider>();
                    if (c != null) {
                        _itemColliderGroupList.Add(child);
                        _itemColliderList.Add(c);
                    }
                }, false);
            }
            // Cleared before the Direction children are registered again by SetOcclusion.
            _groundBoardDic.Clear();
            Transform occlTransform = sceneTf.Find("Config/Direction");
            if (occlTransform != null) {
                ExtendFuncHelper.VisitChild(occlTransform, (child) => {
                    SetOcclusion(child);
                }, false);
            }
            // Config子节点
            _configParent = sceneTf.Find("Config");
            if (_configParent != null) {
                // Every collider under each DeathZone child gets a DeathZoneTrigger.
                Transform deathZone = _configParent.Find("DeathZone");
                if (deathZone != null) {
                    int deathZoneChildCount = deathZone.childCount;
                    for (int i = 0; i < deathZoneChildCount; i++) {
                        var colliders = deathZone.GetChild(i).GetComponentsInChildren<Collider>();
                        foreach (Collider c in colliders) {
                            c.gameObject.AddComponent<DeathZoneTrigger>();
                        }
                    }
                }
                // Game mode decides the setup. A type equal to "attack" gets race setup, any type
                // containing "team_pvp" gets team PvP, and everything else gets team deathmatch.
                // Without a Config child, none of them runs.
                if (WorldManager.singleton.GetGameRuleLine().GameType.Equals("attack")) {
                    InitializeRaceData(null);
                    return;
                }
                if (WorldManager.singleton.GetGameRuleLine().GameType.Contains("team_pvp")) {
                    TeamPvpInitialization(null);
                    return;
                }
                TeamDMInitialization(null);
            }
        }
        /// <summary>
        /// 初始化团队死斗数据
        /// </summary>
        /// <param name="go">占点预设</param>
        private void TeamDMInitialization(GameObject go = null) {
            // 初始化英雄选择区域
            for (int i = 1; i <= 2; i++) {
                // HomeZone1 and HomeZone2 colliders become HomeZoneTriggers. A missing zone is
                // only logged.
                Transform home = _configParent.Find("HomeZone" + i);
                if (home != null) {
                    var colliders = home.GetComponentsInChildren<Collider>();
                    foreach (Collider c in colliders) {
                        c.gameObject.AddComponent<HomeZoneTrigger>();
                    }
                }
                else {
                    Logger.Warning("找不到英雄选择区域 HomeZone" + i);
                }
            }
            m_doorList.Clear();
            // DoorControls already in the scene are kept, then Door1 to Door4 each add a new
            // DoorControl per collider.
            m_doorList.AddRange(_sceneInst.GetComponentsInChildren<DoorControl>());
            for (int i = 1; i <= 4; i++) {
                Transform homeDoors = _configParent.Find("Door" + i);
                if (homeDoors != null) {
                    var colliders = homeDoors.GetComponentsInChildren<Collider>();
                    foreach (Collider c in colliders) {
                        DoorControl dc = c.gameObject.AddComponent<DoorControl>();
                        m_doorList.Add(dc);
                    }
                }
            }
            // 初始化英雄出生区域
            for (int i = 1; i <= 2; i++) {
                // Only BoxColliders in BornArea1 and BornArea2 get triggers. They are not added to
                // m_bornAreaList in this mode.
                Transform bornArea = _configParent.Find("BornAreas/BornArea" + i);
                if (bornArea != null) {
                    var colliders = bornArea.GetComponentsInChildren<Collider>();
                    foreach (Collider c in colliders) {
                        if (c is BoxCollider) {
                            c.gameObject.AddComponent<BornAreaTrigger>();
                        }
                    }
                }
            }
            for (int i = 1; i <= 2; i++) {
                Transform guideLine = _configParent.Find("GuideLine" + i);
                if (guideLine != null) {
                    guideLine.gameObject.AddComponent<SceneGuideLineControl>();
                }
            }
            // Only TargetPoint1 gets the cross-wall UI. Its colliders are made triggers so units
            // can pass through.
            Transform targetPoint = _configParent.Find("TargetPoints/TargetPoint1");
            if (targetPoint != null) {
                _occupyPointUI = OccupyPointCrossWallUI.CreateCossWallUI(targetPoint, new Vector3(0, 1, 0));
                var colliders = targetPoint.GetComponentsInChildren<Collider>();
                foreach (Collider c in colliders) {
                    c.isTrigger = true;
                }
            }
            // The blue, orange and red frame children are wired to the control only when each is
            // present.
            Transform flag = _configParent.Find("TargetPointFrame");
            if (flag != null) {
                SceneTargetPointFrameControl control = flag.gameObject.AddComponent<SceneTargetPointFrameControl>();
                Transform child = flag.Find("mubiaodianlunkuolan");
                if (child != null) {
                    control.BlueFlagGo = child.gameObject;
                }
                child = flag.Find("mubiaodianlunkuocheng");
                if (child != null) {
                    control.OrangeFlagGo = child.gameObject;
                }
                child = flag.Find("mubiaodianlunkuohong");
                if (child != null) {
                    control.RedFlagGo = child.gameObject;
                }
            }
        }
        /// <summary>
        /// 初始化团队竞技数据
        /// </summary>
        /// <param name="go">占点预设</param>
        private void TeamPvpInitialization(GameObject go = null) {
            // 初始化英雄选择区域
            for (int i = 1; i <= 2; i++) {
                Transform home = _configParent.Find("HomeZone" + i);
                if (home != null) {
                    var colliders = home.GetComponentsInChildren<Collider>();
                    foreach (Collider c in colliders) {
                        c.gameObject.AddComponent<HomeZoneTrigger>();
                    }
                }
                else {
                    Logger.Warning("找不到英雄选择区域 HomeZone" + i);
                }
            }
            // Team PvP adds no DoorControls, so the door list stays empty.
            m_doorList.Clear();
            // 初始化英雄出生区域
            for (int i = 1; i <= 2; i++) {
                Transform bornArea = _configParent.Find("BornAreas/BornArea" + i);
                if (bornArea != null) {
                    var colliders = bornArea.GetComponentsInChildren<Collider>();
                    foreach (Collider c in colliders) {
                        if (c is BoxCollider) {
                            c.gameObject.AddComponent<BornAreaTrigger>();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 抢夺战数据初始化
        /// </summary>
        /// <param name="go">占点预设</param>
        private void InitializeRaceData(GameObject go = null) {
            _gameModeRange.Clear();
            m_raceZonePathDis = 0;
            // Race setup reads childCount on HomeZone, BornAreas, CarDoorTriggers and TargetPoints
            // without null checks, so all four must exist under Config.
            Transform homeZoneRoot = _configParent.Find("HomeZone");
            int homezoneCount = homeZoneRoot.childCount;
            Transform home = null;
            // Children are found by numbered name up to the child count. With three children, only
            // HomeZone1 to HomeZone3 are tried.
            for (int i = 1; i <= homezoneCount; i++) {
                home = homeZoneRoot.Find("HomeZone" + i);
                if (home != null) {
                    Collider[] colliders = home.GetComponentsInChildren<Collider>();
                    foreach (Collider c in colliders) {
                        c.gameObject.AddComponent<HomeZoneTrigger>();
                    }
                    _gameModeRange.Add(home.name, home.gameObject);
                }
                else {
                    Logger.Warning("找不到英雄选择区域 HomeZone" + i);
                }
            }
            m_doorList.Clear();
            m_doorList.AddRange(_sceneInst.GetComponentsInChildren<DoorControl>());
            // Race mode reads only Door1 and Door2.
            for (int i = 1; i <= 2; i++) {
                Transform homeDoors = _configParent.Find("Door" + i);
                if (homeDoors != null) {
                    var colliders = homeDoors.GetComponentsInChildren<Collider>();
                    foreach (Collider c in colliders) {
                        DoorControl dc = c.gameObject.AddComponent<DoorControl>();
                        m_doorList.Add(dc);
                    }
                }
            }
            m_bornAreaList.Clear();
            int bornAreaCount = _configParent.Find("BornAreas").childCount;
            for (int i = 1; i <= bornAreaCount; i++) {
                Transform bornArea = _configParent.Find("BornAreas/BornArea" + i);
                if (bornArea != null) {
                    var colliders = bornArea.GetComponentsInChildren<Collider>();
                    foreach (Collider c in colliders) {
                        if (c is BoxCollider) {
                            m_bornAreaList.Add(c.gameObject.AddComponent<BornAreaTrigger>());
                        }
                    }
                }
            }
            // CarDoorTriggers/trigger1 to triggerN each get a CarDoorTrigger.
            int carDoorCount = _configParent.Find("CarDoorTriggers").childCount;
            for (int i = 1; i <= carDoorCount; i++) {
                Transform doorTrigger = _configParent.Find("CarDoorTriggers/trigger" + i);
                if (doorTrigger != null) {
                    doorTrigger.gameObject.AddComponent<CarDoorTrigger>();
                }
            }

            for (int i = 1; i <= 2; i++) {
                Transform guideLine = _configParent.Find("GuideLine" + i);
                if (guideLine != null) {
                    guideLine.gameObject.AddComponent<SceneGuideLineControl>();
                }
            }
            m_occupyPointList.Clear();
            m_pointList.Clear();
            m_pointDic.Clear();
            m_raceZoneData = null;
            Transform tran = _configParent.Find("TargetPoints");
            // Each TargetPoint i needs Type, BornArea/atk, BornArea/def and UnlockCD, with the
            // value stored as the first child's name. For example, a child named "30" under
            // UnlockCD gives 30. Bad names throw and stop setup.
            for (int i = 1; i <= tran.childCount; i++) {
                PointData data = new PointData();
                data.targetId = i;
                data.wayPoint = new List<Vector3>();
                Transform targetPoint = tran.Find(string.Format("TargetPoint{0}", i));
                data.pointType = (ADPointType)Enum.Parse(typeof(ADPointType), targetPoint.Find("Type").GetChild(0).name);
                data.atkBornArea = int.Parse(targetPoint.Find("BornArea/atk").GetChild(0).name);
                data.defBornArea = int.Parse(targetPoint.Find("BornArea/def").GetChild(0).name);
                data.unLockCD = int.Parse(targetPoint.Find("UnlockCD").GetChild(0).name);
                // A car point's path starts at its grounded Rect. Each grounded Route child then
                // adds the segment length. On flat ground, Rect at (0,0,0) and children at (3,0,4)
                // and (3,0,10) give 5 plus 6, so 11.
                if (data.pointType == ADPointType.car) {
                    data.passedMails = m_raceZonePathDis;
                    data.wayPoint.Add(GetGround(targetPoint.Find("Rect").position));
                    Vector3 previousPosition = data.wayPoint[0];
                    if (targetPoint != null) {
                        Transform routeTrans = targetPoint.Find("Route");
                        if (routeTrans != null) {
                            for (int j = 0; j < routeTrans.childCount; j++) {
                                data.wayPoint.Add(GetGround(routeTrans.GetChild(j).position));
                                data.countDistance += Vector3.Distance(previousPosition, data.wayPoint[j + 1]);
                                m_raceZonePathDis += Vector3.Distance(previousPosition, data.wayPoint[j + 1]);
                                previousPosition = data.wayPoint[j + 1];
                            }
                        }
                    }
                    // Only the first car point becomes m_raceZoneData.
                    if (m_raceZoneData == null) {
                        m_raceZoneData = data;
                    }
                }
                m_pointList.Add(data);
                m_pointDic.Add(data.targetId, data);
                // The occupy list gets one entry per iteration, so this holds only for
                // TargetPoint1, the single point with the cross-wall UI and trigger colliders.
                if (targetPoint != null && m_occupyPointList.Count == 0) {
                    _occupyPointUI = OccupyPointCrossWallUI.CreateCossWallUI(targetPoint, new Vector3(0, 1, 0));
                    var colliders = targetPoint.GetComponentsInChildren<Collider>();
                    foreach (Collider c in colliders) {
                        c.isTrigger = true;
                    }
                }
                // The frame is looked up under each target point here, not under Config as in team
                // deathmatch.
                Transform flag = targetPoint.Find("TargetPointFrame");
                if (flag != null) {
                    SceneTargetPointFrameControl control = flag.gameObject.AddComponent<SceneTargetPointFrameControl>();
                    Transform child = flag.Find("mubiaodianlunkuolan");
                    if (child != null) {
                        control.BlueFlagGo = child.gameObject;
                    }
                    child = flag.Find("mubiaodianlunkuocheng");
                    if (child != null) {
                        control.OrangeFlagGo = child.gameObject;
                    }
                    child = flag.Find("mubiaodianlunkuohong");
                    if (child != null) {
                        control.RedFlagGo = child.gameObject;
                    }
                }
                // TargetPoint1 is activated and every later point is hidden.
                if (m_occupyPointList.Count == 0) {
                    targetPoint.gameObject.TrySetActive(true);
                }
                else {
                    targetPoint.gameObject.TrySetActive(false);
                }
                m_occupyPointList.Add(targetPoint.gameObject);
            }
        }

        /// <summary>
        /// 设置传入transform为材质动画复原类型
        /// </summary>
        /// <param name="tran">场景物件Transform</param>
        /// <param name="Emat">场景物件材质类型</param>
        /// <param name="ItemType">场景物件类型</param>
        private void SetItemTransformMat(Transform tran, EMat Emat, ESceneItemType ItemType) {
            // Each visited child with a Collider gets a MatInfo, added only if missing, and its
            // material is cached by instance id for GetMaterialEffect.
            tran.VisitChild((child) => {
                Collider collide = child.GetComponent<Collider>();
                if (collide != null) {
                    MatInfo mat = child.AddMissingComponent<MatInfo>();
                    mat.matValue = Emat;
                    _matInfoDic[mat.gameObject.GetInstanceID()] = Emat;
                }
            }, true);
        }
        /// <summary>
        /// 根据ID获取地面板物件
        /// </summary>
        /// <param name="sceneItemDMMInstID">物件ID</param>
        public GameObject GetSceneItem(int sceneItemDMMInstID) {
            // Looks up the Direction child registered under this id. Returns null for an unknown
            // id.
            GameObject ret = null;
            _groundBoardDic.TryGetValue(sceneItemDMMInstID, out ret);
            return ret;
        }
        /// <summary>
        /// 获取未重用的场景物件
        /// </summary>
        /// <param name="sceneItemDMMID">场景物件ID</param>
        /// <returns>未重用的场景物件</returns>
        private GameObject GetUnusedSceneItem(int sceneItemDMMID) {
            GameObject ret = null;
            List<GameObject> list;
            // Returns the first inactive instance for the id. Returns null when the id has no pool
            // or every instance is active.
            if (_sceneItemDic.TryGetValue(sceneItemDMMID, out list)) {
                for (int i = 0; i < list.Count; i++) {
                    if (!list[i].activeSelf) {
                        ret = list[i];
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 退出当前场景
        /// </summary>
        public void ExitBattleScene() {
            // Battle lists and panels are cleared first. Reset then releases scene resources,
            // listeners are told, and loading Empty runs the hall branch of OnLevelWasLoaded.
            _itemColliderList = null;
            _itemColliderGroupList = null;
            _effectDic.Clear();
            _groundBoardDic.Clear();
            m_doorList.Clear();
            m_pointList.Clear();
            if (_occupyPointUI != null) {
                _occupyPointUI.Destory();
            }
            UIManager.DestroyAllPanel();
            Reset();
            GameDispatcher.Dispatch("game_exit_battle_scene");
            if (BattleDataCenter.singleton != null) {
                BattleDataCenter.singleton.OnExitBattle();
            }
            ResourceManager.Clear(EResType.Battle, true);
            LoadEmptyScene();
        }

        /// <summary>
        /// 根据地表位置获取坐标点材质类型
        /// </summary>
        /// <param name="go">命中物体</param>
        /// <returns>坐标点材质类型</returns>
        public static int GetMaterialEffect(GameObject go) {
            // A null object returns 1 and logs an error. Every other lookup goes through
            // singleton, so a SceneManager must exist.
            if (go == null) {
                Logger.Error("GetMaterialEffect arg 'go' is null");
                return 1;
            }
            EMat eMatType;
            // Cached results win, so the material of an object, once read, stays fixed until Reset
            // clears the cache.
            if (singleton._matInfoDic.TryGetValue(go.GetInstanceID(), out eMatType)) {
                return (int)eMatType;
            }
            MatInfo matInfo = go.GetComponent<MatInfo>();
            if (matInfo != null) {
                eMatType = matInfo.matValue;
            }
            else {
                // Without MatInfo, the name decides: "head_01" gives Head, "Bip_Spine" or exactly
                // "selfhit" gives Self. "head" is tested first. Any other name keeps the enum's
                // zero value left by TryGetValue.
                string name = go.name;
                if (name.Contains("head")) {
                    eMatType = EMat.EMtat_Head;
                }
                else if (name.Contains("Bip_") || name == "selfhit") {
                    eMatType = EMat.EMtat_Self;
                }
            }
            singleton._matInfoDic[go.GetInstanceID()] = eMatType;
            return (int)eMatType;
        }
        /// <summary>
        /// 获取地面坐标
        /// </summary>
        /// <param name="pos">x，z坐标</param>
        /// <returns>地表坐标</returns>
        public static Vector3 GetGround(Vector3 pos) {
            // Casts down from CastHeight above pos for up to 100 units against GroundMask. A hit
            // returns the ground point 0.01 higher. A miss returns pos raised by CastHeight, not
            // the original.
            pos.y = pos.y + Constant.CastHeight;
            RaycastHit hit;
            if (Physics.Raycast(pos, Vector3.down, out hit, 100, Constant.GroundMask)) {
                return hit.point + new Vector3(0, 0.01f, 0);
            }
            return pos;
        }
        /// <summary>
        /// 获取攻击点地表坐标
        /// </summary>
        /// <param name="pos">射线位置</param>
        /// <param name="p">英雄transform</param>
        /// <returns>攻击点地面坐标</returns>
        public static Vector3 GetGround(Vector3 pos, HeroBase p, float distance) {
            RaycastHit hit;
            // pos is an offset from the hero. The target's height comes from a downward cast, and
            // a second ray from the hero along the offset, up to distance, clamps x and z to any
            // wall it hits.
            Vector3 targetPos = pos + p.position;
            Vector3 downPos = targetPos;
            downPos.y = downPos.y + Constant.CastHeight;
            if (Physics.Raycast(downPos, Vector3.down, out hit, 100, Constant.GroundMask)) {
                targetPos = hit.point;
            }
            if (Physics.Raycast(p.position, pos, out hit, distance, Constant.GroundMask)) {
                targetPos.x = hit.point.x;
                targetPos.z = hit.point.z;
            }
            return targetPos;
        }
        /// <summary>
        /// 战场是否加载完成
        /// </summary>
        public void BattleUnloadComplete() {
            // Only clears the init flag. Reset still owns all resource cleanup.
            _isInitBattleScene = false;
        }
        /// <summary>
        /// 控制隐蔽物件渲染
        /// </summary>
        /// <param name="keys">名字</param>
        /// <param name="show">显示开关</param>
        public void ShowOcclusion(string[] keys, bool show) {
            // Keys are effect child names, and every object sharing a name is toggled together.
            // Unknown keys are skipped.
            if (keys == null || _effectDic.Count == 0) {
                return;
            }
            List<GameObject> trans = null;
            for (int i = 0; i < keys.Length; i++) {
                if (_effectDic.TryGetValue(keys[i], out trans)) {
                    if (trans != null) {
                        var len = trans.Count;
                        for (int j = 0; j < len; j++) {
                            trans[j].TrySetActive(show);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 是否初始化玩家阵营
        /// </summary>
        public bool m_isInitBattleScene { get { return _isInitBattleScene; } }
        /// <summary>
        /// 死亡区域初始化标记
        /// </summary>
        public bool m_isInitDeathZone {
            get { return _isInitDeathZone; }
            set { _isInitDeathZone = value; }
        }
        /// <summary>
        /// 获取特效容器
        /// </summary>
        public Transform m_effectsParent { get { return _effectParent; } }
        /// <summary>
        /// 获取回收场景物件层
        /// </summary>
        public Transform m_reclaimRoot { get { return _reclaimRoot; } }
        /// <summary>
        /// 获取场景物件容器
        /// </summary>
        public Transform m_itemEffectsParent { get { return _itemEffectParent; } }
        /// <summary>
        /// 获取当前地图出生点
        /// </summary>
        public Vector3 m_bornAreaHiddenPos { get { return _bornAreaHiddenPos; } }
        /// <summary>
        /// 战场地图ID
        /// </summary>
        public int m_curBattleMapID {
            get { return _curBattleMapID; }
            set {
                // Also reloads the map item row, which is null when ConfigMapItem has no row for
                // this id.
                _curBattleMapID = value;
                _curMapItemLine = ConfigManager.GetConfig<ConfigMapItem>().GetLine(_curBattleMapID);
            }
        }
        /// <summary>
        /// 获取当前地图场景物件预设
        /// </summary>
        public GameObject m_sceneInst { get { return _sceneInst; } }
        /// <summary>
        /// 获取战场配置
        /// </summary>
        public ConfigMapItemLine m_curMapItemLine { get { return _curMapItemLine; } }
        /// <summary>
        /// 检查场景中所有DMM物件渲染
        /// </summary>
        /// <param name="useProbe">是否使用probe渲染</param>
        public void CheckDMMItem(bool useProbe) {
            // Logs renderers whose shared material shader is not "FPS/LightProbe_Texture" or that
            // have probes off, then sets probes on all of them to useProbe.
            Renderer[] renderers = _itemParent.GetComponentsInChildren<Renderer>();
            Logger.Warning("CheckDMMItem Renderer Cnt = " + renderers.Length);
            for (int i = 0; i < renderers.Length; i++) {
                Renderer r = renderers[i];
                if (ExtendFuncHelper.GetSharedMaterial(r).shader.name != "FPS/LightProbe_Texture") {
                    Logger.Error("DMMItem Shader is " + ExtendFuncHelper.GetSharedMaterial(r).shader.name);
                }
                if (!r.useLightProbes) {
                    Logger.Error("DMMItem useLightProbe is false! " + r.name);
                }
            }
            for (int i = 0; i < renderers.Length; i++) {
                Renderer r = renderers[i];
                r.useLightProbes = useProbe;
            }
        }
        /// <summary>
        /// 材质刷新
        /// </summary>
        public void RefreshItemMat() {
            Logger.Warning("RefreshItemMat");
            Renderer[] renderers = _itemParent.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers) {
                // Gives each renderer its own copy of its shared material, so later edits affect
                // only that renderer, and turns probes back on.
                r.material = new Material(ExtendFuncHelper.GetSharedMaterial(r));
                r.useLightProbes = true;
            }
        }
        /// <summary>
        /// 检查场景中所有材质
        /// </summary>
        public void CheckItemMat() {
            Logger.Warning("LightProbe = " + (LightmapSettings.lightProbes == null ? "null" : LightmapSettings.lightProbes.name));
            Renderer[] renderers = _itemParent.GetComponentsInChildren<Renderer>();
            // Logs mesh, material and shader names for each item renderer to tell map items apart
            // from server-sent ones.
            foreach (Renderer r in renderers) {
                // 输出名字区分地图和服务器下发的场景物件
                string name = "";
                MeshFilter mf = r.gameObject.GetComponent<MeshFilter>();
                if (mf != null && mf.mesh != null) {
                    name += "MeshName = " + mf.mesh.name;
                }
                name += " MatName = " + ExtendFuncHelper.GetSharedMaterial(r).name + " Shader = " + ExtendFuncHelper.GetSharedMaterial(r).shader.name;
                Logger.Log(name);
            }
        }
        #region Shader控制
        #region LightProbe
        /// <summary>
        /// 设置连接探针开关
        /// </summary>
        /// <param name="enable">开关 true开启 false关闭</param>
        public void SetUseLightProbe(bool enable) {
            // The keywords are global, and exactly one of LIGHTPROBE_ON and LIGHTPROBE_OFF is left
            // enabled.
            if (enable) {
                Shader.EnableKeyword("LIGHTPROBE_ON");
                Shader.DisableKeyword("LIGHTPROBE_OFF");
            }
            else {
                Shader.EnableKeyword("LIGHTPROBE_OFF");
                Shader.DisableKeyword("LIGHTPROBE_ON");
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// 设置光照图
        /// </summary>
        /// <param name="shader">光照图Shader</param>
        private void Lightmap(Shader shader) {
            if (_buildingParent != null) {
                // Every building renderer gets the lightmap shader, except those using a shader in
                // exceptShaderList or "FPS/SkyBox".
                List<string> shadersList = new List<string>(ShaderConst.exceptShaderList);
                shadersList.Add("FPS/SkyBox");
                ExtendFuncHelper.ReplaceShader<Renderer>(_buildingParent.gameObject, "", shadersList, shader, false, true, true);
            }
        }
        /// <summary>
        /// 禁止裁剪物体的设置
        /// </summary>
        private void SetOcclusion(GameObject go) {
            if (go != null) {
                int id = -1;
                // A name that is not an integer parses as 0, and a repeated id keeps the first
                // child. For example, children "12", "12" and "abc" register 12 as the first one
                // and 0 as "abc".
                int.TryParse(go.name, out id);
                if (!_groundBoardDic.ContainsKey(id)) {
                    _groundBoardDic.Add(id, go);
                }
            }
        }
    }
}
