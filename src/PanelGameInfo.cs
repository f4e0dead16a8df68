/*
 * Shows an in-battle scoreboard panel with two columns of player boxes, one for the main hero's
 * camp and one for everyone else, plus a bottom strip of the local player's stats. On show it
 * sends a settlement request, fills in the map name and local names, and builds the boxes from
 * BattleDataCenter's player dictionary. Player join, player leave and the Ready game state rebuild
 * those boxes. While the panel is shown, Update refreshes the clock and each box's death state
 * every frame. A settlement reply fills the common and hero-specific stat rows, with medal icons
 * for ranks one to three, and updates each listed actor's power and revive data.
 */
using System.Collections.Generic;


using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lifecycle: the constructor sets the prefab and preloads, Init binds widgets, InitEvent
/// subscribes to events, and OnShow fills the panel and enables per-frame updates until OnHide.
/// </summary>
public class PanelGameInfo : BasePanel
{
    /// <summary>
    /// 显示的最大玩家人数
    /// </summary>
    private static readonly int MAX_PLAYER = 5;

    /// <summary>
    /// 通用数据
    /// </summary>
    private static readonly string[] COMMON_DATA_NAME = new string[] 
    {
        "Kill","Target's A&D Kills","Target's A&D Time","Damage","Healing", "Death" 
    };

    /// <summary>
    /// 英雄数据
    /// </summary>
    private static readonly int MAX_ROLE_DATA = 6;
    /// <summary>
    /// Hero-specific stat labels keyed by hero config ID. Each list is matched in order to
    /// hero_param_1 through hero_param_6 of the settlement reply, so no list may hold more than
    /// MAX_ROLE_DATA names. A hero ID missing from the table falls back to the 1003 list.
    /// </summary>
    private static readonly Dictionary<int, string[]> HERO_DATA_NAME = new Dictionary<int, string[]>()
    {
        { 1001, new string[]{ "Weapon Hit Rate","Best Killing Spree","Final Blow","Particle Missile Kill" } },
        { 1004, new string[]{ "Weapon Hit Rate","Best Killing Spree","Final Blow","Total Healing", "Untimate Kill"} },
        { 1005, new string[]{ "Weapon Hit Rate","Best Killing Spree","Final Blow","Scoped Hit Rate", "Scoped Crit", "Soul Sight Assistance" } },
        { 1010, new string[]{ "Weapon Hit Rate","Best Killing Spree","Final Blow","Total Healing" } },
        { 1008, new string[]{ "Weapon Hit Rate","Best Killing Spree","Final Blow" } },
        { 1009, new string[]{ "Weapon Hit Rate","Best Killing Spree","Final Blow" } },
        { 1003, new string[]{ "Weapon Hit Rate","Best Killing Spree","Final Blow" } },
        { 1013, new string[]{ "Weapon Hit Rate","Best Killing Spree","Final Blow", "Fatal damage immunity", "Assist in attack" } },
    };

    /// <summary>
    /// One player slot: head icon with frame, degree icon, level, nickname, VIP badge, relation
    /// icon, death overlay, and a loading spinner shown when the slot is empty. Reset binds a
    /// GameRoleData; the panel then calls UpdateState and Update on it every frame.
    /// </summary>
    private class RoleGameInfoBox : BaseGO
    {
        /// <summary>
        /// 头像图片
        /// </summary>
        private Image img_HeadIcon;
        private Image img_DegreeIcon;
        private GameObject go_Level;
        /// <summary>
        /// 英雄等级
        /// </summary>
        private Text txt_Level;
        /// <summary>
        /// 玩家昵称
        /// </summary>
        private Text txt_NickName;
        /// <summary>
        /// 死亡时间CD
        /// </summary>
        private Image img_DeadCD;
        private Image img_Power;
        private Image img_DeadX;
        private Image img_headBg;
        private Image m_imgBound;

        /// <summary>
        /// Fade the head and the nickname as a group; UpdateState dims both to 0.4 while the role
        /// is dead.
        /// </summary>
        private AlphaParent ap_HeadIcon;
        private AlphaParent ap_NickName;

