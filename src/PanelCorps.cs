/*
 * Runs the corps screen as a Unity UI panel. Init finds child widgets by hierarchy path, InitEvent
 * wires click handlers onto them, and OnShow requests sign-in and corps data from the server. The
 * visible sub-view is kept in m_curFrame and applied by SwitchFrame; UpdateView picks it from
 * whether the player has joined a corps, and players without a corps are sent to the corps list
 * panel. Most shown values come from the static CorpsDataManager state, and the Toc_ methods take
 * server message objects and update text, icons and buttons. Member drop-list choices go through
 * the static DoOption.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EventTrigger = 졶.EventTrigger;

/// <summary>
/// m_curFrame is not reset in OnHide, so the panel reopens on the last frame it showed unless
/// OnShow or UpdateView moves it.
/// </summary>
public class PanelCorps : BasePanel
{
    ConfigEventListLine corpsbossLine;
    static int BTN_HEIGHT = 45;
    static int BTN_SPACE = 15;
    /// <summary>
    /// Returns the shared static array itself, so a change to an element is seen by every caller;
    /// each entry's subtype is a MemberOption code that DoOption dispatches on.
    /// </summary>
    public static ItemDropInfo[] ClickMemberOptions
    {
        get
        {
            return _clickMemberOptions;
        }
    }
    static ItemDropInfo[] _clickMemberOptions = new ItemDropInfo[]
    {
        new ItemDropInfo() {type="CorpMember", subtype = MemberOption.LOOK_UP, label ="View Info"},
        new ItemDropInfo() {type="CorpMember", subtype = MemberOption.CHAT, label ="PM"},
        new ItemDropInfo() {type="CorpMember", subtype = MemberOption.TEAM, label ="Corps"},
    };

    public class TimeData
    {
        public DateTime startTime;
        public DateTime endTime;
    }

    TimeData[] timelist;

    DateTime m_curTime = TimeUtil.GetNowTime();
    /// <summary>
    /// Starts on the homepage; OnShow and UpdateView move it to TYPE_RECOMMEDN when the player has
    /// no corps, and back to TYPE_HOMEPAGE once they have one.
    /// </summary>
    FRAME_TYPE m_curFrame = FRAME_TYPE.TYPE_HOMEPAGE;

    /// <summary>
    /// Fixed entries built in Init and bound to _active_list each time UpdateCorpsActive runs.
    /// </summary>
    CDCorpsActive[] _active_data;
    DataGrid _active_list;

    Toggle m_toggleCorpsHomepage;
    Toggle m_toggleCorpsMatch;
    Toggle m_toggleCorpsActive;
    /// <summary>
    /// Static and shared: while the player has no corps, a non-empty value makes UpdateView open
    /// TYPE_CORPS instead of TYPE_RECOMMEDN. OnHide clears it.
    /// </summary>
    public static string search_key;

    GameObject m_goCorpsHomepage;
    GameObject m_goCorpsActive;
    GameObject m_goCorpsMatchResult;
    /// <summary>
    /// In the shown code this always refers to m_goCorpsMatchResult (set in Init and again in
    /// ShowCorpsContent); SwitchFrame and OnShow toggle the match view through it.
    /// </summary>
    GameObject curCorpsMatch;
    DataGrid m_corpsListDataGrid;
    DataGrid m_memberListDataGrid;
    DataGrid m_recommendDataGrid;
    GameObject m_applyBubble;
    Text m_applyNum;
    GameObject m_goRecruit;
    GameObject m_goManage;
    GameObject m_goExpend;
    GameObject m_goApply;
    GameObject m_goAuthorrize;
    GameObject m_goKickout;
    GameObject m_goChangeLeader;
    GameObject m_goNoticeEdit;
    GameObject m_goSetting;
    GameObject m_goMyInfo;
    GameObject m_goMatchInfo;
    GameObject m_goBottomCommonBtns;
    GameObject m_goBottomMatchBtns;
    int m_roomid;
    /// <summary>
    /// Set from Toc_corpsmatch_match_info; a zero opponent id hides the mode choice and vote check
    /// in updateTeamView.
    /// </summary>
    long m_team1id;
    long m_team2id;
    bool m_matchteaminfo;
    public CorpsData m_matchData;
    public GameObject dropTarget;
    Button m_sign;
    GameObject m_signBubble;
    GameObject m_buffIcon;
    Text m_corpsRank;
    Image m_imgRename;
    UIEffect m_effectMathcBtn;

    /// <summary>
    /// Row renderer for one match room. Awake caches children by path, so the row prefab needs
    /// Team1/name, Team2/name, Team1/Image and Team2/Image.
    /// </summary>
    public class ItemMatchList : ItemRender
    {
        public Text m_team1;
        public Text m_team2;
        public int id;
        public bool is_myTeam;
        public Image m_icon1;
        public Image m_icon2;
        public override void Awake()
        {
            id = 0;
            is_myTeam = false;
            m_team1 = transform.Find("Team1/name").GetComponent<Text>();
            m_team2 = transform.Find("Team2/name").GetComponent<Text>();
            m_icon1 = transform.Find("Team1/Image").GetComponent<Image>();
            m_icon2 = transform.Find("Team2/Image").GetComponent<Image>();
        }

        protected override void OnSetData(object data)
        {
            // The data must be a p_corpsmatch_room; for any other type the as-cast gives null and
            // the next line throws.
            p_corpsmatch_room Info = data as p_corpsmatch_room;
            id = Info.room_id;
            m_team1.text = Info.team1;
            m_team2.text = Info.team2;
            // The row counts as the player's own when either team name equals the player's corps
            // name, and only the matching side's text turns green (134, 253, 131).
            if (Info.team1 == CorpsDataManager.GetCorpsName() || Info.team2 == CorpsDataManager.GetCorpsName())
            {
                is_myTeam = true;
                if (Info.team1 == CorpsDataManager.GetCorpsName())
                    m_team1.color = new Color32(134, 253, 131, 255);
                else
                    m_team2.color = new Color32(134, 253, 131, 255);
            }
            // Icons are sprite names in the Icon set built as "biaozhi_" plus the numeric icon id,
            // e.g. icon1 = 4 gives "biaozhi_4".
            string icon = "biaozhi_" + Info.icon1.ToString();
            ExtendFuncHelper.SetSprite(m_icon1, ResourceManager.LoadSprite("Icon", icon));
            icon = "biaozhi_" + Info.icon2.ToString();
            ExtendFuncHelper.SetSprite(m_icon2, ResourceManager.LoadSprite("Icon", icon));

        }
    }

    /// <summary>
    /// String codes stored in ItemDropInfo.subtype; DoOption compares them by exact string
    /// equality.
    /// </summary>
    public class MemberOption
    {
        public const string LOOK_UP = "1";
        public const string CHAT = "2";
        public const string TEAM = "3";
    }

    /// <summary>
    /// Registers the prefab path and the resources to preload: the panel prefab itself and the
    /// Common2 atlas.
    /// </summary>
    public PanelCorps()
    {
        SetPanelPrefabPath("UI/Corps/PanelCorps");

        AddPreLoadRes("UI/Corps/PanelCorps", EResType.UI);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
    }

    void initTime()
    {
    }

    string GetTimeStr()
    {
        string str = "";
        return str;
    }


    public override void Init()
    {
        corpsbossLine = ConfigManager.GetConfig<ConfigEventList>().GetLine(1820);
        initTime();
        // Two activity entries, SHOP and MATCH, both with zero progress and status;
        // RefreshActiveList finds renders by these Uid values.
        _active_data = new CDCorpsActive[] 
        {
            new CDCorpsActive()
            {
                Uid = ECorpsActiveUID.SHOP,
                Icon = "corpsMission",
                Desc = "Corps Shop",
                Progress = 0,
                Total = 0,
                Status = 0,
            },
            new CDCorpsActive()
            {
                Uid = ECorpsActiveUID.MATCH,
                Icon = "zhandou",
                Desc = "Fight shoulder by shoulder in the volleys of gunfire",
                Progress = 0,
                Total = 0,
                Status = 0,
            }, 
        };

        // Level a player needs to create a corps, read from the misc config key
        // create_corps_reqlv.
        CREATE_CORPS_LVL = ConfigMisc.GetInt("create_corps_reqlv");

        // Every widget is found by hierarchy path; a renamed or moved node makes Find return null
        // and the chained .gameObject throw here. InitEvent uses several of these fields
        // (dropTarget, m_sign, m_goExpend, m_imgRename), so Init has to run before it.
        m_goCorpsHomepage = m_tran.Find("left/middle_info/corps_info").gameObject;
        m_goCorpsActive = m_tran.Find("left/middle_info/corps_active").gameObject;
        m_goCorpsMatchResult = m_tran.Find("left/middle_info/corps_match").gameObject;
        m_sign = m_tran.Find("left/bottom_btns/common_btns/sign_btn").GetComponent<Button>();
        m_signBubble = m_tran.Find("left/bottom_btns/common_btns/sign_btn/bubble").gameObject;
        m_buffIcon = m_tran.Find("left/bottom_btns/common_btns/sign_btn/buff_icon").gameObject;
        dropTarget = m_tran.Find("dropTarget").gameObject;
        
        curCorpsMatch = m_goCorpsMatchResult;

        // The activity grid is added at runtime; autoSelectFirst is turned off so binding data
        // does not select an entry by itself.
        _active_list = m_goCorpsActive.transform.Find("item_list/content").gameObject.AddComponent<DataGrid>();
        _active_list.autoSelectFirst = false;
        _active_list.SetItemRender(m_goCorpsActive.transform.Find("item_list/Render").gameObject, typeof(졟.CorpsActiveItemRender));

        m_goRecruit = m_tran.Find("right/top_info/recruit_btn").gameObject;
        m_goManage = m_tran.Find("right/top_info/manage_btn").gameObject;
        m_goExpend = m_tran.Find("right/top_info/expend_btn").gameObject;
        m_goNoticeEdit = m_tran.Find("left/middle_info/corps_info/annouce/edit_btn").gameObject;

        m_goMyInfo = m_tran.Find("left/middle_info/myinfo").gameObject;
        m_goMatchInfo = m_tran.Find("left/middle_info/match_info").gameObject;

        m_goBottomCommonBtns = m_tran.Find("left/bottom_btns/common_btns").gameObject;
        m_goBottomMatchBtns = m_tran.Find("left/bottom_btns/match_btns").gameObject;

        m_applyBubble = m_tran.Find("right/top_info/manage_btn/bubble_tip").gameObject;
        m_applyNum = m_tran.Find("right/top_info/manage_btn/bubble_tip/Text").GetComponent<Text>();

        // The DataGrid is added first so the GetComponent on the next line finds it; rows are
        // cloned from the "line" template as ItemMemberInfo.
        m_tran.Find("right/ScrollRect/content").gameObject.AddComponent<DataGrid>();
        m_memberListDataGrid = m_tran.Find("right/ScrollRect/content").GetComponent<DataGrid>();
        m_memberListDataGrid.SetItemRender(m_tran.Find("right/ScrollRect/line"), typeof(ItemMemberInfo));
        m_memberListDataGrid.useLoopItems = true;
        // Groups members by position other than plain member; UpdateHomePage clears and refills it
        // on each call.
        m_dicAuthers = new Dictionary<CORPS_MEMBER_TYPE, List<p_corps_member_toc>>();

        m_team1id = 0;
        m_team2id = 0;
        m_roomid = 0;
        m_matchteaminfo = false;
        m_matchData = new CorpsData();
        m_curTime = TimeUtil.GetNowTime();
        // These writes need CorpsDataManager.m_roomdata to already be an array with at least two
        // slots; Toc_corpsmatch_match_info later replaces it with a fresh two-slot array.
        CorpsDataManager.m_roomdata[0] = new corpsRoomData();
        CorpsDataManager.m_roomdata[1] = new corpsRoomData();

        // Podium widgets for the top three match teams; Toc_corpsmatch_result fills them in order,
        // and OnShow hides the flags again on every show.
        m_flag1 = m_tran.Find("left/middle_info/corps_match/team3rd/team1").GetComponent<Image>();
        m_flag2 = m_tran.Find("left/middle_info/corps_match/team3rd/team2").GetComponent<Image>();
        m_flag3 = m_tran.Find("left/middle_info/corps_match/team3rd/team3").GetComponent<Image>();

        m_icon1 = m_tran.Find("left/middle_info/corps_match/team3rd/team1/Image").GetComponent<Image>();
        m_icon2 = m_tran.Find("left/middle_info/corps_match/team3rd/team2/Image").GetComponent<Image>();
        m_icon3 = m_tran.Find("left/middle_info/corps_match/team3rd/team3/Image").GetComponent<Image>();

        m_name1 = m_tran.Find("left/middle_info/corps_match/team3rd/team1/name").GetComponent<Text>();
        m_name2 = m_tran.Find("left/middle_info/corps_match/team3rd/team2/name").GetComponent<Text>();
        m_name3 = m_tran.Find("left/middle_info/corps_match/team3rd/team3/name").GetComponent<Text>();

        m_corpsScoreText = m_tran.Find("left/middle_info/match_info/scoreText/corpsScoreText").GetComponent<Text>();
        m_corpsRankText = m_tran.Find("left/middle_info/match_info/scoreText/corpsRankText").GetComponent<Text>();
        m_myScoreText = m_tran.Find("left/middle_info/match_info/scoreText/myScoreText").GetComponent<Text>();
        m_myScoreRankText = m_tran.Find("left/middle_info/match_info/scoreText/myScoreRankText").GetComponent<Text>();

        m_corpMatchRemain = m_tran.Find("left/middle_info/match_info/remain/count").GetComponent<Text>();
        m_corpGrade = m_tran.Find("left/middle_info/corps_info/grade/Text").GetComponent<Text>();
        m_corpRewardAdd = m_tran.Find("left/middle_info/corps_info/reward_add/Text").GetComponent<Text>();
        m_corpRewardWeek = m_tran.Find("left/middle_info/corps_info/reward_week/Text").GetComponent<Text>();

        // Filled by ShowGradeIcon with one crown render per grade step of the corps level.
        m_gradeDataGrid = m_tran.Find("left/middle_info/corps_info/logo/content").gameObject.AddComponent<DataGrid>();
        m_gradeDataGrid.SetItemRender(m_tran.Find("left/middle_info/corps_info/logo/content/grade").gameObject, typeof(ItemCorpsGrade));

        m_corpsRank = m_tran.Find("left/middle_info/corps_info/rank/Text").GetComponent<Text>();
        m_imgRename = m_tran.Find("left/middle_info/corps_info/logo/btnRename").GetComponent<Image>();
    }

    /// <summary>
    /// The rename button is shown only while the player is leader and holds a corps rename card,
    /// and the test is repeated on every Update call, so the button follows either change without a
    /// refresh.
    /// </summary>
    public override void Update()
    {
        ExtendFuncHelper.TrySetActive(m_imgRename.gameObject, isHasCorpsRenameCard() && CorpsDataManager.IsLeader());
    }

    private bool isHasCorpsRenameCard()
    {
        foreach (p_item item in ItemDataManager.GetDepotItemsByType("ITEMS", "RENAMECARD"))
        {
            ConfigItemLine itemInfo = ItemDataManager.GetItem(item.item_id);
            // A rename card counts only if its SubType is RENAMECARD and its UseType is
            // "rename_corps". OnClickRename uses the same test.
            if (itemInfo.SubType == ConfigItemLine.SUBTYPE_RENAME)
            {
                if (itemInfo.UseType == "rename_corps")
                {
                    return true;
                }
            }
        }
        return false;
    }    
    /// <summary>
    /// Opens the rename popup on the first qualifying card; with none, only a floating notice
    /// appears. Leadership is not checked here, since Update shows the button only to the leader.
    /// </summary>
    private void OnClickRename(GameObject target, PointerEventData eventData)
    {
        foreach (p_item item in ItemDataManager.GetDepotItemsByType("ITEMS", "RENAMECARD"))
        {
            ConfigItemLine itemInfo = ItemDataManager.GetItem(item.item_id);
            if (itemInfo.SubType == ConfigItemLine.SUBTYPE_RENAME)
            {
                if (itemInfo.UseType == "rename_corps")
                {
                    UIManager.PopPanel<PanelCorpsRename>(null, true, null, false, LayerType.POP, true, 0.5f);
                    return;
                }
            }
        }
        Global.FloatNotice("You don't have any rename card");
    }
    /// <summary>
    /// Handlers are added with +=, so this must run once per panel instance or each click would
    /// fire its handler more than once.
    /// </summary>
    public override void InitEvent()
    {
        EventTrigger.Get(m_tran.Find("left/top_tab/grid/ToggleCorpsHomepage").gameObject).onMouseClick += OnClkCorpHomepage;
        EventTrigger.Get(m_tran.Find("left/top_tab/grid/ToggleCorpsShop").gameObject).onMouseClick += OnClkCorpShop;
        EventTrigger.Get(m_tran.Find("left/top_tab/grid/ToggleCorpsMatch").gameObject).onMouseClick += OnClkCorpMatch;
        EventTrigger.Get(dropTarget).onPointerDown += OnDropClick;
        EventTrigger.Get(m_imgRename.gameObject).onPointerClick += OnClickRename;


        EventTrigger.Get(m_tran.Find("left/bottom_btns/common_btns/log_btn").gameObject).onMouseClick += OnClkCorpsLog;
        EventTrigger.Get(m_tran.Find("left/bottom_btns/common_btns/rank_btn").gameObject).onMouseClick += OnClkCorpsRank;

        EventTrigger.Get(m_tran.Find("left/middle_info/corps_info/upgrade_btn").gameObject).onMouseClick += OnClkCorpsUpgrade;

        //member
        EventTrigger.Get(m_tran.Find("right/top_info/recruit_btn").gameObject).onMouseClick += OnClkRecruit;
        EventTrigger.Get(m_tran.Find("right/top_info/manage_btn").gameObject).onMouseClick += OnClkManage;
        EventTrigger.Get(m_goExpend).onMouseClick += OnClkExpend;
        EventTrigger.Get(m_tran.Find("left/middle_info/corps_info/annouce/edit_btn").gameObject).onMouseClick += OnClkBulitin;

        EventTrigger.Get(m_sign.gameObject).onMouseClick += OnPopUpDonatePanel;
        EventTrigger.Get(m_tran.Find("left/bottom_btns/match_btns/JoinMatch").gameObject).onMouseClick += OnOpenCorpsRoomPanel;

        // The back button leaves this panel by showing PanelMain2.
        EventTrigger.Get(m_tran.Find("back").gameObject).onMouseClick += (target, data) =>
        {
            UIManager.ShowPanel<PanelMain2>(null);
        };

        EventTrigger.Get(m_tran.Find("tips").gameObject).onMouseClick += (target, data) =>
        {
            ConfigRuleIntro rule = ConfigManager.GetConfig<ConfigRuleIntro>();
            ConfigRuleIntroLine item = rule.GetLine("corps_tips");
            if (item != null)
            {
                // The config text stores line breaks as a backslash followed by n; they become
                // real newlines before the text is shown in a 610 x 440 tip panel. A missing
                // corps_tips line shows nothing.
                UIManager.ShowTipMulTextPanel(item.Content.Replace("\\n","\n"), item.Title, 610f, 440f);
            }
        };
        // Hooks the reward and rule buttons inside the match result view.
        InitButtonListEvent(m_goCorpsMatchResult);

        // ui_change_corps re-runs UpdateView, so the frame follows joining or leaving a corps
        // while the panel is open.
        AddEventListener("ui_bubble_change", UpdateUIBubble);
        AddEventListener("ui_change_corps", UpdateView);
    }

    void OnClickRecommend(GameObject target, PointerEventData eventData)
    {
        SwitchFrame(FRAME_TYPE.TYPE_RECOMMEDN);
    }

    /// <summary>
    /// A press on dropTarget closes the open drop list and hides dropTarget itself; OnShow does the
    /// same reset.
    /// </summary>
    void OnDropClick(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        dropTarget.TrySetActive(false);
    }

    void OnClickCorpsRefresh(GameObject target, PointerEventData eventData)
    {
        //刷新
        NetClient.Send(new tos_corps_recmd_list());
    }

    /// <summary>
    /// Only players with corps_id 0 may apply; anyone already in a corps gets a tip and nothing is
    /// sent.
    /// </summary>
    void OnDoubleClickCorpsList(BaseCorpsData corps)
    {
        if (CorpsDataManager.m_corpsData.corps_id != 0)
        {
            UIManager.ShowTipPanel("Please quit the Corps first");
            return;
        }

        // 申请入军团
        NetClient.Send(new tos_corps_apply_enter
        {
            corps_id = corps.corps_id
        });
    }

    void UpdateUIBubble()
    {
    }
    Dictionary<CORPS_MEMBER_TYPE, List<p_corps_member_toc>> m_dicAuthers;
    /// <summary>
    /// A missing own-member record or corps_id 0 returns silently. Any member_type at or above
    /// TYPE_MEMBER is refused, so only positions with a smaller numeric type may recruit.
    /// </summary>
    void OnClkRecruit(GameObject target, PointerEventData eventData)
    {
        var authData = CorpsDataManager.GetMyInfo();
        if (authData == null || CorpsDataManager.m_corpsData.corps_id == 0)
            return;

        if (authData.member_type >= (int)CORPS_MEMBER_TYPE.TYPE_MEMBER)
        {
            Global.FloatNotice("No authority to recruit members");
            return;
        }
        UIManager.PopPanel<PanelCorpsRecruit>(null, true, this);
    }

    /// <summary>
    /// Manage needs only corps membership; no position check is made here.
    /// </summary>
    void OnClkManage(GameObject target, PointerEventData eventData)
    {
        var authData = CorpsDataManager.GetMyInfo();
        if (authData == null || CorpsDataManager.m_corpsData.corps_id == 0)
            return;

        UIManager.ShowPanel<PanelCorpsManage>(null);
    }

    int CREATE_CORPS_LVL;
    /// <summary>
    /// Finds the next size step after the current max_member; a null step means the size is already
    /// at its limit. Cost is read as a pair: Cost[0] is sent as money_type and Cost[1] is the
    /// amount, which int.Parse must read as a plain integer. Example: Cost[1] = "200" and Amount =
    /// 60 gives a prompt to spend 200 Vouchers for a size of 60.
    /// </summary>
    void OnClkExpend(GameObject target, PointerEventData eventData)
    {
        var authData = CorpsDataManager.GetMyInfo();
        if (authData == null || CorpsDataManager.m_corpsData.corps_id == 0)
            return;

        var expend_config = ConfigManager.GetConfig<ConfigCorpsMember>();
        int curNum = CorpsDataManager.m_corpsData.max_member;
        var nextExpend = expend_config.getNextExpendInfo(curNum);
        string tips = String.Empty;
        if(nextExpend != null)
        {
            tips = $"Spend {nextExpend.Cost[1]} Vouchers to expand corps size to {nextExpend.Amount}?";
        }
        else
        {
            Global.FloatNotice("Corps population already reached the upper limit");
            return;
        }
        UIManager.ShowTipPanel(tips, 
        onOk: () => 
        {
            // Money is checked only once the player confirms; if CheckMoney fails for vouchers, no
            // request is sent.
            if (!Game.PlayerProxy.CheckMoney(int.Parse(nextExpend.Cost[1]), EnumMoneyType.VOUNCH, null))
            {
                return;
            }
            NetClient.Send(new tos_corps_upgrade_max_member
            { 
                max_member = nextExpend.Amount,
                money_type = nextExpend.Cost[0],
                money_amount = int.Parse(nextExpend.Cost[1])
            });
        });
    }

    /// <summary>
    /// Refreshes the corps coin display only while the homepage or activity view is visible;
    /// Toc_player_attribute calls it.
    /// </summary>
    void OnUpdatePlayerData()
    {
        if (m_goCorpsHomepage.activeSelf || m_goCorpsActive.activeSelf)
        {
            m_tran.FindChild("left/middle_info/myinfo/mycorpscredit/num").GetComponent<Text>().text = PlayerSystem.roleData.corps_coin.ToString();
        }
    }

    void OnOpenCorpsRoomPanel(GameObject target, PointerEventData eventData)
    {
    }

    /// <summary>
    /// Sends sign-in request type 5 only while the button is enabled. Toc_player_signin_data
    /// disables m_sign once today's sign-in is on record, which blocks repeat requests.
    /// </summary>
    void OnPopUpDonatePanel(GameObject target, PointerEventData eventData)
    {
        if (m_sign.enabled)
        {
            NetClient.Send(new tos_player_sign_in
            {
                type = 5,
            });
        }
    }

    /// <summary>
    /// Without a corps the activity toggle is switched back off and the corps list panel opens
    /// instead.
    /// </summary>
    void OnClkCorpActive(GameObject target, PointerEventData eventData)
    {
        if (CorpsDataManager.m_corpsData == null || CorpsDataManager.m_corpsData.corps_id == 0)
        {
            m_toggleCorpsActive.isOn = false;
            UIManager.ShowPanel<PanelCorpsList>();
            Global.FloatNotice("You haven't joined a Corps!");
            return;
        }
        SwitchFrame(FRAME_TYPE.TYPE_ACTIVE);
    }

    public override void OnShow()
    {
        // Marks the panel as open in CorpsDataManager; OnHide clears m_bGetCorpsList and
        // IsOpenByCorpsPanel again.
        CorpsDataManager.m_bGetCorpsList = true;
        // With no corps the recommendation list is requested and the frame is forced to
        // TYPE_RECOMMEDN before UpdateView applies it.
        if (CorpsDataManager.IsJoinCorps() == false)
        {
            NetClient.Send(new tos_corps_recmd_list());
            m_curFrame = FRAME_TYPE.TYPE_RECOMMEDN;
        }
        UpdateView();
        UpdateUIBubble();

        UIManager.HideDropList();
        dropTarget.TrySetActive(false);

        // The match view stays hidden unless the remembered frame is TYPE_MATCH.
        if (m_curFrame != FRAME_TYPE.TYPE_MATCH)
        {
            curCorpsMatch.TrySetActive(false);
        }

        // Podium flags start hidden on every show; Toc_corpsmatch_result shows them again only for
        // teams that have a name.
        m_flag1.gameObject.TrySetActive(false);
        m_flag2.gameObject.TrySetActive(false);
        m_flag3.gameObject.TrySetActive(false);
 
        // Optional params: "corpsActivity" in params[0] opens the activity frame, and
        // "corpsCoperateTask" in params[1] also opens the task panel. Both apply only to corps
        // members; for others the params are ignored.
        if (HasParams(1))
        {
            string showType = (string)m_params[0];
            if (showType == "corpsActivity")
            {
                if (CorpsDataManager.IsJoinCorps() == true)
                {
                    if (m_toggleCorpsActive != null)
                        m_toggleCorpsActive.isOn = true;
                    SwitchFrame(FRAME_TYPE.TYPE_ACTIVE);

                    if (m_params.Length > 1)
                    {
                        if ((string)m_params[1] == "corpsCoperateTask")
                        {
                            UIManager.ShowPanel<PanelCorpsTask>(null);
                        }
                    }
                }
            }
        }
        CorpsDataManager.IsOpenByCorpsPanel = true;
        // Both requests are sent on every show; the sign-in reply sets the sign button state in
        // Toc_player_signin_data.
        NetClient.Send(new tos_player_signin_data());
        NetClient.Send(new tos_corps_get_data());

        CorpsDataManager.initTime();
        // The match tab effect is created once and kept in m_effectMathcBtn; later shows replay it
        // while the match event is active and hide it otherwise.
        if (ActivityFrameDataManager.isInEventTime(ActivityId.CORPS_MATCH_ID))
        {
            if (m_effectMathcBtn != null)
            {
                m_effectMathcBtn.Play(false);
            }
            else
            {
                m_effectMathcBtn = UIEffect.ShowEffect(m_tran.Find("left/top_tab/grid/ToggleCorpsMatch/Background"), UIEffectShowType.SiblingAfter, "UI4_anniu_zhanduisai", 0f, false, Vector3.zero, true, null, null, int.MaxValue, null, null);
            }
        }
        else
        {
            if (m_effectMathcBtn != null)
            {
                m_effectMathcBtn.Hide();
            }
        }
    }

    /// <summary>
    /// Clearing search_key means the next open without a corps starts on the recommendation frame
    /// again.
    /// </summary>
    public override void OnHide()
    {
        CorpsDataManager.m_bGetCorpsList = false;
        search_key = null;
        CorpsDataManager.IsOpenByCorpsPanel = false;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }
    /// <summary>
    /// Value 4 is not defined; TYPE_MEMBER has no branch in SwitchFrame and gets only the default
    /// layout.
    /// </summary>
    protected enum FRAME_TYPE
    {
        TYPE_HOMEPAGE = 1,
        TYPE_MEMBER = 2,
        TYPE_CORPS = 3,

        TYPE_ACTIVE = 5,
        TYPE_MATCH = 6,
        TYPE_RECOMMEDN =7
    }

    /// <summary>
    /// First resets every sub-view to the default layout (common bottom buttons and personal info
    /// shown, the rest hidden), then enables what the chosen frame needs. TYPE_CORPS and
    /// TYPE_RECOMMEDN both open PanelCorpsList rather than a view inside this panel. m_curFrame is
    /// stored first, so later calls to UpdateView see the requested frame even when another panel
    /// opened.
    /// </summary>
    protected void SwitchFrame(FRAME_TYPE eType)
    {
        m_curFrame = eType;

        m_goCorpsHomepage.TrySetActive(false);
        m_goCorpsActive.TrySetActive(false);
        curCorpsMatch.TrySetActive(false);
        m_goBottomCommonBtns.TrySetActive(true);
        m_goBottomMatchBtns.TrySetActive(false);
        m_goMyInfo.TrySetActive(true);
        m_goMatchInfo.TrySetActive(false);

        if (m_curFrame == FRAME_TYPE.TYPE_HOMEPAGE)
        {
            m_goCorpsHomepage.TrySetActive(true);
            UpdateHomePage();
        }

        else if (m_curFrame == FRAME_TYPE.TYPE_CORPS)
        {
            UIManager.ShowPanel<PanelCorpsList>();
        }
        else if (m_curFrame == FRAME_TYPE.TYPE_ACTIVE)
        {
            m_goCorpsActive.TrySetActive(true);
            UpdateCorpsActive();
        }

        else if (m_curFrame == FRAME_TYPE.TYPE_MATCH)
        {
            curCorpsMatch.TrySetActive(true);
            m_goBottomCommonBtns.TrySetActive(false);
            m_goBottomMatchBtns.TrySetActive(true);
            m_goMyInfo.TrySetActive(false);
            m_goMatchInfo.TrySetActive(true);
            UpdateCorpsMatch();
        }
        else if (m_curFrame == FRAME_TYPE.TYPE_RECOMMEDN)
        {
            UIManager.ShowPanel<PanelCorpsList>();
        }
    }

    /// <summary>
    /// Acts only while the activity view is visible, and refreshes just the first render whose data
    /// has the given Uid; null renders and renders without data are skipped.
    /// </summary>
    private void RefreshActiveList(ECorpsActiveUID uid)
    {
        List<ItemRender> l = null;
        if (m_goCorpsActive.activeSelf)
        {
            l = _active_list.ItemRenders;
            // The foreach casts every render to CorpsActiveItemRender, so the grid must only hold that
            // render type.
            foreach (졟.CorpsActiveItemRender r in l)
            {
                if (r != null && r.GetCorps() != null && r.GetCorps().Uid == uid)
                {
                    r.UpdateDataView();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Seven position titles, from Leader down to Member.
    /// </summary>
    public static string[] m_strPosition = { "Leader ", "D.Leader ", "Commander ", "Examiner ", "Diplomat ", "Clerk ", "Member" };

    public class ItemTeam
    {
        public Text name;
        public Image icon;
    }

    Image m_flag1;
    Image m_flag2;
    Image m_flag3;

    Image m_icon1;
    Image m_icon2;
    Image m_icon3;

    Text m_name1;
    Text m_name2;
    Text m_name3;

    Text m_corpsScoreText;
    Text m_corpsRankText;
    Text m_myScoreRankText;
    Text m_myScoreText;

    Text m_corpMatchRemain;
    Text m_corpGrade;
    Text m_corpRewardAdd;
    Text m_corpRewardWeek;
    Text m_corpsNumber;

    DataGrid m_gradeDataGrid;

    /// <summary>
    /// Without a corps (no data or corps_id 0) the corps list opens with a notice instead of the
    /// homepage.
    /// </summary>
    protected void OnClkCorpHomepage(GameObject target, PointerEventData eventData)
    {
        var cData = CorpsDataManager.m_corpsData;
        if (cData == null || cData.corps_id == 0)
        {
            UIManager.ShowPanel<PanelCorpsList>();
            Global.FloatNotice("You haven't joined a Corps!");
            return;
        }
        SwitchFrame(FRAME_TYPE.TYPE_HOMEPAGE);
    }

    /// <summary>
    /// Same corps check as the homepage tab; the match tab opens PanelCorpsMatch as its own panel
    /// instead of switching to TYPE_MATCH.
    /// </summary>
    protected void OnClkCorpMatch(GameObject target, PointerEventData eventData)
    {
        var cData = CorpsDataManager.m_corpsData;
        if (cData == null || cData.corps_id == 0)
        {
            UIManager.ShowPanel<PanelCorpsList>();
            Global.FloatNotice("You haven't joined a Corps!");
            return;
        }
        AudioManager.PlayUISound("fps1/2D/btnClick", false);
        UIManager.ShowPanel<PanelCorpsMatch>();
    }

    /// <summary>
    /// Same corps check; the shop tab opens PanelCropsShop.
    /// </summary>
    protected void OnClkCorpShop(GameObject target, PointerEventData eventData)
    {
        var cData = CorpsDataManager.m_corpsData;
        if (cData == null || cData.corps_id == 0)
        {
            UIManager.ShowPanel<PanelCorpsList>();
            Global.FloatNotice("You haven't joined a Corps!");
            return;
        }

        UIManager.ShowPanel<PanelCropsShop>();
    }

    /// <summary>
    /// A subtype matching none of the three codes does nothing. OnLookUp gets a null event because
    /// it reads only the member id.
    /// </summary>
    public static void DoOption(string subType, p_corps_member_toc m_data)
    {
        if (subType == MemberOption.CHAT)
        {
            OnClickChat(m_data);
        }
        else if (subType == MemberOption.LOOK_UP) 
        {
            OnLookUp(m_data, null);
        }
        else if (subType == MemberOption.TEAM)
        {
            OnClickTeam(m_data);
        }
    }

    /// <summary>
    /// Sends a team invite holding just this member's id, with the invite type for "invite".
    /// </summary>
    static void OnClickTeam(p_corps_member_toc m_data)
    {
        var team_member = new List<long>();
        team_member.Add(m_data.id);
        if (team_member.Count > 0)
        {
            TeamModel.InvitePlayers(team_member.ToArray(), (int)TeamModel.GetInviteType("invite"));
        }
    }

    /// <summary>
    /// Builds a private-chat record from the member's id, name, level and icon, while sex is fixed
    /// to 1, online to true and friend to false. The small chat panel gets PanelCorps as its parent
    /// when that panel is open, otherwise PanelCorpsPerpare.
    /// </summary>
    static void OnClickChat(p_corps_member_toc m_data)
    {
        bool isfriend = false;

        var rcd = new 졶.젘();
        rcd.m_iPlayerId = m_data.id;
        rcd.m_strName = m_data.name;
        rcd.m_iSex = 1;
        rcd.m_iLevel = m_data.level;
        rcd.m_bOnline = true;
        rcd.m_isFriend = isfriend;
        rcd.m_iHead = m_data.icon;

        var tips = new ChatMsgTips();
        tips.m_rcd = rcd;
        tips.m_eChannel = CHAT_CHANNEL.CC_PRIVATE;
        if (UIManager.IsOpen<PanelCorps>())
        {
            UIManager.PopChatPanel<PanelChatSmall>(new object[] { tips }, false, UIManager.GetPanel<PanelCorps>());
        }
        else
        {
            UIManager.PopChatPanel<PanelChatSmall>(new object[] { tips }, false, UIManager.GetPanel<PanelCorpsPerpare>());
        }
    }

    /// <summary>
    /// Needs a selected row in the member grid; with none, a tip asks the player to choose one.
    /// </summary>
    void OnClickFollow(GameObject target,PointerEventData eventData)
    {
        p_corps_member_toc memberData = m_memberListDataGrid.SelectedData<p_corps_member_toc>();

        if(memberData==null)
        {
            UIManager.ShowTipPanel("Please select a target to follow");
            return;
        }

        long targetId = memberData.id;
        long myId = PlayerSystem.roleId;
    }

    protected void OnClkCorpsLog(GameObject target, PointerEventData eventData)
    {
        UIManager.PopPanel<PanelCorpsLog>(null, true, null, false, LayerType.POP, true, 0.5f);
    }

    protected void OnClkCorpsRank(GameObject target, PointerEventData eventData)
    {
        UIManager.ShowPanel<PanelCorpsList>(new object[] { "corps" }, true);
    }

    /// <summary>
    /// Only member_type values up to TYPE_VICE_LEADER may upgrade. A missing config line for level
    /// + 1 means the corps is already at its top level.
    /// </summary>
    protected void OnClkCorpsUpgrade(GameObject target, PointerEventData eventData)
    {
        var authData = CorpsDataManager.GetMyInfo();
        if (authData == null || CorpsDataManager.m_corpsData.corps_id == 0)
            return;

        if (authData.member_type > (int)CORPS_MEMBER_TYPE.TYPE_VICE_LEADER)
        {
            Global.FloatNotice("No authority to upgrade the Corps");
            return;
        }

        var corps_config = ConfigManager.GetConfig<ConfigCorpsLevel>();
        var upLine = corps_config.GetLine(CorpsDataManager.m_corpsData.level + 1);
        if (upLine == null)
        {
            Global.FloatNotice("The Corps already reached the max level");
            return;
        }
        // Contribution (fighting) is checked before any dialog opens: e.g. fighting 300 against
        // Activeness 500 shows "300/500" and stops.
        if (CorpsDataManager.m_corpsData.fighting < upLine.Activeness)
        {
            UIManager.ShowTipPanel(String.Format($"Current Corps Contribution is {CorpsDataManager.m_corpsData.fighting.ToString()}/{upLine.Activeness.ToString()}. Not enough Contribution to upgrade. \n Join battles to win Corps Contribution."));
            return;
        }
        string tips = String.Format($"Current Corps Construction Point: {CorpsDataManager.m_corpsData.tribute.ToString()} \n Construction Point needed to upgrade: {upLine.Tribute} \n Do you want to consume Construction Points to upgrade Corps from level {CorpsDataManager.m_corpsData.level.ToString()} to level {(CorpsDataManager.m_corpsData.level+1).ToString()}?");
        UIManager.ShowTipPanel(tips,
        () =>
        {
            // Construction points (tribute) are checked only after confirmation, against the
            // values current at that moment; the server reply is handled in
            // Toc_corps_upgrade_level.
            if (CorpsDataManager.m_corpsData.tribute < upLine.Tribute)
            {
                Global.FloatNotice("Not enough Corps Corps Points.");
                return;
            }
            NetClient.Send(new tos_corps_upgrade_level());
        }, null, true, true, "OK", "Cancel");
    }

    void Toc_corps_upgrade_level(toc_corps_upgrade_level proto)
    {
        Global.FloatNotice("Successfully upgraded the Corps");
    }

    static void OnLookUp(p_corps_member_toc data, PointerEventData eventData)
    {
        FriendModel.GetViewPlayerById(data.id);
    }

    void Toc_player_view_player(toc_player_view_player data)
    {
    }

    /// <summary>
    /// The same position rule as upgrading: only member_type values up to TYPE_VICE_LEADER may edit
    /// the announcement.
    /// </summary>
    protected void OnClkBulitin(GameObject target, PointerEventData eventData)
    {
        var authData = CorpsDataManager.GetMyInfo();
        if (authData == null || CorpsDataManager.m_corpsData.corps_id == 0)
            return;

        if (authData.member_type > (int)CORPS_MEMBER_TYPE.TYPE_VICE_LEADER)
        {
            Global.FloatNotice("No authority to modify the announcement");
            return;
        }

        UIManager.PopPanel<PanelBulitin>(null, true, this);
    }

    /// <summary>
    /// Writes the notice into the shared CorpsDataManager data before showing it, so later
    /// UpdateHomePage calls also use the new text.
    /// </summary>
    public void UpdateNotice(string notice)
    {
        Transform tran = m_goCorpsHomepage.transform;
        CorpsDataManager.m_corpsData.notice = notice;
        tran.FindChild("notice").GetComponent<Text>().text = CorpsDataManager.m_corpsData.notice;
    }

    /// <summary>
    /// Stores both team ids and the match mode, replaces the room data array with two empty slots,
    /// and asks for the opponent's corps info only when an opponent id is known.
    /// </summary>
    void Toc_corpsmatch_match_info(toc_corpsmatch_match_info data)
    {
        m_team1id = data.my_id;
        m_team2id = data.other_id;
        m_matchteaminfo = true;
        CorpsDataManager.m_roomdata = new corpsRoomData[2];
        CorpsDataManager.m_corpsrule = data.mode;
        if (m_team2id != 0)
        {
            NetClient.Send(new tos_corps_view_info { corps_id = m_team2id });
        }
        updateTeamView();
    }

    /// <summary>
    /// Slot 0 of m_roomdata always describes the player's own corps, copied from m_corpsData. The
    /// mode choice and vote check appear only when m_team2id is not 0.
    /// </summary>
    void updateTeamView()
    {
        string name = "f" + CorpsDataManager.m_corpsData.logo_pannel.ToString() + "_c" + CorpsDataManager.m_corpsData.logo_color.ToString();
        string iconName = "biaozhi_" + CorpsDataManager.m_corpsData.logo_icon.ToString();

        CorpsDataManager.m_roomdata[0] = new corpsRoomData();
        CorpsDataManager.m_roomdata[0].corpsicon = CorpsDataManager.m_corpsData.logo_icon;
        CorpsDataManager.m_roomdata[0].corpsname = CorpsDataManager.m_corpsData.name;
        CorpsDataManager.m_roomdata[0].corpsid = CorpsDataManager.m_corpsData.corps_id;
        CorpsDataManager.m_roomdata[0].corpscolor = CorpsDataManager.m_corpsData.logo_color;
        CorpsDataManager.m_roomdata[0].corpsflag = CorpsDataManager.m_corpsData.logo_pannel;


        bool isShow = (m_team2id == 0);
        m_tran.Find("frame_corps_vote/modeChoose").gameObject.TrySetActive(!isShow);
        m_tran.Find("frame_corps_vote/CheckVote").gameObject.TrySetActive(!isShow);
    }


    /// <summary>
    /// Splits a level into base-4 crowns: each 16 gives icon 3, each remaining 4 gives icon 2, and
    /// each remaining 1 gives icon 1. Example: 23 gives first = 1, second = 7 / 4 = 1, third = 23 %
    /// 4 = 3, so five renders in the order 3, 2, 1, 1, 1. A value of 0 binds an empty array.
    /// </summary>
    public static void ShowGradeIcon(int value,DataGrid m_teampData)
    {
        int first = value / 16;
        int second = value % 16 /4;
        int third = value %4;
        int cnt = first + second + third;
        GradeInfo[] list = new GradeInfo[cnt];
        int index = 0;
        for(int i =0;i<first;i++)
        {
            GradeInfo info = new GradeInfo();
            info.icon = 3;//大王冠
            list[index] = info;
            index++;
        }       
        for (int i = 0; i < second; i++)
        {
            GradeInfo info = new GradeInfo();
            info.icon = 2;//中王冠
            list[index] = info;
            index++;
        }   
        for (int i = 0; i < third; i++)
        {
            GradeInfo info = new GradeInfo();
            info.icon = 1;//小王冠
            list[index] = info;
            index++;
        }        
        m_teampData.Data = list;
        index = 0;
    }

    /// <summary>
    /// Rebinds the fixed activity entries and then tells EventCenter that the panel changed and
    /// tips need updating.
    /// </summary>
    void UpdateCorpsActive()
    {
        _active_list.Data = _active_data;
        Singleton<EventCenter>.Instance.NotifyPanelChange(false);
        Singleton<EventCenter>.Instance.NotifyTipsUpdate();
    }


    public void UpdateHomePage()
    {
        Transform tran = m_goCorpsHomepage.transform;

        m_tran.FindChild("left/middle_info/corps_info/logo/name").GetComponent<Text>().text = CorpsDataManager.m_corpsData.name;

        // Flag sprites are named from panel and colour, e.g. logo_pannel 2 and logo_color 3 give
        // "f2_c3".
        string flagName = "f" + CorpsDataManager.m_corpsData.logo_pannel.ToString() + "_c" + CorpsDataManager.m_corpsData.logo_color.ToString();
        ExtendFuncHelper.SetSprite(m_tran.FindChild("left/middle_info/corps_info/logo/flag").GetComponent<Image>(), ResourceManager.LoadSprite("Icon", flagName), "");

        string logoIcon = "biaozhi_" + CorpsDataManager.m_corpsData.logo_icon.ToString();
        ExtendFuncHelper.SetSprite(m_tran.FindChild("left/middle_info/corps_info/logo/biaozhi").GetComponent<Image>(), ResourceManager.LoadSprite("Icon", logoIcon), "");
        // SetNativeSize runs after the sprite is set, so the image takes the new sprite's own
        // size.
        m_tran.FindChild("left/middle_info/corps_info/logo/biaozhi").GetComponent<Image>().SetNativeSize();
        m_tran.FindChild("left/middle_info/corps_info/lvl").GetComponent<Text>().text = "Star Level:" + CorpsDataManager.m_corpsData.level;

        // The grade title is picked by contribution (fighting); with no matching title, the grade
        // and reward texts keep whatever they showed before.
        var scoreTitle = ConfigManager.GetConfig<ConfigCorpsGrade>().getScoreTitleInfo(CorpsDataManager.m_corpsData.fighting);
        if(scoreTitle!=null)
        {
            m_corpGrade.text = scoreTitle.Name;
        }


        ConfigCorpsLevel config = ConfigManager.GetConfig<ConfigCorpsLevel>();
        ConfigCorpsLevelLine line = config.GetLine(CorpsDataManager.m_corpsData.level + 1);
        if (line == null)
        {
            line = config.GetLine(CorpsDataManager.m_corpsData.level);
        }

        m_tran.FindChild("left/middle_info/corps_info/activeValue/Text").GetComponent<Text>().text = CorpsDataManager.m_corpsData.fighting.ToString();
        m_tran.FindChild("left/middle_info/corps_info/construct/content").GetComponent<Text>().text = (CorpsDataManager.m_corpsData.tribute).ToString();
        m_tran.FindChild("left/middle_info/corps_info/id/content").GetComponent<Text>().text = CorpsDataManager.m_corpsData.corps_id.ToString();

        // m_corpsNumber is assigned only here, so Toc_corps_upgrade_max_member relies on this
        // method having run. Example: 18 members with max_member 30 shows "18/30".
        m_corpsNumber= m_tran.FindChild("right/top_info/member_count").GetComponent<Text>();
        m_corpsNumber.text = CorpsDataManager.m_MemList1.Count.ToString() + "/" + CorpsDataManager.m_corpsData.max_member;
        // scoreTitle is used here with the same null check that guards m_corpGrade above.
        if (scoreTitle != null)
        {
            m_corpRewardAdd.text = scoreTitle.AddCoinPer.ToString() + "%";
            ConfigReward weekReward = ConfigManager.GetConfig<ConfigReward>();
            var rewardLine = weekReward.GetLine(scoreTitle.WeekReward);
            if(rewardLine!=null)
            {
                // Shows the count of the first reward item only, so the reward line needs at least
                // one item.
                m_corpRewardWeek.text = rewardLine.ItemList[0].cnt.ToString();
            }
        }

        p_corps_member_toc member = CorpsDataManager.GetMyInfo();
        if (member != null)
        {
            m_tran.FindChild("left/middle_info/myinfo/m_active/num").GetComponent<Text>().text = member.fighting.ToString();
        }
        ShowGradeIcon(CorpsDataManager.m_corpsData.level, m_gradeDataGrid);
        // Only ranks 1 to 100 are shown; 0, negative values and e.g. 101 all show "None".
        if (CorpsDataManager.m_corpsData.rank <= 0 || CorpsDataManager.m_corpsData.rank > 100)
        {
            m_corpsRank.text = "None";
        }
        else
        {
            m_corpsRank.text = CorpsDataManager.m_corpsData.rank.ToString();
        }


        tran.FindChild("annouce/content").GetComponent<Text>().text = CorpsDataManager.m_corpsData.notice;

        // Cleared first so repeated calls do not add members twice; plain members are skipped, and
        // a list is created the first time each position appears.
        m_dicAuthers.Clear();
        for (int i = 0; i < CorpsDataManager.m_MemList1.Count; i++)
        {
            p_corps_member_toc memberData = CorpsDataManager.m_MemList1[i];
            CORPS_MEMBER_TYPE type = (CORPS_MEMBER_TYPE)memberData.member_type;
            if (type == CORPS_MEMBER_TYPE.TYPE_MEMBER)
                continue;
            List<p_corps_member_toc> memberList;
            if (m_dicAuthers.ContainsKey(type))
                memberList = m_dicAuthers[type];
            else
            {
                memberList = new List<p_corps_member_toc>();
                m_dicAuthers[type] = memberList;
            }
            memberList.Add(memberData);
        }

        // The recruit button and the apply bubble appear only for the leader or vice leader; the
        // bubble shows only when there is at least one application.
        if (!CorpsDataManager.IsCorpsLeaderOrVice())
        {
            m_goRecruit.TrySetActive(false);
        }
        else
        {
            if (CorpsDataManager.GetApplyNum() > 0)
            {
                m_applyBubble.TrySetActive(true);
                m_applyNum.GetComponent<Text>().text = CorpsDataManager.GetApplyNum().ToString();
            }
            else
            {
                m_applyBubble.TrySetActive(false);
            }
            m_goRecruit.TrySetActive(true);
        }

        // Editors see the edit button, and an empty notice is replaced on screen by a hint text;
        // the stored notice stays empty.
        if (member == null || member.member_type > (int)CORPS_MEMBER_TYPE.TYPE_VICE_LEADER)
        {
            m_goNoticeEdit.TrySetActive(false);
        }
        else
        {
            m_goNoticeEdit.TrySetActive(true);
            if (string.IsNullOrEmpty(CorpsDataManager.m_corpsData.notice))
            {
                tran.FindChild("annouce/content").GetComponent<Text>().text = "Enter Facebook Group for communication";
            }
        } 



        //排序
        if (UIManager.DropListVisible == false)
        {
            CorpsDataManager.m_MemList1.Sort((p_corps_member_toc a, p_corps_member_toc b) =>
            {
                // Orders by member_type ascending; the factor 100 makes type outweigh handle.
                // Within one type a member with handle > 0 comes first: a(type 2, handle 0) vs
                // b(type 2, handle 5) gives 0 + 1 - 0 = 1, so a goes after b.
                return (a.member_type - b.member_type) * 100 + (b.handle > 0 ? 1 : 0) - (a.handle > 0 ? 1 : 0);
            });

            p_corps_member_toc myData = null;
            List<p_corps_member_toc> memberList = new List<p_corps_member_toc>();
            for (int i = 0; i < CorpsDataManager.m_MemList1.Count; i++)
            {
                if (CorpsDataManager.m_MemList1[i].id == PlayerSystem.roleId)
                    myData = CorpsDataManager.m_MemList1[i];
                else
                    memberList.Add(CorpsDataManager.m_MemList1[i]);
            }
            // The player's own row is moved to the top after sorting; if the player is not in the
            // list, the sorted order is kept.
            if (myData != null)
                memberList.Insert(0, myData);

            m_memberListDataGrid.Data = memberList.ToArray();
        }

    }

    /// <summary>
    /// Without a corps, any frame other than TYPE_RECOMMEDN or TYPE_CORPS becomes TYPE_RECOMMEDN,
    /// and a search key forces TYPE_CORPS. With a corps, TYPE_RECOMMEDN becomes TYPE_HOMEPAGE and
    /// any other remembered frame is kept.
    /// </summary>
    public void UpdateView()
    {
        if (CorpsDataManager.IsJoinCorps() == false)
        {
            if (m_curFrame != FRAME_TYPE.TYPE_RECOMMEDN
              && m_curFrame != FRAME_TYPE.TYPE_CORPS)
            {
                m_curFrame = FRAME_TYPE.TYPE_RECOMMEDN;
            }
            if (string.IsNullOrEmpty(search_key))
            {
                SwitchFrame(m_curFrame);
            }
            else
            {
                SwitchFrame(FRAME_TYPE.TYPE_CORPS);
            }
        }
        else
        {
            if (m_curFrame == FRAME_TYPE.TYPE_RECOMMEDN)
            {
                m_curFrame = FRAME_TYPE.TYPE_HOMEPAGE;
            }         
            SwitchFrame(m_curFrame);
        }
    }

    /// <summary>
    /// Called from SwitchFrame when TYPE_MATCH is chosen.
    /// </summary>
    public void UpdateCorpsMatch()
    {
        CheckCorpsData();
        ShowCorpsContent();
    }

    void InitButtonListEvent(GameObject go)
    {
        EventTrigger.Get(m_tran.Find("left/middle_info/corps_match/ButtonList/Award")).onMouseClick += (target, data) =>
        {
            UIManager.PopRulePanel("CorpsMatchReward");
        };

        EventTrigger.Get(m_tran.Find("left/middle_info/corps_match/ButtonList/Rule")).onMouseClick += (target, data) =>
        {
            UIManager.PopRulePanel("CorpsMatch");
        };
    }

    /// <summary>
    /// Fills the podium in order for up to three teams; extra entries are ignored.
    /// </summary>
    void Toc_corpsmatch_result(toc_corpsmatch_result data)
    {
        if (data.team.Length >= 1)
        {
            // An empty or null name at any position stops processing, so the teams after it keep
            // their hidden flags.
            if (data.team[0].name == "" || data.team[0].name == null)
            {
                return;
            }

            m_name1.text = data.team[0].name;

            string icon = "biaozhi_" + data.team[0].icon;
            ExtendFuncHelper.SetSprite(m_icon1, ResourceManager.LoadSprite("Icon", icon));

            // Flag and icon names use the same "f{panel}_c{color}" and "biaozhi_{icon}" patterns
            // as the homepage logo.
            string flag = "f" + data.team[0].panel + "_c" + data.team[0].color;
            ExtendFuncHelper.SetSprite(m_flag1, ResourceManager.LoadSprite("Icon", flag));
            m_flag1.gameObject.TrySetActive(true);
        }
        if (data.team.Length >= 2)
        {
            if (data.team[1].name == "" || data.team[1].name == null)
            {
                return;
            }

            m_name2.text = data.team[1].name;

            string icon = "biaozhi_" + data.team[1].icon;
            ExtendFuncHelper.SetSprite(m_icon2, ResourceManager.LoadSprite("Icon", icon));

            string flag = "f" + data.team[1].panel + "_c" + data.team[1].color;
            ExtendFuncHelper.SetSprite(m_flag2, ResourceManager.LoadSprite("Icon", flag));
            m_flag2.gameObject.TrySetActive(true);
        }
        if (data.team.Length >= 3)
        {
            if (data.team[2].name == "" || data.team[2].name == null)
            {
                return;
            }

            m_name3.text = data.team[2].name;

            string icon = "biaozhi_" + data.team[2].icon;
            ExtendFuncHelper.SetSprite(m_icon3, ResourceManager.LoadSprite("Icon", icon));

            string flag = "f" + data.team[2].panel + "_c" + data.team[2].color;
            ExtendFuncHelper.SetSprite(m_flag3, ResourceManager.LoadSprite("Icon", flag));
            m_flag3.gameObject.TrySetActive(true);
        }
    }

    void ShowCorpsContent()
    {
        curCorpsMatch = m_goCorpsMatchResult;
    }

    void CheckCorpsData()
    {
    }


    void Toc_player_attribute(CDict data)
    {
        OnUpdatePlayerData();
    }

    /// <summary>
    /// The cooperate-task and lottery replies all refresh only the matching render in the activity
    /// list.
    /// </summary>
    void Toc_corps_mission_data(toc_corps_mission_data data)
    {
        RefreshActiveList(ECorpsActiveUID.COOPERATE_TASK);
    }
    void Toc_corps_notify_mission(toc_corps_notify_mission data)
    {
        RefreshActiveList(ECorpsActiveUID.COOPERATE_TASK);
    }
    void Toc_corps_get_activeness_reward(toc_corps_get_activeness_reward data)
    {
        RefreshActiveList(ECorpsActiveUID.COOPERATE_TASK);
    }
    void Toc_corps_getlotterycounts(toc_corps_getlotterycounts data)
    {
        RefreshActiveList(ECorpsActiveUID.LOTTERY);
    }
    void Toc_corps_enter_mall(toc_corps_enter_mall data)
    {
        RefreshActiveList(ECorpsActiveUID.SHOP);
    }
    
    void Toc_corpsmatch_score_info(toc_corpsmatch_score_info scoreInfo)
    {
        // A null reply is only logged and leaves the score texts as they were.
        if (scoreInfo == null)
        {
            Logger.Log("战队联赛积分、胜场服务器信息为null");
            return;
        }
        m_corpsScoreText.text = "Team Score:"+ scoreInfo.corps_score.ToString();
        m_myScoreText.text = "My Score:"+scoreInfo.player_score.ToString();
        m_corpMatchRemain.text = scoreInfo.remain_rounds.ToString();
    }
    void Toc_player_my_ranks(toc_player_my_ranks data)
    {
        // Looks at each rank entry by name: "corpsmatch" sets the team rank and
        // "corpsmatch_win_rounds" the victory rank; a rank of 0 shows "None".
        for(int i=0;i<data.ranks.Length;i++)
        {
            if(data.ranks[i].name=="corpsmatch")
            {
                if(data.ranks[i].rank == 0)
                {
                    m_corpsRankText.text = "Team rank:"+"None";
                }
                else
                {
                    m_corpsRankText.text = "My team's rank:"+data.ranks[i].rank.ToString();
                }
            }

            if (data.ranks[i].name == "corpsmatch_win_rounds")
            {
                if (data.ranks[i].rank == 0)
                {
                    m_myScoreRankText.text ="Victory Rank:"+ "None";
                }
                else
                {
                    m_myScoreRankText.text = "Victory Rank:"+data.ranks[i].rank.ToString();
                }
            }

        }
    }


    /// <summary>
    /// Acts only on type 5 while PanelCorps is open. The reward comes from the score title for the
    /// player's honor. If any reward item has Type "Equip", or a battle is running, the reward
    /// popup is skipped. The sign-in data is requested again either way, so the button state
    /// refreshes.
    /// </summary>
    static void Toc_player_sign_in(toc_player_sign_in data)
    {
        if (UIManager.IsOpen<PanelCorps>()&&data.type== 5)
        {
            var scoreTitle = ConfigManager.GetConfig<ConfigScoreTitle>().getScoreTitleInfo(Global.Settings.honor);
            ItemInfo[] items = ConfigManager.GetConfig<ConfigReward>().GetLine(scoreTitle.Reward).ItemList;

            bool containEquip = false;
            for(int i =0;i<items.Length;i++)
            {
                 ConfigItemLine item = ItemDataManager.GetItem(items[i].ID);
                if(item.Type == "Equip" && item.Type != "Bullet")
                {
                    containEquip = true;
                }
            }
            if(containEquip == false && UIManager.IsBattle() == false)
            {
                PanelRewardItemTipsWithEffect.DoShow(items, false, LayerType.POP);
            }
            NetClient.Send(new tos_player_signin_data());
        }
    }

    /// <summary>
    /// Ignored unless the panel is open; a null reply after that check also returns without change.
    /// </summary>
    void Toc_corps_upgrade_max_member(toc_corps_upgrade_max_member data)
    {
        if (UIManager.IsOpen<PanelCorps>())
        {
            if (data == null)
                return;
            Global.FloatNotice("Successfully enlarged corps to" + data.max_member.ToString() + "Person");
            m_corpsNumber.text = CorpsDataManager.m_MemList1.Count.ToString() + "/" + data.max_member;
        }      
    }

    /// <summary>
    /// Sign-in counts as done when the last sign-in time and now fall on the same DayOfYear; the
    /// button is then greyed, disabled and relabelled, and the bubble and buff icon are hidden.
    /// With no corps_signin data nothing changes.
    /// </summary>
    void Toc_player_signin_data(toc_player_signin_data data)
    {
        if (data.corps_signin != null)
        {
            int last_sginin_time = data.corps_signin.last_sginin_time;
            DateTime dt = TimeUtil.GetTime(last_sginin_time);
            if (dt.DayOfYear == TimeUtil.GetNowTime().DayOfYear)
            {
                Util.SetGoGrayShader(m_sign.gameObject, true);
                m_sign.enabled = false;
                m_sign.transform.Find("Text").GetComponent<Text>().text = "Signed in";
                m_signBubble.TrySetActive(false);
                m_buffIcon.TrySetActive(false);
            }
            else
            {
                Util.SetGoGrayShader(m_sign.gameObject, false);
                m_sign.enabled = true;
                m_sign.transform.Find("Text").GetComponent<Text>().text = "Sign in";
                m_signBubble.TrySetActive(true);
                m_buffIcon.TrySetActive(true);
            }
        }
    }
}
