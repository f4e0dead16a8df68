/*
 * Drives the pre-match hero pick screen: Init builds one button per hero from the config table and
 * the team slots from fixed UI anchors. InitEvent wires clicks and game events, and OnShow resets
 * per-show state. SelectHero is the one place that pushes the current choice into the name,
 * skills, rune, HP bar, weapon grid and 3D preview. Each frame, Update counts down the ready and
 * begin timers and the idle kick timer, and calls EnterGame to send the final pick. Teammate data
 * arrives through InitTeamMemberState and Toc_fight_change_hero, which rebuild
 * m_TeamMemberStateList and redraw the slots and lineup advice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelSelectHero : PanelPlayModelBase
{
    /// <summary>
    /// Shown when the idle timer in Update reaches BattleDataCenter.kickCountDown, just before the
    /// leave request with is_kick_out is sent.
    /// </summary>
    private const string KickTip = "You are idle for too long and have been kicked";

    private Button m_btnOK;
    //头部信息
    private GameObject m_btnSet;

    //右侧信息
    private Dictionary<int, HeroItem> m_HeroItems = new Dictionary<int, HeroItem>();
    private Text m_NameText;
    private Text m_TypeDesText;
    private Image m_RoleTypeIcon;
    /// <summary>
    /// Static, so the last pick outlives this panel instance. Init overwrites it with the first
    /// sorted hero, and SelectHero(-1) in OnShow keeps whatever value it holds.
    /// </summary>
    public static int m_SelectedId = 1001;

    private Text m_txtTitle;

    //队伍成员
    private List<TeamMemberItem> m_TeamMemberList = new List<TeamMemberItem>();

    /// <summary>
    /// m_BtnSelect is found at "count/btnChange" and m_BtnChange at "count/btnChoose". Its being
    /// active marks a locked pick, which blocks hero clicks and lets Update call EnterGame once the
    /// game passes Ready.
    /// </summary>
    private Button m_BtnSelect;
    private Button m_BtnChange;
    private Text m_BtnChooseText;

    private Text m_CDText;
    /// <summary>
    /// Seconds left in the ready phase. It is set in OnGameReady and lowered by Time.deltaTime in
    /// Update.
    /// </summary>
    private float m_CDTime;
    /// <summary>
    /// Set once a countdown reaches zero. It is shared by the ready and begin countdowns, and
    /// OnBtnChangeHero reads it to skip locking and send a change request directly.
    /// </summary>
    private bool m_CDDone;

    private GameObject m_ReadyView;
    private GameObject m_HeroView;

    private bool m_HasPlayBg;

    private Text m_SceneName;

    //开始游戏倒计时
    private float m_StartPlayCDTime;
    /// <summary>
    /// Latches the countdown sound so PlayBgSound fires only once per begin phase.
    /// </summary>
    private bool m_HasPlayBeginSound;
    private Text m_BeginCDText;

    private RawImage m_HeroModel;

    /// <summary>
    /// Once true, EnterGame returns without sending anything, so the select and change pair goes
    /// out at most once while it stays set.
    /// </summary>
    private bool m_HasEnterGame = false;

    private List<UnityEngine.GameObject> m_SkillList = new List<UnityEngine.GameObject>();
    private List<TDSSKillInfo> m_SkillInfoList = new List<TDSSKillInfo>();
    private UnityEngine.GameObject skillPrefab;
    /// <summary>
    /// Unit scale applied to the preview RawImage on every show.
    /// </summary>
    private static Vector3 HERO_MODEL_SCALE = new Vector3(1f, 1f, 1f);

    private bool isBattle;
    private BasePlayModel m_gamePlayModel;
    private Text m_HpText;
    private OWHealthBar m_HpBar;
    private DataGrid m_weaponGrid;

    private UIEffect m_effectLoading;
    private UIEffect m_effectShow;
    private GameObject m_countObj;

    private GameObject m_expericeObj;
    private Text m_expericeTime;

    private GameObject m_runeObj;
    private Text m_runeNum;
    private Text m_runeName;

    //队伍阵容建议
    private GameObject m_goLineupSuggest;
    private Text m_lineupSuggestText;
    //队伍成员状态
    protected List<TeamMemberState> m_TeamMemberStateList = new List<TeamMemberState>();

    /// <summary>
    /// Seconds since this panel was shown or since the last kick. It grows in Update and resets in
    /// OnShow, OnHide and after a kick.
    /// </summary>
    private float m_kickOutTime = 0;
    /// <summary>
    /// Remaining idle seconds, kickCountDown minus m_kickOutTime. It can go negative and is clamped
    /// to 0 only for display.
    /// </summary>
    private float m_kickOutCountDownTime;
    private Text m_kickOutTimeText;

    private UIEffect m_effectBg;
    private UIEffect m_ReadyUIEffect;

    /// <summary>
    /// Registers the prefab and the atlases, materials and effects the panel needs, so they can be
    /// loaded before Init looks up any child.
    /// </summary>
    public PanelSelectHero()
    {
        this.SetPanelPrefabPath("UI/SelectHero/PanelSelectHero");
        this.AddPreLoadRes("UI/SelectHero/PanelSelectHero", EResType.UI);
        this.AddPreLoadRes("Atlas/Role", EResType.Atlas);
        this.AddPreLoadRes("Atlas/SkillIcon", EResType.Atlas);
        this.AddPreLoadRes("Atlas/Raise", EResType.Atlas);
        this.AddPreLoadRes("Materials/mat_hall_player", EResType.Material);
        this.AddPreLoadRes("Materials/mat_hall_weapon", EResType.Material);
        this.AddPreLoadRes("Effect/UI4_xuanquyingxiong01", EResType.UIEffect);
        this.AddPreLoadRes("Effect/UI4_xuanquyingxiong02", EResType.UIEffect);
    }

    public override void Init()
    {
        m_countObj = m_tran.Find("count").gameObject;
        m_btnSet = m_tran.Find("count/btnSet").gameObject;
        m_btnOK = m_tran.Find("count/btnOK").GetComponent<Button>();
        m_NameText = m_tran.Find("count/RoleName").GetComponent<Text>();
        m_TypeDesText = m_tran.Find("count/RoleTypeDes").GetComponent<Text>();
        m_RoleTypeIcon = m_tran.Find("count/RoleTypeIcon").GetComponent<Image>();
        m_BtnChange = m_tran.Find("count/btnChoose").GetComponent<Button>();
        m_BtnSelect = m_tran.Find("count/btnChange").GetComponent<Button>();
        m_BtnChooseText = m_tran.Find("count/btnChoose/Text").GetComponent<Text>();
        m_SceneName = m_tran.Find("count/SceneName").GetComponent<Text>();
        m_HeroModel = m_tran.Find("count/HeroModel").GetComponent<RawImage>();
        m_txtTitle = m_tran.Find("count/title").GetComponent<Text>();
        m_runeObj = m_tran.Find("count/runeInfo").gameObject;
        m_runeNum = m_tran.Find("count/runeInfo/icon/num").GetComponent<Text>();
        m_runeName = m_tran.Find("count/runeInfo/name").GetComponent<Text>();

        // Tip text is built on hover from the selected hero's current rune page. The delegate
        // returns null instead of a MiniTipsData when RuneDataManager gives no attribute text.
        MiniTipsManager.get(m_runeObj).miniTipsDataFunc = (GameObject go) =>
        {
            string dec = RuneDataManager.GetPageRuneAttr(RuneDataManager.GetHeroRuneInfoById(m_SelectedId), "   ");
            if (dec == null)
            {
                return null;
            }
            return new MiniTipsData() { name = "Total chip stats", dec = dec };
        };

        m_kickOutTimeText = m_tran.Find("count/KickOutDesc/CD").GetComponent<Text>();
        m_CDText = m_tran.Find("count/CDDesc/CD").GetComponent<Text>();
        m_HeroView = m_tran.Find("count/Heros").gameObject;
        m_ReadyView = m_tran.Find("count/ReadyView").gameObject;
        m_BeginCDText = m_tran.Find("count/StartPlayCD/CD").GetComponent<Text>();
        skillPrefab = m_tran.Find("count/Skills/skill").gameObject;

        var btnTemplete = m_tran.Find("count/Heros/content/btnHero");
        m_HpText = m_tran.Find("count/RoleInfo/Hp").GetComponent<Text>();
        m_HpBar = m_tran.Find("count/RoleInfo/HpBar").GetComponent<OWHealthBar>();
        //武器
        m_weaponGrid = m_tran.Find("count/Weapons").gameObject.AddComponent<DataGrid>();
        m_weaponGrid.SetItemRender(m_tran.Find("count/Weapons/item"), typeof(ItemSelectHeroWeaponItem));
        m_weaponGrid.useLoopItems = true;
        m_weaponGrid.autoSelectFirst = false;

        m_expericeObj = m_tran.Find("count/experienc").gameObject;
        m_expericeTime = m_tran.Find("count/experienc/time").GetComponent<Text>();

        m_goLineupSuggest = m_tran.Find("count/LineupSuggest").gameObject;
        m_lineupSuggestText = m_tran.Find("count/LineupSuggest/SuggestText").GetComponent<Text>();
        ExtendFuncHelper.TrySetActive(m_goLineupSuggest, false);

        ExtendFuncHelper.TrySetActive(btnTemplete.gameObject, false);

        // Only config rows with ID 1001 or more and IsHero set become buttons. Everything else in
        // the table is skipped.
        ConfigHero hero = ConfigManager.GetConfig<ConfigHero>();
        m_gamePlayModel = global::졶.WorldManager.singleton.GetPlayModel();
        List<ConfigHeroLine> heroList = new List<ConfigHeroLine>();
        for (int i = 1; i <= hero.m_dataArr.Length; ++i)
        {
            if (hero.m_dataArr[i - 1].ID < 1001)
            {
                continue;
            }

            if (!hero.m_dataArr[i - 1].IsHero)
            {
                continue;
            }

            heroList.Add(hero.m_dataArr[i - 1]);
        }

        // Orders by hero Type first, then by ID. For example, (Type 2, ID 1002), (Type 1, ID
        // 1005), (Type 1, ID 1003) sort to 1003, 1005, 1002.
        heroList.Sort((a, b) => {
            if (a.Type != b.Type)
            {
                return a.Type - b.Type;
            }
            return a.ID - b.ID;
        });

        for (int i = 1; i <= heroList.Count; ++i)
        {
            // Each clone copies the template's local transform under the same parent. The template
            // itself stays hidden and never gets a HeroItem.
            GameObject go = GameObject.Instantiate(btnTemplete.gameObject);
            go.transform.SetParent(btnTemplete.transform.parent);
            go.transform.localPosition = btnTemplete.localPosition;
            go.transform.localScale = btnTemplete.localScale;
            go.transform.localRotation = btnTemplete.localRotation;
            var config = heroList[i - 1];
            // This name is the only link from a clicked button back to its hero ID, read in
            // OnBtnHeroClick.
            go.name = "btnHero" + config.ID;
            ExtendFuncHelper.TrySetActive(go, true);

            m_HeroItems.Add(heroList[i - 1].ID, new HeroItem(go, heroList[i - 1]));
        }

        //选中第一个英雄
        m_SelectedId = heroList[0].ID;
        m_HeroItems[m_SelectedId].SetSelected(true);

        //init team member
        for (int i = 0; i <= 5; ++i)
        {
            // Collects TeamMember0, TeamMember1 and so on until the first missing anchor, six at
            // most. RefreshTeamMemberUI indexes slots 0 to 4, so the prefab needs at least five.
            Transform memberTransform = m_tran.Find("count/TeamAnchor/TeamMember" + i);
            if (memberTransform == null)
            {
                break;
            }
            m_TeamMemberList.Add(new TeamMemberItem(memberTransform.gameObject));
        }

        //initTeamMemberState
        InitTeamMemberState();

        // Slot 0 shows the local pick's icon with no state and no selection mark until a hero is
        // locked.
        m_TeamMemberList[0].SetHeroIcon(m_HeroItems[m_SelectedId].icon.sprite, null);
        m_TeamMemberList[0].SetHeadSelected(false);

        ExtendFuncHelper.TrySetActive(m_HeroView, true);
        ExtendFuncHelper.TrySetActive(m_ReadyView, false);

        m_HasPlayBg = false;
        m_HasPlayBeginSound = false;

        // Plays the "StartAttack" speech clip once at fight volume when the panel is built.
        Queue<AudioTask> seq = new Queue<AudioTask>();
        seq.Enqueue(new AudioTask() { clipName = "StartAttack", volume = AudioManager.FightSoundVolume });
        SoundManager.Instance.PlaySpeechSequence(seq);

        // Effect sounds stay muted while this panel exists. OnHide unmutes them.
        SoundManager.Instance.GetService("FxSoundService").mute = true;
    }

    /// <summary>
    /// Adds one skill cell cloned from the hidden template. An ID of 0 adds nothing. The clone is
    /// tracked in m_SkillList before the config lookup, so SelectHero destroys it even when the
    /// lookup fails and the cell keeps its template icon and name.
    /// </summary>
    private void CreateMySkill(int skillId)
    {
        if (skillId == 0)
        {
            return;
        }

        GameObject go = GameObject.Instantiate(skillPrefab);
        go.transform.SetParent(skillPrefab.transform.parent);
        go.transform.localScale = Vector3.one;
        ExtendFuncHelper.TrySetActive(go, true);
        m_SkillList.Add(go);

        TDSSKillInfo line = SGlobalConfig.skill.GetLine(skillId);
        if (line == null)
        {
            Logger.Error("未配置技能:" + skillId);
            return;
        }
        m_SkillInfoList.Add(line);

        ExtendFuncHelper.SetSprite(go.transform.Find("Icon").GetComponent<Image>(), ResourceManager.LoadSprite(AtlasName.SkillIcon, line.SkillIcon), "");
        go.transform.Find("Name").GetComponent<Text>().text = line.Name;
        EventTriggerListener.Get(go.transform.Find("Icon").gameObject).onClick = ClickSkill;
    }

    /// <summary>
    /// The clicked skill cell is ignored. The popup always gets the whole config of the selected
    /// hero.
    /// </summary>
    private void ClickSkill(GameObject target, PointerEventData eventData)
    {
        ConfigHeroLine config = m_HeroItems[m_SelectedId].config;
        UIManager.PopPanel<PanelSkillInfo>(new object[] { config }, true);
    }

    /// <summary>
    /// Team changes (join, leave, game info, camp change) all rebuild the member list through
    /// InitTeamMemberState. "hero_change" only refreshes trial timers and button states.
    /// </summary>
    public override void InitEvent()
    {
        base.InitEvent();

        AddEventListener<GameRoleData>("ow_player_join", (GameRoleData role) =>
        {
            InitTeamMemberState();
        });

        AddEventListener("hero_change", () =>
        {
            UpdateHeroExperice(true);
        });

        AddEventListener<int>("ow_player_leave", (int id) =>
        {
            InitTeamMemberState();
        });

        AddEventListener("battle_get_game_info", InitTeamMemberState);

        AddEventListener("battle_camp_change", InitTeamMemberState);

        AddEventListener("ui_hero_mode_loading", OnHeroModelLoading);
        AddEventListener("ui_hero_mode_show", OnHeroModelShow);

        AddEventListener<int>("ui_hero_select_rune_page", UpdateRuneInfo);

        EventTriggerListener.Get(m_btnSet.gameObject).onClick = delegate (GameObject target, PointerEventData eventData)
        {
            UIManager.PopPanel<PanelSetting>();
        };

        EventTriggerListener.Get(m_btnOK.gameObject).onClick = OnBtnOK;
        EventTriggerListener.Get(m_runeObj.gameObject).onClick = OnBtnSelectRune;
        EventTriggerListener.Get(m_BtnChange.gameObject).onClick = OnBtnChangeHero;
        EventTriggerListener.Get(m_BtnSelect.gameObject).onClick = OnBtnSelectHero;

        EventTriggerListener.Get(m_tran.Find("count/TipIcon").gameObject).onClick = OnBtnRoleName;

        AddEventListener("battle_input_esc", ShowEscNoticePanel);

        // Every hero button shares one handler, which tells heroes apart by GameObject name.
        foreach (KeyValuePair<int, HeroItem> pair in m_HeroItems)
        {
            GameObject go = pair.Value.button.gameObject;
            EventTriggerListener.Get(go).onClick = OnBtnHeroClick;
        }
    }

    /// <summary>
    /// Rune pages are read with a 1-based page ID, so page 1 maps to m_rune_page[0]. The text
    /// always comes from the selected hero's stored page.
    /// </summary>
    private void UpdateRuneInfo(int pageId)
    {
        m_runeName.text = ItemDataManager.m_rune_page[RuneDataManager.GetHeroRuneInfoById(m_SelectedId) - 1].name;
        m_runeNum.text = RuneDataManager.GetPageAllRuneLevelCount(RuneDataManager.GetHeroRuneInfoById(m_SelectedId)).ToString();
    }

    private void OnBtnSelectRune(GameObject target, PointerEventData eventData)
    {
    }


    /// <summary>
    /// The loading effect is created on first use and replayed afterwards. OnHeroModelShow hides it
    /// again.
    /// </summary>
    private void OnHeroModelLoading()
    {
        if (m_effectLoading == null)
        {
            m_effectLoading = UIEffect.ShowEffect(m_HeroModel.transform, "UI4_xuanquyingxiong01", false);
        }
        else
        {
            m_effectLoading.Play();
        }
    }

    /// <summary>
    /// Hides the loading effect if it exists, then creates the show effect or replays it.
    /// </summary>
    private void OnHeroModelShow()
    {
        if (m_effectLoading != null)
        {
            m_effectLoading.Hide();
        }


        if (m_effectShow == null)
        {
            m_effectShow = UIEffect.ShowEffect(m_HeroModel.transform, "UI4_xuanquyingxiong02", false);
        }
        else
        {
            m_effectShow.Play();
        }

    }

    /// <summary>
    /// m_params[0] must be a bool: true when opened during a battle (for example after death),
    /// false before play starts.
    /// </summary>
    public override void OnShow()
    {
        m_kickOutTime = 0;
        isBattle = (bool)m_params[0];
        m_CDDone = false;
        ExtendFuncHelper.TrySetActive(m_btnOK.gameObject, true);
        ExtendFuncHelper.TrySetActive(m_BtnChange.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_BtnSelect.gameObject, false);
        // The rune page entry is only visible from player level 8.
        ExtendFuncHelper.TrySetActive(m_runeObj, PlayerSystem.roleData.level >= 8);
        int mapId = global::졶.WorldManager.singleton.GetMapId();
        ConfigMapListLine line = ConfigManager.GetConfig<ConfigMapList>().GetLine(mapId.ToString());
        m_SceneName.text = line.MapName;

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        m_HeroModel.enabled = true;
        m_HeroModel.texture = Lanratix.FightRolePreview.Texture;
        m_HeroModel.transform.localScale = HERO_MODEL_SCALE;
        Lanratix.FightRolePreview.Visible = true;
        // Points the shared preview renderer at the camera texture and places the model at a fixed
        // preview point.
        Lanratix.FightRolePreview.ChangeFightPoint(new Vector3[] { new Vector3(999.33f, 1.47f, 6) });

        // A non-positive ID keeps m_SelectedId as it is and only redraws the panel for it.
        SelectHero(-1);

        if (!isBattle)
        {
            //发空英雄id
            NetLayer.Send(new tos_fight_select_hero()
            {
                hero_id = 0
            });
        }
        else
        {
            //初始化队伍成员
            InitTeamMemberState();

            //防止死亡时挂上复活按钮，导致英雄未刷新
            if (UIManager.IsOpen<PanelDeath>())
            {
                // Turns the death panel's large element off while picking, and OnHide turns it
                // back on.
                UIManager.GetPanel<PanelDeath>().SetBigGoActive(false);
            }
        }

        // Only "attack" game types get a title. Ready and Begin give the "Ready to" text, and any
        // later state gives the plain side name.
        if (global::졶.WorldManager.singleton.GetPlayModel().gameRuleLine.GameType.Equals("attack"))
        {
            if (BattleDataCenter.singleton.gameState == GameState.Ready || BattleDataCenter.singleton.gameState == GameState.Begin)
            {
                if (BattleDataCenter.singleton.IsMyTeamAttack)
                {
                    m_txtTitle.text = "Ready to attack";
                }
                else
                {
                    m_txtTitle.text = "Ready to defend";
                }
            }
            else if (BattleDataCenter.singleton.gameState > GameState.Begin)
            {
                if (BattleDataCenter.singleton.IsMyTeamAttack)
                {
                    m_txtTitle.text = "Attack";
                }
                else
                {
                    m_txtTitle.text = "Defend";
                }
            }
        }

        // Clears any grey left from a lock in an earlier show.
        foreach (int index in m_HeroItems.Keys)
        {
            m_HeroItems[index].SetHeadGray(false);
        }

        // Replays the current game state so the ready or begin handlers set buttons and countdowns
        // even when the state changed before this show.
        OnGameStateChange(BattleDataCenter.singleton.gameState);

        NetLayer.Send(new tos_player_hero_degree());

        // Opens the side chat panel on the POP layer next to this one. OnHide closes it.
        UIManager.PopPanel<PanelChatSelectHero>(null, false, null, false, LayerType.POP, false);
        GameDispatcher.Dispatch("ui_occupy_point_show", false);
    }

    /// <summary>
    /// Undoes OnShow: it frees the preview, unmutes effect sounds and restores the death panel. In
    /// battle it relocks the cursor and closes the side panels this screen may have opened.
    /// </summary>
    public override void OnHide()
    {
        m_kickOutTime = 0;

        Lanratix.FightRolePreview.Destroy();

        SoundManager.Instance.GetService("FxSoundService").mute = false;

        if (UIManager.IsOpen<PanelDeath>())
        {
            UIManager.GetPanel<PanelDeath>().SetBigGoActive(true);
            // With the death panel still open, this asks it to switch to the next player view.
            GameDispatcher.Dispatch("player_switch_next_player");
        }

        if (isBattle)
        {
            UnityEngine.Cursor.lockState = CursorLockMode.Locked;
            UnityEngine.Cursor.visible = false;
            GameDispatcher.Dispatch("occupy_state_change");
        }
        // Hides the mini tip without creating it: this runs inside UIManager.DestroyAllPanel's loop too.
        UIManager.HidePanel<PanelMiniTip>();

        GameDispatcher.Dispatch("ui_occupy_point_show", true);

        if (UIManager.IsOpen<PanelChatSelectHero>())
        {
            UIManager.HidePanel<PanelChatSelectHero>();
        }
        if (UIManager.IsOpen<PanelRunePageSelect>())
        {
            UIManager.HidePanel<PanelRunePageSelect>();
        }

    }

    public override void OnBack()
    {

    }

    /// <summary>
    /// Clears ChatManager's reference to this panel so chat messages stop being routed here.
    /// </summary>
    public override void OnDestroy()
    {
        ChatManager.selectHeroPanel = null;
    }

    /// <summary>
    /// Esc toggles the notice panel. Opening it also frees and shows the cursor; closing leaves the
    /// cursor as it is.
    /// </summary>
    private void ShowEscNoticePanel()
    {
        PanelEscNotice panel = UIManager.GetPanel<PanelEscNotice>();
        if (panel != null && panel.IsOpen())
        {
            UIManager.HidePanel<PanelEscNotice>();
            return;
        }
        UnityEngine.Cursor.lockState = CursorLockMode.None;
        UnityEngine.Cursor.visible = true;
        UIManager.PopPanel<PanelEscNotice>();
    }

    //游戏开始前的状态，开始倒计时
    protected override void OnGameReady()
    {
        // In the ready phase the lock button replaces OK, and m_CDTime is what is left of the
        // rule's ready time. For example, Time_ready 30 at gameTime 12 gives 18 seconds.
        base.OnGameReady();
        ExtendFuncHelper.TrySetActive(m_btnOK.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_BtnChange.gameObject, true);
        ExtendFuncHelper.TrySetActive(m_BtnSelect.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_CDText.transform.parent.gameObject, true);
        ExtendFuncHelper.TrySetActive(m_BeginCDText.transform.parent.gameObject, false);
        m_CDDone = false;
        m_CDTime = m_gamePlayModel.gameRuleLine.Time_ready - BattleDataCenter.singleton.gameTime;
    }
    //游戏开始时
    protected override void OnGameBegin()
    {
        // In the begin phase the ready countdown hides and the start countdown shows. It is
        // Time_begin minus the current gameTime.
        base.OnGameBegin();
        ExtendFuncHelper.TrySetActive(m_CDText.transform.parent.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_BeginCDText.transform.parent.gameObject, true);
        m_CDDone = false;
        m_StartPlayCDTime = m_gamePlayModel.gameRuleLine.Time_begin - BattleDataCenter.singleton.gameTime;
    }

    public override void Update()
    {
        if (!IsOpen())
        {
            return;
        }

        // Team slots tick every frame, even before the preview texture exists.
        foreach (TeamMemberItem item in m_TeamMemberList)
        {
            item.Update();
        }

        // The ready countdown runs only once the preview texture exists.
        if (IsOpen() && m_HeroModel.texture != null)
        {
            if (BattleDataCenter.singleton.gameState == GameState.Ready)
            {
                m_CDTime -= Time.deltaTime;
                if (!m_CDDone)
                {
                    // Display uses CeilToInt. 14.2 seconds shows as 15, and the countdown counts
                    // as done once m_CDTime falls to 0 or below (ceil of -0.3 is 0).
                    if (Mathf.CeilToInt(m_CDTime) < 15 && !m_HasPlayBg)
                    {
                        m_HasPlayBg = true;
                    }
                    if (Mathf.CeilToInt(m_CDTime) <= 0)
                    {
                        m_CDDone = true;
                        ExtendFuncHelper.TrySetActive(m_CDText.transform.parent.gameObject, false);
                        if (m_ReadyView.gameObject.activeSelf && IsOpen())
                        {
                            // Returns right after, so the rest of this frame's work (kick timer
                            // included) is skipped.
                            EnterGame();
                            return;
                        }
                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(m_CDText.transform.parent.gameObject, true);
                        m_CDText.text = CountdownUtil.GetTimeText("{ss}", Mathf.CeilToInt(m_CDTime));
                    }
                }
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_CDText.transform.parent.gameObject, false);
            }
        }

        // A locked pick (m_BtnSelect shown) is committed as soon as the game passes Ready, whether
        // or not the countdown finished here.
        if (IsOpen() && BattleDataCenter.singleton != null && BattleDataCenter.singleton.gameState > GameState.Ready && m_BtnSelect.gameObject.activeInHierarchy)
        {
            EnterGame();
            return;
        }

        //开打CD
        if (BattleDataCenter.singleton.gameState == GameState.Begin)
        {
            // Same ceiling rule as the ready countdown. The countdown sound starts once when the
            // shown value drops below 10.
            m_StartPlayCDTime -= Time.deltaTime;
            if (!m_CDDone)
            {
                if (Mathf.CeilToInt(m_StartPlayCDTime) < 10 && !m_HasPlayBeginSound)
                {
                    m_HasPlayBeginSound = true;
                    SoundManager.Instance.PlayBgSound("GameCountdown", true);
                }
                if (Mathf.CeilToInt(m_StartPlayCDTime) <= 0)
                {
                    // Reaching zero only hides the label. m_CDDone is not set here, so this branch
                    // keeps running each frame.
                    ExtendFuncHelper.TrySetActive(m_BeginCDText.transform.parent.gameObject, false);

                }
                else
                {
                    ExtendFuncHelper.TrySetActive(m_BeginCDText.transform.parent.gameObject, true);
                    m_BeginCDText.text = CountdownUtil.GetTimeText("{ss}", Mathf.CeilToInt(m_StartPlayCDTime));
                }
            }
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_BeginCDText.transform.parent.gameObject, false);
        }

        if (IsOpen() && Input.GetKeyDown(KeyCode.F2))
        {
            // Saves this panel and its params first, so the skill panel can return here. The false
            // flag tells F2 apart from the role-name icon, which passes true.
            UIManager.SaveLastShowPanel(this, m_params);
            UIManager.ShowPanel<PanelSkill>(new object[] { m_SelectedId, false });
        }

        //更新过期时间
        if (IsOpen())
        {
            // Refreshes the trial timer and every hero's expiry each frame, so a trial that runs
            // out greys its buttons without any event.
            UpdateHeroExperice(true);
        }

        m_kickOutTime += Time.deltaTime;
        m_kickOutCountDownTime = BattleDataCenter.kickCountDown - m_kickOutTime;

        // A kickCountDown of 0 or less turns kicking off. Otherwise, with 60 seconds allowed, the
        // label shows 15 after 45 idle seconds.
        if (m_kickOutTime >= BattleDataCenter.kickCountDown && BattleDataCenter.kickCountDown > 0)
        {
            m_kickOutTime = 0;
            // The tip is kept across scene loads because the leave request usually changes scenes.
            UIManager.ShowTipPanel(KickTip).DontDestroyOnLoad = true;
            NetLayer.Send(new tos_fight_leave() { is_kick_out = true });
        }

        m_kickOutTimeText.text = CountdownUtil.GetTimeText("{ss}", Mathf.CeilToInt(m_kickOutCountDownTime > 0 ? m_kickOutCountDownTime : 0));

    }

    /// <summary>
    /// Commits the pick with a select and then a change request for m_SelectedId. An ID missing
    /// from the hero config is logged and nothing is sent.
    /// </summary>
    private void EnterGame()
    {
        if (!m_HasEnterGame)
        {
            ConfigHeroLine config = SGlobalConfig.hero.GetLine(m_SelectedId);
            if (config == null)
            {
                Logger.Error("找不到英雄配置文件 " + m_SelectedId);
                return;
            }
            NetLayer.Send(new tos_fight_select_hero() { hero_id = m_SelectedId });
            NetLayer.Send(new tos_fight_change_hero() { hero_id = m_SelectedId });
            Logger.Log("tos_fight_change_hero {0}", m_SelectedId);
            m_HasEnterGame = true;
        }
    }

    /// <summary>
    /// Shows the chat text on each team slot whose playerId matches the sender.
    /// </summary>
    public void OnNewChatMsg(Message msg)
    {
        Logger.Log("OnNewChatMsg {0}", msg.msg);
        foreach (var item in m_TeamMemberList)
        {
            if (item.playerId == msg.player.id)
            {
                item.OnNewChatMsg(msg.msg, msg.player.name);
            }
        }
    }

    /// <summary>
    /// Opens the full skill panel for the selected hero with flag true. It is saved as the last
    /// panel so that one can come back here.
    /// </summary>
    private void OnBtnRoleName(GameObject target, PointerEventData eventData)
    {
        ConfigHeroLine config = SGlobalConfig.hero.GetLine(m_SelectedId);
        if (config == null)
        {
            Logger.Error("找不到英雄配置文件 " + m_SelectedId);
            return;
        }
        UIManager.SaveLastShowPanel(this, m_params);
        UIManager.ShowPanel<PanelSkill>(new object[] { m_SelectedId, true });
    }

    /// <summary>
    /// Grey OK buttons are ignored. SelectHero and UpdateHeroExperice set interactable from whether
    /// the hero is open to the player.
    /// </summary>
    private void OnBtnOK(GameObject target, PointerEventData eventData)
    {
        if (!m_btnOK.interactable)
        {
            return;
        }
        ConfigHeroLine config = SGlobalConfig.hero.GetLine(m_SelectedId);
        if (config == null)
        {
            Logger.Error("找不到英雄配置文件 " + m_SelectedId);
            return;
        }
        //如果是任刚
        if (m_SelectedId == 1008)
        {
            // Hero 1008 goes through CheckCanUseGrant first. On false a tip is shown and nothing
            // is sent.
            if (CheckCanUseGrant())
            {
                NetLayer.Send(new tos_fight_change_hero() { hero_id = m_SelectedId });
                Logger.Log("tos_fight_change_hero {0}", m_SelectedId);
                //如果在游戏中，而且英雄已死
                if (isBattle && HeroMain.singleton != null && !HeroMain.singleton.heroData.alive)
                {
                    // A dead player in battle changes hero and leaves at once. Otherwise the panel
                    // stays open.
                    HidePanel();
                }
            }
            else
            {
                TipsManager.Instance.ShowTips("Can only have a Geraint in the team", Vector4.zero, Vector2.zero);
                return;
            }
        }
        else
        {
            NetLayer.Send(new tos_fight_change_hero() { hero_id = m_SelectedId });
            Logger.Log("tos_fight_change_hero {0}", m_SelectedId);

            //如果在游戏中，而且英雄已死
            if (isBattle && HeroMain.singleton != null && !HeroMain.singleton.heroData.alive)
            {
                // Same as the 1008 branch: when the player is dead in battle, the panel closes
                // after the change request.
                HidePanel();
            }
        }
    }

    /// <summary>
    /// Before the countdown ends this locks the pick (buttons swap, own slot marked, others
    /// greyed). Once the countdown is done or the game passed Ready, it only sends a change
    /// request.
    /// </summary>
    private void OnBtnChangeHero(GameObject target, PointerEventData eventData)
    {
        if (!m_BtnChange.interactable)
        {
            return;
        }

        // With no team slots there is no slot 0 to mark, so the action stops here.
        if (m_TeamMemberList.Count == 0)
        {
            TipsManager.Instance.ShowTips("Failed to initialize character data. Can't complete the operation.", Vector4.zero, Vector2.zero);
            return;
        }


        if (m_CDDone || BattleDataCenter.singleton != null && BattleDataCenter.singleton.gameState > GameState.Ready)
        {
            ConfigHeroLine config = SGlobalConfig.hero.GetLine(m_SelectedId);
            if (config == null)
            {
                Logger.Error("找不到英雄配置文件 " + m_SelectedId);
                return;
            }

            NetLayer.Send(new tos_fight_change_hero() { hero_id = m_SelectedId });
            Logger.Log("tos_fight_change_hero {0}", m_SelectedId);
            return;
        }

        ExtendFuncHelper.TrySetActive(m_BtnChange.gameObject, false);

        ExtendFuncHelper.TrySetActive(m_BtnSelect.gameObject, true);

        m_TeamMemberList[0].SetHeadSelected(true);
        if (m_TeamMemberStateList[0] != null)
        {
            // Writes the pick into the local state at once, ahead of any reply from the server.
            m_TeamMemberStateList[0].heroId = m_SelectedId;
        }

        NetLayer.Send(new tos_fight_select_hero() { hero_id = m_SelectedId });

        //选择英雄，所有英雄置灰
        foreach (int index in m_HeroItems.Keys)
        {
            // Greys every other hero while leaving the locked one normal.
            if (index != m_SelectedId)
            {
                m_HeroItems[index].SetHeadGray(true);
            }
            else
            {
                m_HeroItems[index].SetHeadGray(false);
            }
        }
    }

    /// <summary>
    /// Unlocks the pick: it swaps the buttons back, clears the slot mark, sends hero 0 and removes
    /// all grey.
    /// </summary>
    private void OnBtnSelectHero(GameObject target, PointerEventData eventData)
    {
        ExtendFuncHelper.TrySetActive(m_BtnChange.gameObject, true);
        ExtendFuncHelper.TrySetActive(m_BtnSelect.gameObject, false);

        m_TeamMemberList[0].SetHeadSelected(false);

        NetLayer.Send(new tos_fight_select_hero() { hero_id = 0 });
        foreach (int index in m_HeroItems.Keys)
        {
            m_HeroItems[index].SetHeadGray(false);
        }
    }

    /// <summary>
    /// Locked picks ignore clicks. A button named "btnHero1003" yields ID 1003, which SelectHero
    /// then shows before any request goes out.
    /// </summary>
    private void OnBtnHeroClick(GameObject target, PointerEventData eventData)
    {
        if (m_BtnSelect.gameObject.activeSelf)
        {
            return;
        }

        string heroId = target.name;
        heroId = heroId.Substring("btnHero".Length);
        SelectHero(int.Parse(heroId));

        // For a week-free hero the player does not own, a trial card in the bag brings up a
        // confirm prompt. Using the card is the callback, and no select is sent on this path.
        if (ItemDataManager.IsWeekFree(m_SelectedId) && ItemDataManager.GetItemHeroByID(m_SelectedId) == null)
        {
            p_item expericeItem = ItemDataManager.GetItemExpericeByID(m_SelectedId, 1);
            if (expericeItem != null)
            {
                System.Action callBack = () =>
                {
                    ItemDataManager.UseItem(expericeItem, 1);
                };
                UIManager.ShowTipPanel("Use Trial Card?", callBack);
                return;
            }
        }

        // Same 1008 check as OnBtnOK, but it sends only a select request, not a change.
        if (m_SelectedId == 1008)
        {
            if (CheckCanUseGrant())
            {
                NetLayer.Send(new tos_fight_select_hero() { hero_id = m_SelectedId });
            }
            else
            {
                TipsManager.Instance.ShowTips("Can only have a Geraint in the team", Vector4.zero, Vector2.zero);
                return;
            }
        }
        else
        {
            NetLayer.Send(new tos_fight_select_hero() { hero_id = m_SelectedId });
        }
    }

    /// <summary>
    /// Every visible detail of the pick is refreshed from m_HeroItems[m_SelectedId], so the ID must
    /// be a key there. The type icon is named "heroTypeSmall_" + Type, for example
    /// "heroTypeSmall_2".
    /// </summary>
    private void SelectHero(int selectId = -1)
    {
        if (selectId > 0)
        {
            m_SelectedId = selectId;
        }

        m_NameText.text = m_HeroItems[m_SelectedId].config.DispName;
        m_TypeDesText.text = m_HeroItems[m_SelectedId].config.TypeDes;
        ExtendFuncHelper.SetSprite(m_RoleTypeIcon, ResourceManager.LoadSprite(AtlasName.Common2, "heroTypeSmall_" + m_HeroItems[m_SelectedId].config.Type), "");

        //销毁技能
        foreach (UnityEngine.GameObject skillGo in m_SkillList)
        {
            // Old skill cells are destroyed before the new hero's cells are cloned, so cells never
            // pile up across picks.
            GameObject.Destroy(skillGo);
        }
        m_SkillList.Clear();

        // Rune page lookup is 1-based, as in UpdateRuneInfo.
        m_runeName.text = ItemDataManager.m_rune_page[RuneDataManager.GetHeroRuneInfoById(m_SelectedId) - 1].name;
        m_runeNum.text = RuneDataManager.GetPageAllRuneLevelCount(RuneDataManager.GetHeroRuneInfoById(m_SelectedId)).ToString();


        ConfigHeroLine curConfig = m_HeroItems[m_SelectedId].config;
        m_SkillInfoList.Clear();
        for (int i = 0; i < curConfig.SkillDispArr.Length; ++i)
        {
            CreateMySkill(curConfig.SkillDispArr[i]);
        }
        HideAllHeroSelected();
        m_HeroItems[m_SelectedId].SetSelected(true);

        // Slot 0 gets the new icon together with the current own state at index 0, which must
        // exist here.
        m_TeamMemberList[0].SetHeroIcon(m_HeroItems[m_SelectedId].icon.sprite, m_TeamMemberStateList[0]);
        ConfigItemHeroSkinLine skinConfig = m_HeroItems[m_SelectedId].heroSkinConfig;
        // Uses the hero item's skin if it has one, otherwise the default skin row keyed by hero
        // ID.
        if (skinConfig == null)
        {
            skinConfig = ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(m_SelectedId);
        }
        Lanratix.FightRolePreview.UpdateSkin(skinConfig, null);

        // Both OK and lock follow the same open check and turn grey when it fails.
        m_btnOK.interactable = m_HeroItems[m_SelectedId].IsOpen();
        Util.SetGoGrayShader(m_btnOK.gameObject, !m_btnOK.interactable);
        m_BtnChange.interactable = m_HeroItems[m_SelectedId].IsOpen();
        Util.SetGoGrayShader(m_BtnChange.gameObject, !m_BtnChange.interactable);

        // The HP bar shows health, armor and shield stacked. For example, 200 HP, 50 armor and 25
        // shield give 275, split into white 200, yellow 50 and blue 25.
        m_HpText.text = (curConfig.MaxHP + curConfig.MaxArmor + curConfig.MaxShield).ToString();
        m_HpBar.MaxHp = curConfig.MaxHP + curConfig.MaxArmor + curConfig.MaxShield;
        m_HpBar.WhiteTrueHp = curConfig.MaxHP;
        m_HpBar.BlueHp = curConfig.MaxShield;
        m_HpBar.YellowHp = curConfig.MaxArmor;
        m_HpBar.AddYellowHp = 0;
        m_HpBar.DarkBlueHp = 0;
        // Weapon IDs are copied into an object array because the grid takes its data as object[].
        object[] weaponArr = new object[curConfig.Weapons.Length];
        curConfig.Weapons.CopyTo(weaponArr, 0);
        m_weaponGrid.Data = weaponArr;

        //更新过期时间
        UpdateHeroExperice();

        //更新队伍阵容建议
        RefreshLineupSuggest();
    }

    /// <summary>
    /// Shows a trial countdown when the hero is not owned or is owned with a time limit. Time left
    /// is the trial expiry timestamp minus now, for example 3600 s, formatted by
    /// TimeUtil.FormatTime. Zero or less hides the label.
    /// </summary>
    public void UpdateHeroExperice(bool refreshList = false)
    {
        //如果英雄时限卡大于0则显示时间
        p_item itemHero = ItemDataManager.GetItemHeroByID(m_SelectedId);
        if (itemHero == null || itemHero.time_limit != 0)
        {
            int HeroId = m_SelectedId;
            int time = ItemDataManager.GetExperienceTime(HeroId) - TimeUtil.GetNowTimeStamp();
            if (time > 0)
            {
                ExtendFuncHelper.TrySetActive(m_expericeObj, true);
                m_expericeTime.text = TimeUtil.FormatTime(time, 3, false);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_expericeObj, false);
            }
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_expericeObj, false);
        }
        //刷新英雄过期
        if (refreshList)
        {
            // With refreshList, every hero item rechecks its expiry, and OK and lock are
            // re-enabled or greyed to match the selected hero.
            foreach (HeroItem hero in m_HeroItems.Values)
            {
                hero.UpdateExperice();
            }
            m_BtnChange.interactable = m_HeroItems[m_SelectedId].IsOpen();
            Util.SetGoGrayShader(m_BtnChange.gameObject, !m_BtnChange.interactable);
            m_btnOK.interactable = m_HeroItems[m_SelectedId].IsOpen();
            Util.SetGoGrayShader(m_btnOK.gameObject, !m_btnOK.interactable);
        }
    }

    /// <summary>
    /// Clears the selection mark on all hero buttons so SelectHero can mark only one.
    /// </summary>
    private void HideAllHeroSelected()
    {
        foreach (KeyValuePair<int, HeroItem> pair in m_HeroItems)
        {
            pair.Value.SetSelected(false);
        }
    }

    /// <summary>
    /// Rebuilds the team list from BattleDataCenter.playerDic, keeping only players in the local
    /// player's camp. It does nothing when BattleDataCenter.singleton is null. The local player is
    /// held apart and inserted at index 0 after sorting.
    /// </summary>
    private void InitTeamMemberState()
    {
        if (BattleDataCenter.singleton != null)
        {
            TeamMemberState mainState = null;
            m_TeamMemberStateList.Clear();
            foreach (KeyValuePair<long, GameRoleData> keyvalue in BattleDataCenter.singleton.playerDic)
            {
                if (keyvalue.Value.camp == BattleDataCenter.singleton.heroMainCamp)
                {
                    // A heroMainID of 0 means the local player is unknown, so every camp member
                    // goes into the sortable list.
                    if (keyvalue.Key == BattleDataCenter.singleton.heroMainID && BattleDataCenter.singleton.heroMainID != 0)
                    {
                        mainState = new TeamMemberState()
                        {
                            uid = (int)keyvalue.Value.uid,
                            heroId = keyvalue.Value.heroId,
                            name = keyvalue.Value.name,
                            level = keyvalue.Value.level,
                            head_frame = keyvalue.Value.head_frame_id,
                            playerId = keyvalue.Value.playerId,
                            from = (int)keyvalue.Key,
                            teamId = keyvalue.Value.teamId,
                            isMain = true
                        };
                    }
                    else
                    {
                        m_TeamMemberStateList.Add(new TeamMemberState()
                        {
                            uid = (int)keyvalue.Value.uid,
                            heroId = keyvalue.Value.heroId,
                            name = keyvalue.Value.name,
                            level = keyvalue.Value.level,
                            head_frame = keyvalue.Value.head_frame_id,
                            playerId = keyvalue.Value.playerId,
                            from = (int)keyvalue.Key,
                            teamId = keyvalue.Value.teamId,
                            isMain = false
                        }
                        );
                    }
                }
            }

            //有组队的在前面
            //队伍内相同id的在一起
            int mianTeamId = -1;
            // With no local state, the team ID used for sorting stays -1.
            if (mainState != null)
            {
                mianTeamId = mainState.teamId;
            }
            for (int i = 0; i < m_TeamMemberStateList.Count; i++)
            {
                // Selection-style sort: teammates in the local player's team move first, then
                // others by ascending teamId, ties by ascending heroId. For example, with main
                // team 7, teams [3, 7, 2] become [7, 2, 3].
                for (int j = i; j < m_TeamMemberStateList.Count; j++)
                {
                    if (m_TeamMemberStateList[i].teamId != mianTeamId)
                    {
                        if (m_TeamMemberStateList[j].teamId == mianTeamId)
                        {
                            TeamMemberState state = m_TeamMemberStateList[i];
                            m_TeamMemberStateList[i] = m_TeamMemberStateList[j];
                            m_TeamMemberStateList[j] = state;
                            continue;
                        }
                        else if (m_TeamMemberStateList[i].teamId > m_TeamMemberStateList[j].teamId)
                        {
                            TeamMemberState state = m_TeamMemberStateList[i];
                            m_TeamMemberStateList[i] = m_TeamMemberStateList[j];
                            m_TeamMemberStateList[j] = state;
                        }
                        else if (m_TeamMemberStateList[i].teamId == m_TeamMemberStateList[j].teamId)
                        {
                            if (m_TeamMemberStateList[i].heroId > m_TeamMemberStateList[j].heroId)
                            {
                                TeamMemberState state = m_TeamMemberStateList[i];
                                m_TeamMemberStateList[i] = m_TeamMemberStateList[j];
                                m_TeamMemberStateList[j] = state;
                            }
                        }
                    }
                }
            }
            if (mainState != null)
            {
                m_TeamMemberStateList.Insert(0, mainState);
            }
            TeamMemberState preTeamState = null;
            // upHasTeam marks a member whose non-zero teamId matches the one above it, so the UI
            // can link grouped players. Team 0 counts as no team.
            for (int i = 0; i < m_TeamMemberStateList.Count; i++)
            {
                if (preTeamState != null)
                {
                    if (m_TeamMemberStateList[i].teamId == preTeamState.teamId && m_TeamMemberStateList[i].teamId != 0)
                    {
                        m_TeamMemberStateList[i].upHasTeam = true;
                    }
                }
                preTeamState = m_TeamMemberStateList[i];
            }


            RefreshTeamMemberUI();
            RefreshLineupSuggest();


            // If the local slot has no hero yet, it shows the local pick icon unselected in place
            // of the empty state.
            if (m_TeamMemberStateList.Count > 0 && m_TeamMemberStateList[0] != null && m_TeamMemberStateList[0].heroId == 0)
            {
                m_TeamMemberList[0].SetHeroIcon(m_HeroItems[m_SelectedId].icon.sprite, null);
                m_TeamMemberList[0].SetHeadSelected(false);
            }
            UpdateHeroExperice(true);
        }
    }

    /// <summary>
    /// Fills slots 0 to 4 in list order and clears the rest with null. Members past the fifth are
    /// not shown.
    /// </summary>
    private void RefreshTeamMemberUI()
    {
        int count = m_TeamMemberStateList.Count;
        for (int i = 0; i < 5; ++i)
        {
            if (i < count)
            {
                m_TeamMemberList[i].RefreshStateUI(m_TeamMemberStateList[i]);
            }
            else
            {
                m_TeamMemberList[i].RefreshStateUI(null);
            }
        }
    }

    /// <summary>
    /// 刷新队伍阵容建议
    /// </summary>
    private void RefreshLineupSuggest()
    {
        // Counts players per hero type over the team list and adds the selected hero's type.
        // ConfigLineupRule turns the list size and these counts into advice, and an empty result
        // hides the panel.
        int count = m_TeamMemberStateList.Count;
        Dictionary<int, int> heroTypePlayerCountDict = new Dictionary<int, int>();
        System.Action<int> addHeroTypePlayerCount = heroType =>
          {
              if (heroTypePlayerCountDict.ContainsKey(heroType))
              {
                  heroTypePlayerCountDict[heroType]++;
              }
              else
              {
                  heroTypePlayerCountDict.Add(heroType, 1);
              }
          };
        for (int i = 0; i < count; i++)
        {
            addHeroTypePlayerCount(m_TeamMemberStateList[i].heroType);
        }
        if (m_HeroItems.ContainsKey(m_SelectedId))
        {
            addHeroTypePlayerCount(m_HeroItems[m_SelectedId].config.Type);
        }
        if (m_goLineupSuggest != null)
        {
            string tip = ConfigManager.GetConfig<ConfigLineupRule>().GetLineupRuleTips(count, heroTypePlayerCountDict);
            if (string.IsNullOrEmpty(tip))
            {
                ExtendFuncHelper.TrySetActive(m_goLineupSuggest, false);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_goLineupSuggest, true);
                if (m_lineupSuggestText != null) m_lineupSuggestText.text = tip;
            }
        }
    }

    private bool CheckCanUseGrant()
    {
        for (int i = 0; i < m_TeamMemberStateList.Count; ++i)
        {
            if (m_TeamMemberStateList[i].heroId == 1008 && HeroPlayer.PlayerID != m_TeamMemberStateList[i].playerId)
            {
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// Finds the state with the same from value, which holds the player key, and updates its hero.
    /// Then it redraws slots and advice. An own slot left at 0 shows the local pick icon, as in
    /// InitTeamMemberState.
    /// </summary>
    private void Toc_fight_change_hero(toc_fight_change_hero proto)
    {
        foreach (TeamMemberState state in m_TeamMemberStateList)
        {
            if (state.from == proto.from)
            {
                state.heroId = proto.hero_id;
                break;
            }
        }
        RefreshTeamMemberUI();
        RefreshLineupSuggest();
        if (m_TeamMemberStateList[0] != null && m_TeamMemberStateList[0].heroId == 0)
        {
            m_TeamMemberList[0].SetHeroIcon(m_HeroItems[m_SelectedId].icon.sprite, null);
            m_TeamMemberList[0].SetHeadSelected(false);
        }
    }
}