        public GameObject m_vip;
        public Text m_viplevel;
        /// <summary>
        /// Captured in Init before any recoloring, so Reset can restore it for players other than
        /// the local one.
        /// </summary>
        private Color origenNameColor;

        /// <summary>
        /// Spinner shown only for an empty slot, that is, after Reset(null).
        /// </summary>
        private GameObject m_loading;
        private Image m_rotLoad;

        private Image relation;

        public RoleGameInfoBox(GameObject go) : base(go)
        {
        }

        /// <summary>
        /// Role bound by the last Reset; when it is null, UpdateState does nothing.
        /// </summary>
        private GameRoleData role;

        public void Update()
        {
            // Spins the loading arc at 500 degrees per second, and only while the empty-slot
            // spinner is visible.
            if (m_loading.activeSelf)
                m_rotLoad.transform.Rotate(0, 0, -Time.deltaTime * 500f, Space.Self);
        }

        /// <summary>
        /// Finds child widgets by fixed paths under the box, so a renamed or missing child in the
        /// prefab fails here with a null reference. Each box adds its two AlphaParent components
        /// here.
        /// </summary>
        protected override void Init()
        {
            img_HeadIcon = transform.Find("HeadBg/HeadBorder/HeadMask/HeadIcon").GetComponent<Image>();
            img_headBg = transform.Find("HeadBg/HeadBorder").GetComponent<Image>();
            m_vip = transform.Find("HeadBg/HeadBorder/vip").gameObject;
            m_viplevel = transform.Find("HeadBg/HeadBorder/vip/Text").GetComponent<Text>();
            img_DegreeIcon = transform.Find("DegreeIcon").GetComponent<Image>();
            go_Level = transform.Find("HeadBg/HeadBorder/LevelBg").gameObject;
            txt_Level = transform.Find("HeadBg/HeadBorder/LevelBg/Level").GetComponent<Text>();
            txt_NickName = transform.Find("NickName").GetComponent<Text>();
            origenNameColor = txt_NickName.color;
            img_DeadCD = transform.Find("InfoIcon/DeadCD").GetComponent<Image>();
            img_Power = transform.Find("InfoIcon/Power").GetComponent<Image>();
            img_DeadX = transform.Find("DeadX").GetComponent<Image>();

            ap_HeadIcon = transform.Find("HeadBg").gameObject.AddComponent<AlphaParent>();
            ap_NickName = txt_NickName.gameObject.AddComponent<AlphaParent>();
            m_loading = this.transform.Find("loading").gameObject;
            m_rotLoad = this.transform.Find("loading/load").GetComponent<Image>();
            // Filling an eighth of the circle leaves a short arc that looks like a spinner when
            // rotated.
            m_rotLoad.fillAmount = 0.125f;

            relation = this.transform.Find("relation").GetComponent<Image>();
        }

