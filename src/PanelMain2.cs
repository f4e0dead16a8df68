/*
 * Drives the main lobby screen. Init finds the buttons, lock overlays and bubble markers under the
 * panel's transform. InitEvent wires their clicks to panels, SDK calls and network requests, and
 * OnShow refreshes visibility from server switches, player level and activity state each time the
 * panel appears. Update then runs every frame while the panel is open: it animates the background
 * and recomputes which match buttons are enabled or locked from team leadership, so its results
 * override the lock states OnShow sets. Every other method reads the fields Init fills, so those
 * fields are null until Init has run.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using GameCore;


public class PanelMain2 : BasePanel
{
    #region 界面控件对象
    /// <summary>
    /// Set by OnRoleDrag and consumed by the next OnRoleClick, so releasing a drag on the
    /// background does not also count as a click.
    /// </summary>
    private bool m_dragging = false;
    /// <summary>
    /// Init re-enables these, and Update then sets their enabled flag every frame; the click
    /// handlers act only while that flag is true.
    /// </summary>
    public static Button m_btnPvp;
    public static Button m_btnJieji;
    public static Button m_btnMatch;
    Image bg;
    /// <summary>
    /// Update replaces the -1 with Time.time on its first open frame, and the tween phase is
    /// measured from that moment.
    /// </summary>
    float bgTweenTime;  //-1为未初始化
    private GameObject m_btnShop;
    private GameObject m_btnRelation;
    private GameObject m_btnRank;
    private GameObject m_btnSevenDay;
    private GameObject m_btnTaskNewHand;
    private GameObject m_btnCorps;
    private GameObject m_btnReward;
    private GameObject m_btnDailyTask;
    private GameObject m_btnEvent;
    private GameObject m_btnAccount;
    private GameObject m_btnRune;
    private Button m_btnRoom;
    private GameObject m_lockPvp;
    private GameObject m_lockRoom;
    private GameObject m_lockMatch;
    private GameObject m_lockJieji;
    private GameObject m_lockMatchText;
    private GameObject m_lockJiejiText;
    private GameObject m_btnShowPopPage;
    private GameObject m_btnQuiz;//赛季竞猜
    private GameObject m_btnGoogle;
    private GameObject m_btnFB;
    private GameObject m_btnPlayBack;
    private GameObject m_btnTeam;
    private GameObject m_btnFirstPay;
    private GameObject m_effectPointPay;
    private GameObject m_btnWeiXin;//微信公众号
    private RectTransform downBarBgRt;
    /// <summary>
    /// Width of the bottom bar background as laid out in the prefab, captured once in Init.
    /// CheackUIOpen adds its extra width to this fixed base, not to an already widened value.
    /// </summary>
    private float downBarBgWidth;

    private GameObject m_corpsMatchTip;
    private GameObject m_corpsBubble;
    private GameObject m_socityBubble;
    private GameObject m_btnEventBubble;

    private GameObject m_mailBubble;
    private GameObject m_btnQuizBubble;//赛季竞猜红点
    private GameObject m_trainbubble;
    private GameObject m_firstPayBubble;  //首充气泡
    private GameObject m_btnShare; //分享
    #endregion

    #region 界面数据对象
    UIEffect m_effectBg;

    GameObject m_countObj;
    GameObject m_crownBox; //以奖励箱子替代寻宝皇冠
    /// <summary>
    /// OnDestroy removes this timer only when the id is non-zero, so zero means no timer is held.
    /// </summary>
    int m_musicBgTimeId; //背景音乐播放定时器Id
    #endregion

    PanelModelMain m_pmm;
    GameObject m_mallbubble;
    PanelWinBox m_panelWinBox;

    /// <summary>
    /// Created lazily in OnShow the first time the first-pay button is visible, hidden in OnHide
    /// and destroyed in OnDestroy.
    /// </summary>
    UIEffect m_effectRecharge;

    public PanelMain2()
    {
        // Registers the prefab path plus the prefab and two atlases as resources to load before
        // the panel is built.
        SetPanelPrefabPath("UI/Main/PanelMain2");
        AddPreLoadRes("UI/Main/PanelMain2", EResType.UI);
        AddPreLoadRes("Atlas/Main", EResType.Atlas);
        AddPreLoadRes("Atlas/TimerBox", EResType.Atlas);
    }

    public override void Init()
    {
        m_countObj = m_tran.Find("count").gameObject;
        m_btnPvp = m_tran.Find("count/btnPVP").GetComponent<Button>();
        m_btnJieji = m_tran.Find("count/btnJieji").GetComponent<Button>();
        m_btnMatch = m_tran.Find("count/btnMatch").GetComponent<Button>();
        m_btnPvp.enabled = true;
        m_btnMatch.enabled = true;
        m_btnJieji.enabled = true;
        m_btnShop = m_tran.Find("count/downBarContent/btnShop").gameObject;
        m_btnRelation = m_tran.Find("count/rightBarContent/btnRelation").gameObject;
        m_btnRank = m_tran.Find("count/rightBarContent/btnRank").gameObject;
        m_btnSevenDay = m_tran.Find("count/rightBarContent/btnSevenDays").gameObject;
        m_btnTaskNewHand = m_tran.Find("count/rightBarContent/btnTaskNewHand").gameObject;
        m_btnCorps = m_tran.Find("count/rightBarContent/btnCorps").gameObject;
        m_corpsBubble = m_tran.Find("count/rightBarContent/btnCorps/bubble").gameObject;
        m_corpsMatchTip = m_tran.Find("count/rightBarContent/btnCorps/matchTip").gameObject;
        m_btnReward = m_tran.Find("count/rightBarContent/btnReward").gameObject;
        m_btnDailyTask = m_tran.Find("count/downBarContent/btnDailyTask").gameObject;
        m_btnEvent = m_tran.Find("count/rightBarContent/btnEvent").gameObject;
        m_btnEventBubble = m_tran.Find("count/rightBarContent/btnEvent/bubble").gameObject;
        m_btnAccount = m_tran.Find("count/rightBarContent/btnAccount").gameObject;
        m_btnRune = m_tran.Find("count/downBarContent/btnRune").gameObject;
        m_btnRoom = m_tran.Find("count/btnRoom").GetComponent<Button>();
        m_lockPvp = m_tran.Find("count/btnPVP/lock").gameObject;
        m_lockRoom = m_tran.Find("count/btnRoom/lock").gameObject;
        m_lockMatch = m_tran.Find("count/btnMatch/lock").gameObject;
        m_lockMatchText = m_tran.Find("count/btnMatch/lock/Text").gameObject;
        m_lockJieji = m_tran.Find("count/btnJieji/lock").gameObject;
        m_lockJiejiText = m_tran.Find("count/btnJieji/lock/Text").gameObject;
        m_socityBubble = m_tran.Find("count/rightBarContent/btnRelation/bubble").gameObject;
        m_btnShowPopPage = m_tran.Find("count/rightBarContent/btnShowPopPage").gameObject;
        // Must come after m_btnShowPopPage is found on the line above, since isShowPopPageBtn
        // toggles it. The platform content string is lowercased and compared to "true", so any
        // other value passes false.
        isShowPopPageBtn(ConfigManager.GetConfig<ConfigPlatformContent>().GetContent("ShowVedioOpenButton").ToLower() == "true");
        m_btnQuiz = m_tran.Find("count/rightBarContent/btnQuiz").gameObject;
        m_btnQuizBubble = m_tran.Find("count/rightBarContent/btnQuiz/bubble").gameObject;
        m_trainbubble = m_tran.Find("count/rightBarContent/btnTrain/bubble").gameObject;
        m_firstPayBubble = m_tran.Find("count/btnFirstPay/bubble").gameObject;
        m_btnGoogle = m_tran.Find("count/rightBarContent/btnGoogle").gameObject;
        m_btnFB = m_tran.Find("count/rightBarContent/btnFB").gameObject;
        bg = m_tran.Find("bg").GetComponent<Image>();
        // The starting scale of 1.07 and x offset of 6 match Update's tween at time zero. There
        // sin(pi/2) = 1 gives 1.05 + 0.02 = 1.07 and 6 * 1 = 6, so the first animated frame does
        // not jump.
        bg.rectTransform.localScale = Vector3.one * 1.07f;
        bg.rectTransform.anchoredPosition = new Vector2(6, 0);
        bgTweenTime = -1;
        m_btnPlayBack = m_tran.Find("count/rightBarContent/btnPlayBack").gameObject;
        m_btnPlayBack.SetActive(true);
        m_btnTeam = m_tran.Find("count/rightBarContent/btnTeam").gameObject;
        m_btnTeam.SetActive(true);
        m_btnFirstPay = m_tran.Find("count/btnFirstPay").gameObject;
        // Hidden here; OnShow sets its visibility from the first-recharge event status.
        m_btnFirstPay.TrySetActive(false);
        m_effectPointPay = m_tran.Find("count/btnFirstPay/effect").gameObject;
        m_btnWeiXin = m_tran.Find("count/rightBarContent/btnWenXin").gameObject;
        UIEffect.ShowEffect(m_btnWeiXin.transform, "UI4_guanzhufuli", new Vector2(0,15));
        m_btnShare = m_tran.Find("count/rightBarContent/btnShare").gameObject;
        downBarBgRt = m_tran.Find("count/downBarBg").GetComponent<RectTransform>();
        downBarBgWidth = downBarBgRt.sizeDelta.x;
        
        m_pmm = AddView<PanelModelMain>();
        // Adds PanelModelMain as a child view and shows it at once.
        ShowView(m_pmm);

        m_mallbubble = m_tran.Find("count/downBarContent/btnMall/Image").gameObject;
        m_txtLocalTime = m_tran.Find("count/txtLocalTime").GetComponent<Text>();
        // Hidden by default; OnShow reveals it only when isAndroidEn or isIosEn is set.
        m_txtLocalTime.gameObject.TrySetActive(false);

        m_crownBox = m_tran.Find("count/crownBox").gameObject;
        m_crownBox.AddComponent<PanelCrownBox>();
        // Stays hidden until CheckShowBox finds the player at level 8 or above.
        m_crownBox.SetActive(false);

        m_panelWinBox = AddView<PanelWinBox>();
        SdkManager.IsSupportShowPopPage();
        // Runs after m_btnQuiz is found, since isShowQuizBtn toggles it.
        checkShowQuiz();//检查赛季竞猜
        if (SdkManager.isAndroidHk)
        {
            // Shown only when isAndroidHk is true; this code never hides it otherwise.
            m_btnGoogle.TrySetActive(true);
        }
        m_btnFB.TrySetActive(GlobalConfig.serverValue.fb_main_open);

        GameObject trian = m_tran.Find("count/rightBarContent/btnTrain").gameObject;
        trian.TrySetActive(true);
    }

    /// <summary>
    /// Wires each control to its action. Most controls open a panel through UIManager, the three
    /// match buttons start matchmaking through the player proxy, and the background gets both click
    /// and drag handlers for the hero preview. The match buttons use the "voice_11" sound key,
    /// while the background click passes an empty one. The method also subscribes to the bubble,
    /// player-info and activity events and shows the chat view.
    /// </summary>
    public override void InitEvent()
    {
        //Pvp匹配
        UGUIClickHandler.Get(m_btnPvp.gameObject, "voice_11")
            .Add(OnPvpClick);
        //截击匹配
        UGUIClickHandler.Get(m_btnJieji.gameObject, "voice_11")
            .Add(OnJiejiClick);
        //排位匹配
        UGUIClickHandler.Get(m_btnMatch.gameObject, "voice_11")
            .Add(OnMatchClick);

        //商店
        UGUIClickHandler.Get(m_btnShop)
            .Add(delegate
            {
                UIManager.ShowPanel<PanelShop>();
            });
        //好友
        UGUIClickHandler.Get(m_btnRelation)
            .Add(delegate
            {
                UIManager.ShowPanel<PanelFriend>();
            });
        //排行榜
        UGUIClickHandler.Get(m_btnRank)
            .Add(delegate
            {
                UIManager.ShowPanel<PanelRankList2>();
            });
        //签到七天奖励
        UGUIClickHandler.Get(m_btnSevenDay)
            .Add(OnSevenDayClick);
        //弹广告页面
        UGUIClickHandler.Get(m_btnShowPopPage)
            .Add(OnShowPopPageClick);
        //赛季竞猜界面打开
        UGUIClickHandler.Get(m_btnQuiz)
            .Add(OnQuizClick);

        //弹谷歌页面
        UGUIClickHandler.Get(m_btnGoogle)
            .Add(OnGoogleClick);

        UGUIClickHandler.Get(m_btnFB)
            .Add(OnFBClick);

        //新手任务面板
        UGUIClickHandler.Get(m_btnTaskNewHand)
            .Add(delegate
            {
                // Unlike the other pop-ups here, this one passes the panel itself as an argument
                // to PopPanel.
                UIManager.PopPanel<PanelTaskNewHand>(null, true, this);
            });
        UGUIClickHandler.Get(m_btnPlayBack)
            .Add(delegate
            {
                UIManager.PopPanel<PanelPlayBack>();
            });
        UGUIClickHandler.Get(m_btnTeam)
            .Add(delegate
            {
                PanelTeamHall.open();
            });
        UGUIClickHandler.Get(m_btnFirstPay)
            .Add(delegate
            {
                UIManager.PopPanel<PanelFirstPay>();
            });
        UGUIClickHandler.Get(m_btnWeiXin)
            .Add(delegate
            {
                PanelNormalShow.Show(new object[] {"Like Reward", "eventTheme314", "Save to Galley"});
            });
        UGUIClickHandler.Get(m_btnShare)
            .Add(delegate
            {
                UIManager.ShowPanel<PanelShare>();
            });
        //打开账号管理界面
        UGUIClickHandler.Get(m_btnAccount)
            .Add(delegate
            {
                SdkManager.JmAccountSetting();
            
            });

        //芯片界面
        UGUIClickHandler.Get(m_btnRune).Add(OnRuneClick);

        //战报
        UGUIClickHandler.Get(m_tran.Find("count/rightBarContent/btnMail"))
            .Add(delegate
            {
                UIManager.PopPanel<PanelMail>();
            });
        //操作训练
        UGUIClickHandler.Get(m_tran.Find("count/rightBarContent/btnTrain"))
            .Add(delegate
            {
                UIManager.PopPanel<PanelHeroTrain>();
            });

        //商店
        UGUIClickHandler.Get(m_tran.Find("count/downBarContent/btnMall"))
            .Add(delegate
            {
                UIManager.ShowPanel<PanelMall>();
            });

        UGUIClickHandler.Get(m_btnCorps)
            .Add(OnOpenCorps);

        //登录奖励
        UGUIClickHandler.Get(m_btnReward)
            .Add(delegate
            {
                UIManager.ShowPanel<PanelLoginReward>(null, false);
            });

        //每日任务
        UGUIClickHandler.Get(m_btnDailyTask)
            .Add(delegate
            {
                UIManager.ShowPanel<PanelMissionAndAchieve>();
            });
        //活动
        UGUIClickHandler.Get(m_btnEvent)
            .Add(delegate
            {
                UIManager.PopPanel<PanelEvent>();
            });
        //角色跳跃
        UGUIClickHandler.Get(m_tran.Find("bg"), "")
            .Add(OnRoleClick);
        // This drag handler sits on the same background object as the click handler. It sets
        // m_dragging, which OnRoleClick checks to skip the click that ends a drag.
        UGUIDragHandler.Get(m_tran.Find("bg"))
            .onDrag += OnRoleDrag;
        //背包
        UGUIClickHandler.Get(m_tran.Find("count/downBarContent/btnBag"))
            .Add(delegate
            {
                UIManager.ShowPanel<PanelBag>();
            });
        //赛季奖励界面打开
        UGUIClickHandler.Get(m_tran.Find("count/btnMatch/reward"))
            .Add(delegate
            {
                UIManager.PopPanel<PanelScoreReward>(null, true, null, false, LayerType.Tip);
            });

        // Every bubble marker is re-evaluated whenever the bubble state changes.
        AddEventListener("ui_bubble_change", UpdateBubble);
        //玩家信息变化
        AddEventListener("mainplayer_info_change", mainPlayerInfoChange);
        // An activity update re-runs the whole OnShow refresh, including its network requests.
        AddEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent);

        //聊天
        ShowView(AddView<PanelChat>());
        //广播
        UGUIClickHandler.Get(m_tran.Find("count/rightBarContent/btnBroadCast"))
            .Add(delegate
            {
                UIManager.ShowPanel<PanelHeroBroadCast>();
            });
        //成就
        UGUIClickHandler.Get(m_tran.Find("count/downBarContent/btnAchieve"))
            .Add(delegate
            {
                UIManager.ShowPanel<PanelAchievement2>();
            });

        UGUIClickHandler.Get(m_tran.Find("count/btnRoom"))
            .Add(delegate
            {
                // A team member who is not the leader cannot create a room, and the click is
                // ignored.
                if (TeamModel.EnteredTeam() && TeamModel.GetCurrentTeam().leader != PlayerSystem.roleId)
                {
                    return;
                }

                if (TeamModel.EnteredTeam())
                {
                    // A team leader must confirm first, because creating a room leaves the current
                    // team; the request is sent only from the confirm callback.
                    UIManager.ShowTipPanel("You will leave your team if you want to create a room. Continue?",
                        (() =>
                        {
                            NetLayer.Send(new tos_room_create_room());
                        }));
                    return;
                }

                // With no team, the room request is sent immediately.
                NetLayer.Send(new tos_room_create_room());
            });
    }

    /// <summary>
    /// From player level 8 upward this shows the win box view and the crown box; below that it
    /// hides both. Nothing changes while player info has not arrived.
    /// </summary>
    void CheckShowBox()
    {
        if (PlayerModel.getInstance().info == null) return;
        if (PlayerModel.getInstance().info.level >= 8)
        {
            ShowView(m_panelWinBox);
            m_crownBox.gameObject.SetActive(true);
        }
        else
        {
            m_panelWinBox.HidePanel();
            m_crownBox.gameObject.SetActive(false);
        }
    }

    void CheckShowTeamBtn()
    {
        if (PlayerModel.getInstance().info == null) return;
        // Needs both the TeamDefine level limit and the server switch. For example, a player at
        // the limit with btnTeam_open false still has the button hidden.
        m_btnTeam.gameObject.TrySetActive(PlayerModel.getInstance().info.level >= TeamDefine.LEVEL_LIMIT &&
            GlobalConfig.serverValue.btnTeam_open);
    }

    /// <summary>
    /// Handler for "mainplayer_info_change", so the level-dependent controls are rechecked whenever
    /// player info changes.
    /// </summary>
    void mainPlayerInfoChange()
    {
        CheckShowBox();
        CheckShowTeamBtn();
    }

    void OnRoleClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        // The null-conditional with ?? false treats a missing PanelModel panel as closed, so the
        // click is ignored.
        if (!(UIManager.GetPanel<PanelModel>()?.IsOpen() ?? false))
        {
            return;
        }
        //防止拖拽的同时触发点击事件
        if (m_dragging)
        {
            // The click that ends a drag is swallowed and the flag cleared, so the next real click
            // goes through.
            m_dragging = false;
            return;
        }
        UIManager.GetPanel<PanelModel>()?.UpdateLayer();
    }

    void OnRuneClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        OpenRune();
    }

    /// <summary>
    /// Checks the player's level against the "Rune" line of ConfigUIOpen before opening the panel.
    /// For example, with Level 10 a level 9 player only sees "Chip System unlocked at Lv.10".
    /// Player info must already be loaded, because its level is read directly.
    /// </summary>
    public static void OpenRune()
    {
        var line = ConfigManager.GetConfig<ConfigUIOpen>().GetLine("Rune");
        if (PlayerModel.getInstance().info.level < line.Level)
        {
            TipsManager.Instance.showTips(string.Format("Chip System unlocked at Lv.{0}", line.Level));
            return;
        }
        UIManager.ShowPanel<PanelRune>();
    }

    void OnOpenCorps(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        // The corps button only triggers a reload of the corps list; no panel is opened here.
        CorpsDataManager.ReLoadCorpsList();
    }

    void OnPvpClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        // Update keeps the enabled flag in step with team leadership, so in a team only the
        // leader's click starts a match.
        if (m_btnPvp.enabled)
            Game.PlayerProxy.StartQuickMatch();
    }

    void OnJiejiClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        if (m_btnJieji.enabled)
            Game.PlayerProxy.StartStreetMode();
    }

    void OnMatchClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        matchClick();
    }

    void matchClick()
    {
        if (m_btnMatch.enabled)
            Game.PlayerProxy.StartLadderMatch();
    }

    /// <summary>
    /// Consumes a pending rematch request. The flag is cleared before matchClick so a later OnShow
    /// does not start a second ladder match, and matchClick still does nothing if the match button
    /// is disabled.
    /// </summary>
    void CheckRematch()
    {
        if (global::졶.WorldManager.IsRematch())
        {
            global::졶.WorldManager.SetRematch(false);
            matchClick();
        }
    }

    void OnRoleDrag(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        if (!(UIManager.GetPanel<PanelModel>()?.IsOpen() ?? false))
        {
            return;
        }
        // Marks the gesture as a drag and rotates the preview by this frame's horizontal pointer
        // delta.
        m_dragging = true;
        Lanratix.FightRolePreview.Update(eventdata.delta.x);
    }

    //签到七天奖励
    void OnSevenDayClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Clears the first-open flag, requests fresh sign-in data, then pops the reward panel.
        PanelSevenDayReward.firstOpen = false;
        NetLayer.Send(new tos_player_signin_data());
        UIManager.PopPanel<PanelSevenDayReward>();
    }

    //弹广告页面
    void OnShowPopPageClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // On Android the pop page opens only if the SDK reports support for "GetShowPopPage";
        // other platforms call ShowPopPage directly.
        if (Driver.m_platform == EnumPlatform.android && !SdkManager.IsSupportFunction("GetShowPopPage"))
        {
            UIManager.ShowNoThisFunc(); //已经隐藏的情况下不会点击得到
            return;
        }
        SdkManager.ShowPopPage();
    }

    //赛季竞猜界面打开
    void OnQuizClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Debug.Log("游戏PanelMain2__UI内打开赛季竞猜...");
        UIManager.ShowPanel<PanelQuiz>();
    }

    void OnGoogleClick(GameObject target, UnityEngine.EventSystems.PointerEventData evenData)
    {
        SdkBase TestSdkBase = SdkManager.CurrentSdk;
        // The sign-in call is made only when a current SDK exists and has the service enabled, and
        // it goes through the Android SDK type.
        if (TestSdkBase != null && TestSdkBase.IsEnableGoogleService)
        {
            (TestSdkBase as AndroidSdkBase).GoogleSignIn();
        }
    }

    void OnFBClick(GameObject target, UnityEngine.EventSystems.PointerEventData evenData)
    {
        // Opens the page in the external browser through Application.OpenURL.
        Application.OpenURL("https://fanpage.example/main/");
    }

    //气泡
    void UpdateBubble()
    {
        // BubbleManager places the markers on the first seven controls by key, with flags whose
        // meaning BubbleManager decides; the daily task button combines two keys. The remaining
        // markers are toggled directly from HasBubble checks and manager state.
        BubbleManager.ShowBubble("NewRelation", m_btnRelation.transform, true);
        BubbleManager.ShowBubble("RuneLotteryForFree", m_btnRune.transform, false);
        BubbleManager.ShowBubble("NewChips", m_btnShop.transform, false);
        BubbleManager.ShowBubble("SevenDayReward", m_btnSevenDay.transform, false, true);
        BubbleManager.ShowBubble("UnreadMail", m_tran.Find("count/rightBarContent/btnMail"), false, true);
        BubbleManager.ShowBubble(new string[] { "DailyTask", "GrowTask" }, m_btnDailyTask.transform, false, true);
        BubbleManager.ShowBubble("ActivityEvent", m_btnEvent.transform, false, true);
        m_btnQuizBubble.TrySetActive(BubbleManager.HasBubble("Quiz") ||
            BubbleManager.HasBubble("QuizTitle"));
        
        //新手训练
        m_trainbubble.TrySetActive(BubbleManager.HasBubble("TrainBubble"));
        // Needs both the free rune lottery bubble and player level 8 or above, the same threshold
        // CheckShowBox uses.
        m_mallbubble.TrySetActive(BubbleManager.HasBubble("RuneLotteryForFree") && !(PlayerModel.getInstance().info.level < 8));

        // Unity's object truth test skips this marker when the object has been destroyed.
        if (m_socityBubble)
        {
            m_socityBubble.TrySetActive(BubbleManager.HasBubble("FriendApply") ||
                BubbleManager.HasBubble("MasterApply") ||
                BubbleManager.HasBubble("MasterTask") || BubbleManager.HasBubble("CloseFriendApply"));
        }

        if (m_btnEventBubble)
        {
            // Lit when any of five sources has something: an accumulated recharge gift, today's
            // first recharge gift, the activity bubble, a bind-account reward or a comment reward.
            m_btnEventBubble.TrySetActive(RechargeGiftManager.HasAccummultiveRechargeGift()
                || RechargeGiftManager.HasTodayFirstRechargeGift()
                || BubbleManager.HasBubble("ActivityEvent")
                || ActivityFrameDataManager.HasBindAccountReward()
                || ActivityFrameDataManager.HasCommentReward()
                );
        }

        m_corpsMatchTip.TrySetActive(ActivityFrameDataManager.isInEventTime(ActivityId.CORPS_MATCH_ID));
        // Needs both corps membership and sign-in availability.
        m_corpsBubble.TrySetActive(CorpsDataManager.IsJoinCorps() && CorpsDataManager.IsCanSign());
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
        // Removes the music timer only if one is held, then zeroes the id so a second call does
        // nothing.
        if (m_musicBgTimeId != 0)
        {
            TimerManager.RemoveTimeOut(m_musicBgTimeId);
            m_musicBgTimeId = 0;
        }
        if (m_effectBg != null)
        {
            m_effectBg.Destroy();
        }

        if (m_effectRecharge != null)
        {
            m_effectRecharge.Destroy();
        }
    }

    public override void OnHide()
    {
        // Only hides the effects; OnShow plays the same instances again rather than recreating
        // them.
        if (m_effectBg != null)
        {
            m_effectBg.Hide();
        }

        if (m_effectRecharge != null)
        {
            m_effectRecharge.Hide();
        }
    }

    public override void OnShow()
    {
        // Reshuffles the hero preview only when the model panel exists and item data is loaded.
        if (UIManager.GetPanel<PanelModel>() != null && ItemDataManager.IsInited)
        {
            UIManager.GetPanel<PanelModel>().RandomHero();
            UIManager.GetPanel<PanelModel>().UpdateLayer();
        }

        UpdateBubble();
        //更改为回主页后不自动弹结算
        PanelRaise.cache_fight_end_settle = null;
        // Each show requests fresh hero, rune lottery, fund reward, social and bind-account data
        // from the server.
        NetLayer.Send(new tos_player_hero_degree());
        NetLayer.Send(new tos_player_rune_lottery_info());
        NetLayer.Send(new tos_player_fight_reward_extra());//检测基金奖励
        NetLayer.Send(new tos_player_social_state() { action = 1 });//获取好友亲密状态
        NetLayer.Send(new tos_player_bind_account_query_rewarded());//绑定礼包
        NetLayer.Send(new tos_player_bind_account_query_rewarded());
        //尝试恢复游戏背景音乐
        if (!AudioManager.IsBgMusicPlaying())
        {
            // Music starts only if none is playing, so returning from another panel does not
            // restart the track.
            AudioManager.PlayBgMusic("MainScene");
        }

        // Set here from the server switches, but Update recomputes these locks every frame while
        // the panel is open.
        m_lockJieji.TrySetActive(!GlobalConfig.serverValue.StreetMode_Open);
        m_lockMatch.TrySetActive(!GlobalConfig.serverValue.RankMode_Open);
        m_lockJiejiText.TrySetActive(false);
        m_lockMatchText.TrySetActive(false);

        //!Android渠道开关列表
        if (SdkManager.m_fnpidraw == 274)
        {
            //360接入渠道         
            if (SdkManager.m_fnChannelId == 7606)
            {
                // The first matching branch decides the account button. With pid 274 it depends on
                // the channel id. Otherwise it is shown on iOS when isIosHk is false, or when
                // HaiwaiJmEnabled is set and isHk is false. In every other case it is hidden.
                m_btnAccount.gameObject.TrySetActive(GlobalConfig.serverValue.btnAccount_360_open);
            }   
            //华为接入渠道         
            else if (SdkManager.m_fnChannelId == 7682)
            {
                m_btnAccount.gameObject.TrySetActive(GlobalConfig.serverValue.btnAccount_huawei_open);
            } 
            //其他android渠道接入         
            else
            {
                m_btnAccount.gameObject.TrySetActive(true);
            }
        }
        else if (Driver.m_platform == EnumPlatform.ios && SdkManager.isIosHk == false)
        {
            m_btnAccount.gameObject.TrySetActive(true);
        }
        else if (SdkManager.HaiwaiJmEnabled && SdkManager.isHk == false)
        {
            m_btnAccount.gameObject.TrySetActive(true);
        }
        else
        {
            m_btnAccount.gameObject.TrySetActive(false);
        }

        //活动界面开关
        if (GlobalConfig.serverValue.activity_open)
        {
            m_btnEvent.SetActive(true);
        }
        else
        {
            m_btnEvent.SetActive(false);
        }

        if (m_effectBg == null)
        {
            // Created only on the first show, under m_countObj, and replayed on later shows.
            m_effectBg = UIEffect.ShowEffectAfter(m_countObj.transform, "UI_zhujiemian_shengdan_xuehua", true);
        }

        //首充按钮
        p_player_event firstRechargeData = ActivityFrameDataManager.getEventData(1607);
        // The status of event 1607 decides the first-pay button. For VALID or COMPLETED it follows
        // btnFirstPay_open; for any other status it is hidden. COMPLETED also lights its bubble.
        ActivityStatus statusFirst = (ActivityStatus)ActivityFrameDataManager.getEventSatus(firstRechargeData);
        if (statusFirst == ActivityStatus.VALID || statusFirst == ActivityStatus.COMPLETED)
        {
            if (GlobalConfig.serverValue.btnFirstPay_open)
            {
                m_btnFirstPay.TrySetActive(true);
            }
            else
            {
                m_btnFirstPay.TrySetActive(false);
            }
        }
        else
        {
            m_btnFirstPay.TrySetActive(false);
        }
        // The recharge effect is created on the first show where the button is visible and
        // replayed on each later one.
        if (m_btnFirstPay.active)
        {
            if (m_effectRecharge == null)
            {
                m_effectRecharge = UIEffect.ShowEffectAfter(m_effectPointPay.transform, "UI4_shouchong_1", false);
            }
            m_effectRecharge.Play(false);
        }
        m_firstPayBubble.TrySetActive(statusFirst == ActivityStatus.COMPLETED);
        m_btnWeiXin.gameObject.TrySetActive(GlobalConfig.serverValue.btnWeiXin_open);

        m_effectBg.Play(false);

        // The level and rematch checks run after the visibility switches, and CheckRematch may
        // start a ladder match straight away.
        CheckShowBox();
        CheackUIOpen();
        CheckRematch();
        CheckShowTeamBtn();
        NetLayer.Send(new tos_room_info());

        if (UIManager.IsOpen<PanelMatchingTips>())
        {
            // If the matching tips panel is open, its DontDestroyOnLoad flag is cleared once the
            // lobby shows.
            UIManager.GetPanel<PanelMatchingTips>().DontDestroyOnLoad = false;
        }

        if (SdkManager.isAndroidEn || SdkManager.isIosEn)
        {
            // Update refreshes this text once per second while it is active.
            m_txtLocalTime.text = TimeUtil.GetNowTime().ToString();
            m_txtLocalTime.gameObject.TrySetActive(true);
        }
    }

    public void CheackUIOpen()
    {
        // Shows the rune button only when ConfigUIOpen opens "Rune" at the player's level, and
        // then widens the bottom bar background by 112; the height stays 58. For example, a base
        // width of 400 gives 512 when open and 400 when closed, so repeated calls never keep
        // growing it.
        bool RuneOpen = ConfigManager.GetConfig<ConfigUIOpen>().IsOpen("Rune", PlayerModel.getInstance().info.level);
        m_btnRune.TrySetActive(RuneOpen);
        if (RuneOpen)
        {
            downBarBgRt.sizeDelta = new Vector2(downBarBgWidth + 112, 58);
        }
        else
        {
            downBarBgRt.sizeDelta = new Vector2(downBarBgWidth, 58);
        }
    }

    void UpdateEvent()
    {
        OnShow();
    }

    /// <summary>
    /// Later checks override earlier ones. The button starts at value, and when value is true the
    /// channel check and then the iOS check can replace it with their own server switches. For
    /// example, value true on iOS ends with btniOSVideo_open whatever the earlier lines set. When
    /// value is false both overrides are skipped and the button stays hidden.
    /// </summary>
    public void isShowPopPageBtn(bool value = false)
    {
        m_btnShowPopPage.TrySetActive(value);
        SdkManager.appNSLog("[IOS VideoWeb] ConfigPlatformContent: " + value); //ios抓取，无实际含义
        if (value && SdkManager.m_fnpidraw == 274 && SdkManager.m_fnChannelId == 7682)   //android平台华为单独处理
        {
            m_btnShowPopPage.TrySetActive(GlobalConfig.serverValue.btnShowPopPage_huawei_open);
        }
        if (value && Driver.m_platform == EnumPlatform.ios)
        {
            SdkManager.appNSLog("[IOS VideoWeb] ConfigServerValue: " + GlobalConfig.serverValue.btniOSVideo_open);//ios抓取，无实际含义
            m_btnShowPopPage.TrySetActive(GlobalConfig.serverValue.btniOSVideo_open);
        }
    }

    public void isShowQuizBtn(bool value = false)
    {
        Debug.Log("PanelMain2显示赛季竞猜:" + value + ", ServerValue.btnQuiz_open:" + GlobalConfig.serverValue.btnQuiz_open);
        // In the editor only the server switch counts and the quiz data is ignored; elsewhere both
        // must be true.
        if (Application.isEditor)
        {
            m_btnQuiz.TrySetActive(GlobalConfig.serverValue.btnQuiz_open);
            return;
        }
        m_btnQuiz.TrySetActive(value && GlobalConfig.serverValue.btnQuiz_open);
    }

    public void checkShowQuiz()
    {
        // The quiz button needs at least one entry in the merged quiz web data.
        isShowQuizBtn(QuizManager.quizWebDataMerge.Count > 0);
    }

    private void Toc_player_rune_lottery_info(toc_player_rune_lottery_info toc)
    {
        // Seconds left until the free lottery is available again. With diamond_free_time 1000 and
        // a current timestamp of 173800 the result is 0, so the bubble is set; any earlier time
        // gives a positive value and clears it.
        int countDown = toc.diamond_free_time + 172800 - TimeUtil.GetNowTimeStamp();

        if (countDown <= 0)
        {
            BubbleManager.SetBubble("RuneLotteryForFree", true, true);
        }
        else
        {
            BubbleManager.SetBubble("RuneLotteryForFree", false, true);
        }

    }

    public override void Update()
    {
        // Everything below runs only while the panel is open.
        if (!IsOpen())
        {
            return;
        }
        //背景图动效
        if (bg)
        {
            if (bgTweenTime < 0)
            {
                // The first open frame records the tween's start time.
                bgTweenTime = Time.time;
            }

            float tweenTime = Time.time - bgTweenTime;

            if (tweenTime >= 0)
            {
                // Scale swings between 1.03 and 1.07 with a period of 4π seconds (about 12.6 s),
                // and the x offset between -6 and 6 with a period of 2π (about 6.3 s). Both start
                // at their maximum, matching Init.
                bg.rectTransform.localScale = Vector3.one * (1.05f + 0.02f * Mathf.Sin(tweenTime * 0.5f + Mathf.PI / 2));
                bg.rectTransform.anchoredPosition = new Vector2(6 * Mathf.Sin(tweenTime + Mathf.PI / 2), 0);
            }
        }

        if (TeamModel.GetCurrentTeam() == null)
        {
            // Outside a team, every match and room button is enabled. The ladder match unlocks
            // only with rank mode on, the minimum match level reached and the rank event running;
            // street mode needs its switch and minimum level.
            m_btnPvp.enabled = true;
            m_btnMatch.enabled = true;
            m_btnRoom.enabled = true;
            m_btnJieji.enabled = true;
            m_lockRoom.TrySetActive(false);
            m_lockPvp.TrySetActive(false);
            bool bMatch = GlobalConfig.serverValue.RankMode_Open &&
                          PlayerModel.getInstance().info.level >= ConfigMisc.GetInt("min_match_level") &&
                          ActivityFrameDataManager.isInEventTime(ActivityId.RANK_ID);
            m_lockMatch.TrySetActive(!bMatch);
            m_lockMatchText.TrySetActive(false);
            bool bJieji = GlobalConfig.serverValue.StreetMode_Open &&
                          PlayerModel.getInstance().info.level >= ConfigMisc.GetInt("min_jieji_level");
            m_lockJieji.TrySetActive(!bJieji);
            m_lockJiejiText.TrySetActive(false);
        }
        else
        {
            // Inside a team only the leader keeps the buttons enabled; members see the room and
            // PvP locks plus the match and street lock texts.
            bool isLeader = TeamModel.GetCurrentTeam().leader == PlayerSystem.roleId;
            m_btnPvp.enabled = isLeader;
            m_btnMatch.enabled = isLeader;
            m_btnRoom.enabled = isLeader;
            m_btnJieji.enabled = isLeader;
            m_lockRoom.TrySetActive(!isLeader);
            m_lockPvp.TrySetActive(!isLeader);
            bool bMatch = isLeader && GlobalConfig.serverValue.RankMode_Open &&
                          ActivityFrameDataManager.isInEventTime(ActivityId.RANK_ID)
                          && PlayerModel.getInstance().info.level >= ConfigMisc.GetInt("min_match_level");
            m_lockMatch.TrySetActive(!bMatch);
            m_lockMatchText.TrySetActive(!isLeader);
            bool bJieji = isLeader && GlobalConfig.serverValue.StreetMode_Open &&
                          PlayerModel.getInstance().info.level >= ConfigMisc.GetInt("min_jieji_level");
            m_lockJieji.TrySetActive(!bJieji);
            m_lockJiejiText.TrySetActive(!isLeader);
        }

        if (!UIManager.IsBattle())
        {
            // The corps match start is recalculated every frame except during battle.
            CorpsDataManager.CalcCorpsMatchStart();
        }

        //时间显示
        if (m_txtLocalTime.gameObject.active)
        {
            m_timeClick += Time.deltaTime;
            if (m_timeClick >= 1.0f)
            {
                // Resets to zero instead of subtracting one second, so any overshoot past 1.0 is
                // dropped; the shown time is still read fresh from TimeUtil.
                m_timeClick = 0;
                m_txtLocalTime.text = TimeUtil.GetNowTime().ToString();
            }
        }
    }

    static void Toc_player_item_equip_data(toc_player_item_equip_data data)
    {
        // Re-randomizes and relayers the hero preview after equipment data arrives, unless the
        // shop or rune panel is open.
        if (UIManager.GetPanel<PanelModel>() != null && !UIManager.IsOpen<PanelShop>() && !UIManager.IsOpen<PanelRune>())
        {
            UIManager.GetPanel<PanelModel>().RandomHero();
            UIManager.GetPanel<PanelModel>().UpdateLayer();
        }
    }

    /// <summary>
    /// m_timeClick accumulates frame time toward the next one-second refresh of this clock text.
    /// </summary>
    Text m_txtLocalTime;
    float m_timeClick = 0f;
}