        /// <summary>
        /// Rebuilds the slot for roleData, or blanks it to the loading state when roleData is null.
        /// The blocks run in order and later ones override earlier ones: the hero block sets the
        /// icon and degree, the heroId 0 block replaces the icon with a placeholder, and the
        /// null/non-null block sets the frame, VIP badge and spinner last.
        /// </summary>
        public void Reset(GameRoleData roleData)
        {
            role = roleData;

            // Hides the VIP badge first so a reused box does not keep the previous player's badge.
            // The non-null branch below shows it again when vip_level is nonzero.
            ExtendFuncHelper.TrySetActive(m_vip, false);

            if (role != null)
            {
                ExtendFuncHelper.TrySetActive(go_Level, true);
                ExtendFuncHelper.TrySetActive(txt_NickName.gameObject, true);
                txt_Level.text = role.level.ToString();
                txt_NickName.text = role.name + "";
                // Highlights the local player's own name, except in modes where each camp holds a
                // single player.
                if (global::졶.WorldManager.singleton.GetGameRuleLine().CampPlayersMax != 1 && role.playerId == BattleDataCenter.singleton.mainRoleData.playerId)
                {
                    txt_NickName.color = new Color(0.973f, 0.58f, 0.11f);
                }
                else
                {
                    txt_NickName.color = origenNameColor;
                }
            }
            else
            {
                ExtendFuncHelper.TrySetActive(go_Level, false);
                ExtendFuncHelper.TrySetActive(txt_NickName.gameObject, false);
            }
            // An enemy's hero details stay hidden until the game state reaches Play; see
            // IsHideOtherInfo.
            if (role != null && role.heroId != 0 && !IsHideOtherInfo(role))
            {
                ConfigHero heroConfig = ConfigManager.GetConfig<ConfigHero>();
                ConfigHeroLine heroCfg = heroConfig.GetLine(role.heroId);

                ExtendFuncHelper.TrySetActive(img_HeadIcon.gameObject, true);
                ExtendFuncHelper.SetSprite(img_HeadIcon, ResourceManager.LoadSprite("Role", heroCfg.Icon));
                ConfigHeroDegreeLine heroDegreeCfg = null;
                ConfigHero heroConfigTmp = ConfigManager.GetConfig<ConfigHero>();
                // Scans the degree list for the entry whose hero rank name resolves to the current
                // hero. A negative degree hides the icon. Either way the loop stops at the first
                // match. If nothing matches, heroDegreeCfg stays null, which hides the icon below.
                for (int i = 0; i < role.degreeList.Length; i++)
                {
                    ConfigHeroLine curHeroCfg = heroConfigTmp.GetCfgByHeroRankName(role.degreeList[i].hero_name);
                    if (curHeroCfg != null && curHeroCfg.ID == role.heroId)
                    {
                        if (role.degreeList[i].degree < 0)
                        {
                            ExtendFuncHelper.TrySetActive(this.img_DegreeIcon.gameObject, false);
                            break;
                        }
                        heroDegreeCfg = ConfigManager.GetConfig<ConfigHeroDegree>().GetCfgHeroDegreeById(role.heroId, role.degreeList[i].degree);
                        break;
                    }
                }

                if (heroDegreeCfg == null)
                {
                    ExtendFuncHelper.TrySetActive(this.img_DegreeIcon.gameObject, false);
                }
                else
                {

                    // For the local player, the degree icon shows only when a depot item for that
                    // hero exists and is not locked. With no depot item, its visibility is left as
                    // it was.
                    if (role.playerId == PlayerSystem.roleId)
                    {
                        var item = ItemDataManager.GetDepotItem(heroDegreeCfg.HeroId);
                        if (item != null)
                        {
                            var locked = ItemDataManager.IsLocked(item);
                            ExtendFuncHelper.TrySetActive(img_DegreeIcon.gameObject, !locked);
                        }
                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(this.img_DegreeIcon.gameObject, true);
                    }
                    ExtendFuncHelper.SetSprite(img_DegreeIcon, ResourceManager.LoadSprite("Raise", heroDegreeCfg.IconKey), "");
                    this.img_DegreeIcon.SetNativeSize();
                }
                // Applies the death overlay now rather than waiting for the next frame.
                UpdateState();
            }
            else 
            {
                ExtendFuncHelper.TrySetActive(this.img_HeadIcon.gameObject, false);
                ExtendFuncHelper.TrySetActive(this.img_DegreeIcon.gameObject, false);
                ExtendFuncHelper.TrySetActive(img_DeadCD.gameObject, false);
                ExtendFuncHelper.TrySetActive(img_Power.gameObject, false);
                ExtendFuncHelper.TrySetActive(img_DeadX.gameObject, false);
            }
            // A role with heroId 0 gets the Unchoose placeholder from the Raise atlas and no
            // degree icon.
            if (role != null && role.heroId == 0)
            {

                ExtendFuncHelper.TrySetActive(this.img_HeadIcon.gameObject, true);
                ExtendFuncHelper.TrySetActive(this.img_DegreeIcon.gameObject, false);
                ExtendFuncHelper.SetSprite(img_HeadIcon, ResourceManager.LoadSprite("Raise", "Unchoose"), "");
            }

            // Empty slot: plain kuang frame, every overlay hidden, and the spinner on.
            if (role == null)
            {

                ExtendFuncHelper.TrySetActive(this.img_HeadIcon.gameObject, false);
                ExtendFuncHelper.TrySetActive(this.img_DegreeIcon.gameObject, false);
                ExtendFuncHelper.TrySetActive(img_DeadCD.gameObject, false);
                ExtendFuncHelper.TrySetActive(img_Power.gameObject, false);
                ExtendFuncHelper.TrySetActive(img_DeadX.gameObject, false);
                ExtendFuncHelper.SetSprite(img_headBg, ResourceManager.LoadSprite("Common2", "kuang"));
                ExtendFuncHelper.TrySetActive(m_vip, false);
                ExtendFuncHelper.TrySetActive(m_loading, true);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(img_HeadIcon.gameObject, true);

                // The frame sprite comes from the ConfigRoleIconBox row for the role's
                // head_frame_id.
                var cfg = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(role.head_frame_id);
                ExtendFuncHelper.SetSprite(img_headBg, ResourceManager.LoadSprite("Common2", cfg.Icon));

                ExtendFuncHelper.TrySetActive(m_vip, role.vip_level != 0);
                m_viplevel.text = role.vip_level.ToString();
                ExtendFuncHelper.TrySetActive(m_loading, false);
            }

            // The relation icon is hidden by default and shown only when BattleDataCenter returns
            // a friend record for this player.
            ExtendFuncHelper.TrySetActive(relation.gameObject, false);

            if (role != null)
            {
                var f = BattleDataCenter.singleton.GetShowFriend(role.playerId);
                if (f!=null)
                {
                    // The ConfigCloseFriend row is chosen from the friend's relation_id and value.
                    var cfgFriend = ConfigManager.GetConfig<ConfigCloseFriend>().GetCurrentLine(f.relation_id, f.value);
                    ExtendFuncHelper.TrySetActive(relation.gameObject, true);
                    ExtendFuncHelper.SetSprite(relation, ResourceManager.LoadSprite("Icon", cfgFriend.Icon));
                    relation.SetNativeSize();
                }
            }
        }

        /// <summary>
        /// Returns true only for a role in another camp while the game state is below Play. A role
        /// in the main camp is never hidden.
        /// </summary>
        private bool IsHideOtherInfo(GameRoleData role)
        {
            if (role.camp == BattleDataCenter.singleton.heroMainCamp)
            {
                return false;
            }
            if (BattleDataCenter.singleton.gameState >= GameState.Play)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Refreshes the death overlay from the bound role. UpdatePlayerInfo calls it every frame,
        /// and Reset calls it once.
        /// </summary>
        public void UpdateState()
        {
            if (role != null)
            {
                //复活等待时间显示
                if (role.state == GameRoleState.Die)
                {
                    ExtendFuncHelper.TrySetActive(img_DeadCD.gameObject, true);
                    // Fraction of the revive wait that has passed. It uses OverReviveTime when
                    // camps hold six players and ReviveTime otherwise. Example: deadTime 100,
                    // gameTime 105 and a revive time of 10 give 0.5.
                    img_DeadCD.fillAmount = (BattleDataCenter.singleton.gameTime - role.deadTime) / (global::졶.WorldManager.singleton.GetGameRuleLine().CampPlayersMax == 6 ? global::졶.WorldManager.singleton.GetGameRuleLine().OverReviveTime : global::졶.WorldManager.singleton.GetGameRuleLine().ReviveTime);
                    ExtendFuncHelper.TrySetActive(img_DeadX.gameObject, true);
                    ap_HeadIcon.SetAlpha(0.4f);
                    ap_NickName.SetAlpha(0.4f);
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(img_DeadCD.gameObject, false);
                    ExtendFuncHelper.TrySetActive(img_DeadX.gameObject, false);
                    ap_HeadIcon.SetAlpha(1f);
                    ap_NickName.SetAlpha(1f);
                }
                // The power icon is hidden on every refresh.
                ExtendFuncHelper.TrySetActive(img_Power.gameObject, false);
            }
        }
    }

    /// <summary>
    /// One label/value row of the bottom stat strip, with an optional medal image.
    /// </summary>
    private class GameDataItem : BaseGO
    {
        private Text txt_DataName;
        private Text txt_DataValue;
        /// <summary>
        /// 奖牌
        /// </summary>
        private Image img_Medal;

        private static readonly string[] MEDALNAME = new string[]{ "icon_gold", "icon_silver", "icon_copper", "icon_blank" };
        public GameDataItem(GameObject go) : base(go)
        {
        }
        protected override void Init()
        {
            txt_DataName = transform.Find("DataName").GetComponent<Text>();
            txt_DataValue = transform.Find("data").GetComponent<Text>();
            // A row without a Medal child leaves img_Medal null, which makes SetMedal do nothing.
            if (transform.Find("Medal") != null)
            {
                img_Medal = transform.Find("Medal").GetComponent<Image>();
            }
        }

        public void SetName(string name)
        {
            txt_DataName.text = name;
        }

        public void SetValue(string value)
        {
            txt_DataValue.text = value;
        }

        /// <summary>
        /// Maps rank to a medal index: any rank above 3 becomes 3, otherwise the index is rank
        /// minus one, floored at 0. Indices 0 to 2 load name plus 1 to 3 from the Raise atlas;
        /// index 3 hides the medal. Example: rank 2 with "kill" gives index 1 and sprite "kill2".
        /// Rank 12 or the default 99 gives index 3 and hides the medal.
        /// </summary>
        public void SetMedal(int rank, string name)
        {
            if (img_Medal != null)
            {
                rank = Mathf.Max(0, rank > 3 ? 3 : rank - 1);
                if (rank <= 2)
                {
                    ExtendFuncHelper.SetSprite(img_Medal, ResourceManager.LoadSprite("Raise", name + (rank + 1)), "");
                    ExtendFuncHelper.TrySetActive(img_Medal.gameObject, true);
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(img_Medal.gameObject, false);
                }
            }
        }

        /// <summary>
        /// Called with no arguments, it clears the label and value and hides the medal, because
        /// rank 99 maps to index 3.
        /// </summary>
        public void Reset(string name = "", string defaultValue = "", int rank = 99)
        {
            SetName(name);
            SetValue(defaultValue);
            SetMedal(rank, "kill");
        }
    }

    /// <summary>
    /// 敌方数据
    /// </summary>
    private List<RoleGameInfoBox> enemyBoxList;
    /// <summary>
    /// 我方数据
    /// </summary>
    private List<RoleGameInfoBox> myBoxList;
    /// <summary>
    /// 地图名称
    /// </summary>
    private Text txt_MapName;
    /// <summary>
    /// 游戏时间
    /// </summary>
    private Text txt_Time;
    /// <summary>
    /// Bottom stat strip; OnShow hides it when each camp holds only one player.
    /// </summary>
    private GameObject bottomGo;
    /// <summary>
    /// 玩家名称
    /// </summary>
    private Text txt_NickName;
    /// <summary>
    /// 英雄名称
    /// </summary>
    private Text txt_RoleName;
    /// <summary>
    /// Rows in the same order as COMMON_DATA_NAME.
    /// </summary>
    private List<GameDataItem> commonDataList;
    /// <summary>
    /// Up to MAX_ROLE_DATA hero-specific rows, relabeled on each settlement reply.
    /// </summary>
    private List<GameDataItem> heroDataList;

    /// <summary>
    /// Gates Update. OnShow sets it true at its end; Init and OnHide set it false.
    /// </summary>
    private bool isShow = false;

    /// <summary>
    /// Registers the prefab path and the atlases to load before the panel is built.
    /// </summary>
    public PanelGameInfo()
    {
        SetPanelPrefabPath("UI/GameInfo/PanelGameInfo");
        AddPreLoadRes("UI/GameInfo/PanelGameInfo", EResType.UI);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
        AddPreLoadRes("Atlas/Raise", EResType.Atlas);
    }
    
    /// <summary>
    /// Binds the top, bottom and center widgets. Boxes and rows are found by index suffix, for
    /// example EnemyInfoBox0 to EnemyInfoBox4 and Data0 to Data5, so the prefab must contain every
    /// one of them.
    /// </summary>
    public override void Init()
    {
        txt_MapName = m_tran.Find("Top/MapName").GetComponent<Text>();
        txt_Time = m_tran.Find("Top/TimeTip/Time").GetComponent<Text>();

        bottomGo = m_tran.Find("Bottom").gameObject;
        txt_NickName = m_tran.Find("Bottom/NickName").GetComponent<Text>();
        txt_RoleName = m_tran.Find("Bottom/RoleName").GetComponent<Text>();

        enemyBoxList = new List<RoleGameInfoBox>(MAX_PLAYER);
        myBoxList = new List<RoleGameInfoBox>(MAX_PLAYER);
        for (int i = 0; i < MAX_PLAYER; i++)
        {
            enemyBoxList.Add(new RoleGameInfoBox(m_tran.Find("Center/EnemyTeamInfo/EnemyInfoBox" + i).gameObject));
            myBoxList.Add(new RoleGameInfoBox(m_tran.Find("Center/MyTeamInfo/MyInfoBox" + i).gameObject));
        }

        commonDataList = new List<GameDataItem>(COMMON_DATA_NAME.Length);
        for (int i = 0; i < COMMON_DATA_NAME.Length; i++)
        {
            commonDataList.Add(new GameDataItem(m_tran.Find("Bottom/CommonData/Data" + i).gameObject));

            // Common rows keep fixed labels from COMMON_DATA_NAME. Its order matches the indices
            // written in Toc_fight_battle_settle.
            commonDataList[i].Reset(COMMON_DATA_NAME[i]);
        }

        heroDataList = new List<GameDataItem>(MAX_ROLE_DATA);
        for (int i = 0; i < MAX_ROLE_DATA; i++)
        {
            heroDataList.Add(new GameDataItem(m_tran.Find("Bottom/RoleData/Data" + i).gameObject));

            // Hero rows start blank; their labels are set per hero when a settlement reply
            // arrives.
            heroDataList[i].Reset();
        }

        isShow = false;
    }

    /// <summary>
    /// Any join or leave rebuilds every box, while a state change does so only on Ready. Both the
    /// close button and a click on the panel root hide the panel.
    /// </summary>
    public override void InitEvent()
    {
        AddEventListener<GameRoleData>("ow_player_join", OnPlayerJoin);
        AddEventListener<int>("ow_player_leave", OnPlayerLeave);
        AddEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
        m_tran.FindChild("close").AddClick((p, e) => { HidePanel(); } );
        m_go.AddClick((p, e) => { HidePanel(); });
    }

    /// <summary>
    /// Requests settlement stats from the server before filling local data; the stat rows change
    /// only when the reply is handled.
    /// </summary>
    public override void OnShow()
    {
        var req = new tos_fight_battle_settle();
        NetClient.Send(req);

        ConfigMapListLine mapConfig = ConfigManager.GetConfig<ConfigMapList>().GetLine(global::졶.WorldManager.singleton.GetMapId().ToString());
        txt_MapName.text = mapConfig.MapName;

        if (BattleDataCenter.singleton.mainRoleData != null)
        {
            txt_NickName.text = BattleDataCenter.singleton.mainRoleData.name;
        }
        if (BattleDataCenter.singleton.heroMainCfg != null)
        {
            txt_RoleName.text = BattleDataCenter.singleton.heroMainCfg.DispName;
        }

        InitPlayerInfo();
        isShow = true;
        // Hides the bottom stat strip when each camp holds only one player.
        ExtendFuncHelper.TrySetActive(bottomGo, global::졶.WorldManager.singleton.GetGameRuleLine().CampPlayersMax != 1);
        // In TeamPVP, hides the two target rows, kills and time, at indices 1 and 2.
        if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.TeamPVP && commonDataList[1] != null && commonDataList[2] != null)
        {
            ExtendFuncHelper.TrySetActive(commonDataList[1].gameObject, false);
            ExtendFuncHelper.TrySetActive(commonDataList[2].gameObject, false);
        }
    }

    public override void OnHide()
    {
        isShow = false;
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {
    }

    /// <summary>
    /// Does nothing unless the panel is shown.
    /// </summary>
    public override void Update()
    {
        if (isShow)
        {
            // Floors game time to whole seconds and formats it as mm:ss. For example, 125.7 gives
            // 2 minutes and 5 seconds, shown as "02:05". Past 99 minutes, the minute field grows
            // beyond two digits.
            int gameTimeInt = Mathf.FloorToInt(BattleDataCenter.singleton.gameTime);
            int minute = gameTimeInt / 60;
            int second = gameTimeInt - minute * 60;
            txt_Time.text = minute.ToString("00") + ":" + second.ToString("00");
            UpdatePlayerInfo();

            for (int i = 0; i < enemyBoxList.Count; i++)
            {
                enemyBoxList[i].Update();
            }
            for (int i = 0; i < myBoxList.Count; i++)
            {
                myBoxList[i].Update();
            }
        }
    }

    /// <summary>
    /// Assigns every player in playerDic to a box on its side and blanks the remaining boxes. It
    /// runs on show, on join or leave, and on Ready.
    /// </summary>
    private void InitPlayerInfo()
    {
        Dictionary<long, GameRoleData> playerDic = BattleDataCenter.singleton.playerDic;
        int enemyCount = 0;
        int myCount = 0;
        List<long> mIdList = new List<long>(playerDic.Keys);
        // Swaps the main hero's ID to the front so it fills the first box on its side; all other
        // keys keep the dictionary's order.
        for (int i = 0; i < mIdList.Count; i++)
        {
            if (mIdList[i] == BattleDataCenter.singleton.heroMainID)
            {
                long playerId = mIdList[i];
                mIdList[i] = mIdList[0];
                mIdList[0] = playerId;
                break;
            }
        }
        for (int i = 0; i < mIdList.Count; i++)
        {
            var role = playerDic[mIdList[i]];
            // Players whose hero is HeroOtherReaperAvatar get no box.
            if (role.heroId == HeroOtherReaperAvatar.HeroId)
            {
                continue;
            }
            RoleGameInfoBox roleInfo;
            if (role.camp == BattleDataCenter.singleton.heroMainCamp)
            {
                // The box lists start with MAX_PLAYER entries each; a player past that count on
                // one side gets a copy of the first box, as the settlement board does.
                if (myCount >= myBoxList.Count)
                {
                    myBoxList.Add(CloneBox(myBoxList[0]));
                }
                roleInfo = myBoxList[myCount++];
            }
            else
            {
                if (enemyCount >= enemyBoxList.Count)
                {
                    enemyBoxList.Add(CloneBox(enemyBoxList[0]));
                }
                roleInfo = enemyBoxList[enemyCount++];
            }
            roleInfo.Reset(role);
        }

        // Leftover boxes, including clones made for an earlier, larger roster, are reset to the
        // empty state.
        for (int i = myCount; i < myBoxList.Count; i++)
        {
            RoleGameInfoBox roleInfo = myBoxList[i];
            roleInfo.Reset(null);
        }

        for (int i = enemyCount; i < enemyBoxList.Count; i++)
        {
            RoleGameInfoBox roleInfo = enemyBoxList[i];
            roleInfo.Reset(null);
        }
    }

    /// <summary>
    /// Copies the box's GameObject under the same parent. SetParent keeps the world transform by
    /// default, so the source's localScale is copied back afterwards.
    /// </summary>
    private static RoleGameInfoBox CloneBox(RoleGameInfoBox box)
    {
        GameObject cell = GameObject.Instantiate<GameObject>(box.gameObject);
        cell.transform.SetParent(box.gameObject.transform.parent);
        cell.transform.localScale = box.transform.localScale;
        return new RoleGameInfoBox(cell);
    }

    /// <summary>
    /// Comparison for player IDs: the main hero's ID sorts first, and other IDs sort ascending by
    /// their difference.
    /// </summary>
    private int PlayerSorted(long id1, long id2)
    {
        if (id1 == BattleDataCenter.singleton.heroMainID)
        {
            return -1;
        }
        if (id2 == BattleDataCenter.singleton.heroMainID)
        {
            return 1;
        }
        return (int)(id1 - id2);
    }

    /// <summary>
    /// Refreshes the death state of every box on both sides.
    /// </summary>
    private void UpdatePlayerInfo()
    {
        RoleGameInfoBox roleBox;
        for (int i = 0; i < myBoxList.Count; i++)
        {
            roleBox = myBoxList[i];
            roleBox.UpdateState();
        }
        for (int i = 0; i < enemyBoxList.Count; i++)
        {
            roleBox = enemyBoxList[i];
            roleBox.UpdateState();
        }
    }

    /// <summary>
    /// Fills the bottom strip from a settlement reply. A zero stat passes rank 12 to SetMedal,
    /// which hides the medal, so only nonzero stats can show medals. The deaths row never gets a
    /// medal call.
    /// </summary>
    private void Toc_fight_battle_settle(toc_fight_battle_settle proto)
    {
        commonDataList[0].SetValue(proto.murder + "");
        commonDataList[0].SetMedal(proto.murder > 0 ? proto.murder_rank : 12, "kill");
        commonDataList[1].SetValue(proto.target_kill + "");
        commonDataList[1].SetMedal(proto.target_kill > 0 ? proto.target_kill_rank : 12, "ad");

        // target_time is in seconds; for example, 95 becomes "01:35".
        string t = ((int)proto.target_time / 60).ToString("D2") + ":" + ((int)proto.target_time % 60).ToString("D2");
        commonDataList[2].SetValue(t);
        commonDataList[2].SetMedal(proto.target_time > 0 ? proto.target_time_rank : 12, "adt");
        commonDataList[3].SetValue(((int)proto.damage_sum) + "");
        commonDataList[3].SetMedal(proto.damage_sum > 0 ? proto.damage_sum_rank : 12, "damage");
        commonDataList[4].SetValue(((int)proto.cure_sum) + "");
        commonDataList[4].SetMedal(proto.cure_sum > 0 ? proto.cure_sum_rank : 12, "health");
        commonDataList[5].SetValue(proto.dead_sum + "");

        // Stays empty when heroMainCfg is null, which leaves all six hero rows cleared below.
        string[] heroDataName = new string[0];
        if (BattleDataCenter.singleton.heroMainCfg != null)
        {
            if (HERO_DATA_NAME.ContainsKey(BattleDataCenter.singleton.heroMainCfg.ID))
            {
                heroDataName = HERO_DATA_NAME[BattleDataCenter.singleton.heroMainCfg.ID];
            }
            else
            {
                heroDataName = HERO_DATA_NAME[1003];
            }
        }
        // Values follow the reply's hero_param order; the label list decides how many of them are
        // shown.
        int[] heroDataValue = new int[]
        {
            proto.hero_param_1,proto.hero_param_2,proto.hero_param_3,proto.hero_param_4,proto.hero_param_5,proto.hero_param_6
        };
        int k;
        for (k = 0; k < heroDataName.Length; k++)
        {
            heroDataList[k].SetName(heroDataName[k]);
            heroDataList[k].SetValue(heroDataValue[k] + "");
        }
        // Rows past this hero's label count are cleared.
        for (k = heroDataName.Length; k < heroDataList.Count; k++)
        {
            heroDataList[k].Reset();
        }
        Dictionary<long, GameRoleData> playerDic = BattleDataCenter.singleton.playerDic;
        // Actors missing from playerDic are skipped. For each actor found, a score of 10000 or
        // more sets power. A dead role with no recorded death time gets the reply's revive_time
        // through SetDead.
        for (int j = 0; j < proto.actor_info.Length; j++)
        {
            dataActorSettle = proto.actor_info[j];
            GameRoleData role;
            if (playerDic.TryGetValue(dataActorSettle.actor_id, out role))
            {
                role.SetPower(dataActorSettle.score >= 10000);
                if (role.state == GameRoleState.Die && role.deadTime <= 0)
                {
                    role.SetDead(dataActorSettle.revive_time);
                }
            }
        }
    }

    /// <summary>
    /// Holds the actor entry most recently read by the loop in Toc_fight_battle_settle.
    /// </summary>
    private FightProto.p_actor_settle dataActorSettle;
    private void OnPlayerJoin(GameRoleData role)
    {
        // A new player can change either side's count, so every box is reassigned.
        InitPlayerInfo();
    }

    private void OnPlayerLeave(int id)
    {
        // Rebuilds from playerDic as it stands when the leave event arrives.
        InitPlayerInfo();
    }

    /// <summary>
    /// Only the Ready state rebuilds the boxes; every other state is ignored.
    /// </summary>
    private void OnGameStateChange(GameState state)
    {
        if (state == GameState.Ready)
        {
            InitPlayerInfo();
        }
    }
}
