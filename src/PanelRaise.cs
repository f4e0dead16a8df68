/*
 * End-of-match settlement screen built from a toc_fight_end_settle passed as the first panel
 * parameter. Init finds the widgets and creates an evaluate view and a personal data view. OnShow
 * fills in the result, survival time and map name, and sets the buttons depending on whether the
 * client is reconnecting. Update then counts down from the rule's praise plus settlement time and
 * switches to the personal data view once the praise time has passed. The private Toc_ methods
 * apply like, reward and end-of-match team replies to the views and team widgets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class PanelRaise : BasePanel
{
    /// <summary>
    /// Cleared in OnHide, in OnDestroy and once the countdown in Update drops below zero.
    /// </summary>
    internal static toc_fight_end_settle cache_fight_end_settle = null;
    internal static int cache_old_lvl = 0;
    internal static int cache_old_exp = 0;

    /// <summary>
    /// Static copy of the latest reward reply, so ShowPersonDataView can still apply a reward that
    /// arrived while the evaluate view was up.
    /// </summary>
    internal static toc_fight_end_settle_reward expinfo;

    public PanelRaise()
    {
        SetPanelPrefabPath("UI/Raise/PanelRaise");

        AddPreLoadRes("UI/Raise/PanelRaise", EResType.UI);
        AddPreLoadRes("Atlas/Raise", EResType.Atlas);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
        AddPreLoadRes("Atlas/Score", EResType.Atlas);
        AddPreLoadRes("Atlas/Share", EResType.Atlas);
    }
    Button btn_LeaveGame;
    Button btn_Share;
    Button btn_NextPage;
    Text txt_NextGameCd;
    Button btn_Add;
    Button btn_Sub;
    Toggle tog_Score2;
    Toggle tog_Score1;
    Toggle tog_Score0;
    Text txt_Result;
    Text txt_Time;
    Text txt_MapName;
    Text txt_teamNum;
    Image img_topBg;
    Image img_result;
    GameObject m_createTeam;
    GameObject m_sureCreateTeam;
    GameObject m_cancelCreateTeam;
    Image m_imgCreateTeam;

    UIEffect effect;
    readonly int MAX_WAITING_TIME = 25;
    /// <summary>
    /// Seconds spent on the evaluate view before the personal view appears; OnShow overwrites it
    /// with the rule's praise time.
    /// </summary>
    float CHANGE_NEXT_VIEW_TIME = 15.0f;
    EvaluateView evaluateView;
    public PersonalDataView personalDataView;

    /// <summary>
    /// World positions of two markers that bound the area captured for sharing.
    /// </summary>
    Vector3 captureLeft;
    Vector3 captureRight;
    GameObject m_shareTitle;
    GameObject m_shareQRCode;
    toc_fight_end_settle toc;

    public override void Init()
    {
        btn_LeaveGame = m_tran.Find("Top/LeaveGame").GetComponent<Button>();
        btn_LeaveGame.gameObject.TrySetActive(false);
        btn_Share = m_tran.Find("Top/btnShare").GetComponent<Button>();
        btn_Share.gameObject.TrySetActive(false);
        btn_NextPage = m_tran.Find("Center/EvaluateView/NextPage").GetComponent<Button>();
        txt_NextGameCd = m_tran.Find("Top/NextGameCd").GetComponent<Text>();
        tog_Score2 = m_tran.Find("Top/GameAppraise/AppraiseGroup/Score2").GetComponent<Toggle>();
        tog_Score1 = m_tran.Find("Top/GameAppraise/AppraiseGroup/Score1").GetComponent<Toggle>();
        tog_Score0 = m_tran.Find("Top/GameAppraise/AppraiseGroup/Score0").GetComponent<Toggle>();
        txt_Result = m_tran.Find("Top/Result").GetComponent<Text>();
        img_result = m_tran.Find("Top/Result/Image").GetComponent<Image>();
        img_topBg = m_tran.Find("Top/bg").GetComponent<Image>();
        txt_Time = m_tran.Find("Top/TimeTip/Time").GetComponent<Text>();
        txt_MapName = m_tran.Find("Top/MapName").GetComponent<Text>();
        btn_Add = m_tran.Find("Top/GameAppraise/AppraiseGroup/Add").GetComponent<Button>();
        btn_Sub = m_tran.Find("Top/GameAppraise/AppraiseGroup/Sub").GetComponent<Button>();

        m_createTeam = m_tran.Find("Top/CreateTeam").gameObject;
        m_sureCreateTeam = m_tran.Find("Top/CreateTeam/Sure").gameObject;
        m_cancelCreateTeam = m_tran.Find("Top/CreateTeam/Cancel").gameObject;
        m_createTeam.gameObject.TrySetActive(true);
        m_sureCreateTeam.gameObject.TrySetActive(true);
        m_cancelCreateTeam.gameObject.TrySetActive(false);
        txt_teamNum = m_tran.Find("Top/CreateTeam/Text").GetComponent<Text>();
        m_imgCreateTeam = m_tran.Find("Top/CreateTeam/Bg").GetComponent<Image>();

        evaluateView = new EvaluateView(m_tran.Find("Center/EvaluateView").gameObject);
        personalDataView = new PersonalDataView(m_tran.Find("Center/PersonalDataView"));

        captureLeft = m_tran.Find("ShareObj/captureLeft").position;
        captureRight = m_tran.Find("ShareObj/captureRight").position;
        m_shareTitle = m_tran.Find("ShareObj/title").gameObject;
        m_shareQRCode = m_tran.Find("ShareObj/imgCode").gameObject;

        // The settlement data is read here, so the params must be set before Init; later methods
        // return early or skip work while toc is null.
        if (null != m_params && m_params.Length > 0)
        {
            toc = m_params[0] as toc_fight_end_settle;
        }
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(btn_LeaveGame.gameObject).onPointerClick += OnClickLeave;
        UGUIClickHandler.Get(btn_Share.gameObject).onPointerClick += OnClickShare;
        UGUIClickHandler.Get(btn_NextPage.gameObject).onPointerClick += OnClickNext;

        UGUIClickHandler.Get(m_sureCreateTeam).onPointerClick += OnClickTeamJoin;
        UGUIClickHandler.Get(m_cancelCreateTeam).onPointerClick += OnClickTeamCancel;

        tog_Score0.onValueChanged.AddListener(ScoreValueChange);
        tog_Score1.onValueChanged.AddListener(ScoreValueChange);
        tog_Score2.onValueChanged.AddListener(ScoreValueChange);

        // A timer box update re-runs the win box check; the listener is removed in OnDestroy.
        GameDispatcher.AddEventListener("UI_TIMER_BOX_ADD_INFO", checkOpenPanelShowWinBox);
    }
    /// <summary>
    /// Recounts all three toggles on any change, so the score is the number switched on, 0 to 3.
    /// Example: Score0 and Score1 on, Score2 off gives 2. The score is sent on every change.
    /// </summary>
    void ScoreValueChange(bool value)
    {
        curScore = 0;
        if(tog_Score0.isOn)
        {
            curScore += 1;
        }
        if (tog_Score1.isOn)
        {
            curScore += 1;
        }
        if (tog_Score2.isOn)
        {
            curScore += 1;
        }

        tos_player_end_settle_evaluate proto = new tos_player_end_settle_evaluate();
        proto.evaluate = curScore;

        NetManager.SendMessage(proto);
    }

    void OnClickNext(GameObject target, PointerEventData eventdata)
    {
        ShowPersonDataView();
    }

    /// <summary>
    /// A member who is not the leader of their current team is asked to confirm first, because
    /// joining the end-of-match team removes them from it; otherwise the request goes out at once.
    /// </summary>
    void OnClickTeamJoin(GameObject target, PointerEventData eventdata)
    {
        if(TeamModel.EnteredTeam() && TeamModel.GetCurrentTeam().leader != UserManager.UserId)
        {
            UIManager.ShowTipPanel("This action will remove you from current team. Confirm?", () =>
            {
                NetManager.SendMessage(new tos_fight_join_game_end_team());
            }, null, true, true, "Confirm", "Cancel");           
        }
        else
        {
            NetManager.SendMessage(new tos_fight_join_game_end_team());
        }
    }

    void OnClickTeamCancel(GameObject target, PointerEventData eventdata)
    {
        NetManager.SendMessage(new tos_fight_quit_game_end_team());
    }

    /// <summary>
    /// Runs only while the evaluate view is showing and the personal view is not, so Update can
    /// call it every frame and only the first call switches views. It also shows the leave button
    /// and hides share.
    /// </summary>
    void ShowPersonDataView()
    {
        if(evaluateView.IsShow() && !personalDataView.IsShow())
        {
            evaluateView.Hide();
            personalDataView.Show();
            btn_LeaveGame.gameObject.TrySetActive(true);
            btn_Share.gameObject.TrySetActive(false);

            List<ProtoDefs.SettleInfo> playerInfoList = new List<ProtoDefs.SettleInfo>();
            // Keeps only the settlement entries whose player_id equals the main role's uid.
            for (int i = 0; i < toc.info.Length; i++)
            {
                if (toc.info[i].player_id == BattleDataCenter.singleton.mainRoleData.uid)
                {
                    playerInfoList.Add(toc.info[i]);
                }
            }

            personalDataView.UpdateView(toc, playerInfoList);

            // expinfo holds the latest reward reply if one has arrived; a later one is applied by
            // Toc_fight_end_settle_reward.
            personalDataView.SettleBoardView(expinfo);
        }
    }

    void OnClickLeave(GameObject target, PointerEventData eventdata)
    {
        var proto = new tos_fight_leave();
        proto.is_kick_out = true;
        NetManager.SendMessage(proto);
    }

    void OnClickShare(GameObject target, PointerEventData eventdata)
    {
        // Sharing works only overseas; the title and QR code are switched on so they appear in the
        // capture and off again before the image is taken.
        if (SdkManager.IsOverSea)
        {
            m_shareTitle.TrySetActive(true);
            m_shareQRCode.TrySetActive(true);
            // The coroutine waits for the end of the frame so the newly activated title and code
            // are drawn before the screen is read.
            Driver.singleton.StartCoroutine(CaptureCoroutine(() =>
            {
                Vector2 local = RectTransformUtility.WorldToScreenPoint(UIManager.m_uiCamera, captureLeft);
                Vector2 local2 = RectTransformUtility.WorldToScreenPoint(UIManager.m_uiCamera, captureRight);
                SdkManager.appNSLog("OnClickShare");
                m_shareTitle.TrySetActive(false);
                m_shareQRCode.TrySetActive(false);

                // The rect takes x from the left marker, y from the right marker, and width and
                // height as absolute differences. Example: left at (100, 600), right at (900, 200)
                // gives x 100, y 200, width 800, height 400.
                string FullPath = PanelNewHeroSkinShare.DoGetCapture(local.x, local2.y, Mathf.Abs(local2.x - local.x), Mathf.Abs(local2.y - local.y));
                SdkManager.ShareToVkOrFB(FullPath, "", "", "");
            }));
        }
    }

    IEnumerator CaptureCoroutine(Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }

    public override void OnShow()
    {
        GameDispatcher.Dispatch("ui_show_raise");
        CHANGE_NEXT_VIEW_TIME = global::졶.WorldManager.singleton.GetGameRuleLine().Time_praise;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        // Keyed by the class name; both OnHide and OnDestroy remove it.
        InputController.AddForbid(typeof(PanelRaise).Name);

        // Rounded up to whole seconds. Example: praise 15 and settlement 10.5 give 26.
        max_waiting_time = Mathf.CeilToInt(global::졶.WorldManager.singleton.GetGameRuleLine().Time_praise + global::졶.WorldManager.singleton.GetGameRuleLine().Time_settlement);

        if (null == toc)
        {
            return;
        }

        passTime = 0.0f;

        // While reconnecting, the longest life_time among all entries is shown; otherwise the
        // entry of the main hero, stopping at the first match, and 0 if none matches.
        float stayTime = 0f;
        int i;
        for (i = 0; i < toc.info.Length; i++)
        {
            if(GameSvrMgr.isInReconnect)
            {
                stayTime = Mathf.Max(stayTime, toc.info[i].life_time);
            }
            else
            {
                if (toc.info[i].player_id == BattleDataCenter.singleton.heroMainID)
                {
                    stayTime = toc.info[i].life_time;
                    break;
                }
            }
           
        }
        txt_Time.text = TimeUtil.FormatTime((int)stayTime);

        // A reconnecting client gets the neutral "End" text but the victory background and word
        // art below.
        if (GameSvrMgr.isInReconnect)
        {
            txt_Result.text = "End";
        }
        else
        {
            txt_Result.text = toc.win_camp == BattleDataCenter.singleton.mainRoleData.camp ? "Victory" : "Defeat";
        }


        if (effect != null)
        {
            effect.Destroy();
            effect = null;
        }
        if (GameSvrMgr.isInReconnect || toc.win_camp == BattleDataCenter.singleton.mainRoleData.camp)
        {
            img_topBg.SetSprite( ResourceManager.LoadSprite("Raise", "bg_victory"));
            img_result.SetSprite(ResourceManager.LoadSprite("Raise", "word_victory"));
        }
        else
        {
            img_topBg.SetSprite(ResourceManager.LoadSprite("Raise", "bg_fail"));
            img_result.SetSprite(ResourceManager.LoadSprite("Raise", "word_fail"));
        }

        ConfigMapListLine config = ConfigManager.GetConfig<ConfigMapList>().GetLine(global::졶.WorldManager.singleton.GetMapId().ToString());
        txt_MapName.text = config.MapName;

        evaluateView.UpdateView(toc);

        AudioManager.PlayBgMusic("RaiseBg");
        // The game result panel is hidden once this screen is up.
        UIManager.HidePanel<PanelGameResult>();

        // While reconnecting, only the leave button is offered; Update also stops the countdown in
        // this state.
        if(GameSvrMgr.isInReconnect)
        {
            btn_LeaveGame.gameObject.TrySetActive(true);
            btn_Share.gameObject.TrySetActive(false);
            btn_NextPage.gameObject.TrySetActive(false);
            txt_NextGameCd.gameObject.TrySetActive(false);
            m_createTeam.gameObject.TrySetActive(false);
        }
        else
        {
            btn_LeaveGame.gameObject.TrySetActive(false);
            btn_Share.gameObject.TrySetActive(GlobalConfig.serverValue.share_praise_open);
            btn_NextPage.gameObject.TrySetActive(true);
            txt_NextGameCd.gameObject.TrySetActive(true);
        }

        // The end-of-match team widget is hidden in rule "room#30".
        if (global::졶.WorldManager.singleton.GetGameRule() == "room#" + 30)
        {
            m_createTeam.TrySetActive(false);
        }

        PanelTipAchieve.DoShow();
        // Checked once here and again on each timer box event.
        checkOpenPanelShowWinBox();
    }

    public override void OnHide()
    {
        cache_fight_end_settle = null;
        if (personalDataView.IsShow())
        {
            personalDataView.Hide();
        }

        InputController.RemoveForbid(typeof(PanelRaise).Name);
        
        AudioManager.StopBgMusic();
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
        // Only after a win: Random.Range(1, 100) on ints gives 1 to 99, so the rating prompt path
        // is taken in 12 of 99 cases, and the store page opens only if SdkManager.isGoComment
        // allows it. The flag is then saved to client values.
        if (null != toc && toc.win_camp == BattleDataCenter.singleton.mainRoleData.camp)
        {
            int rand = UnityEngine.Random.Range(1, 100);
            if (rand <= 12)
            {
                DataCollect.GetInstance.TrackUserClickEvent("5-Star Rating");
                if (SdkManager.isGoComment())
                {
                    SdkManager.m_logFrom = 0;
                    SdkManager.ShowStorePraiseGo();

                    GlobalConfig.clientValue.isCommentEn = true;
                    GlobalConfig.SaveClientValue("isCommentEn");
                }
            }
        }

        InputController.RemoveForbid(typeof(PanelRaise).Name);
        cache_fight_end_settle = null;
        GameDispatcher.RemoveEventListener("UI_TIMER_BOX_ADD_INFO", checkOpenPanelShowWinBox);
    }

    public override void Update()
    {
        // Without settlement data, or while reconnecting, there is no countdown and no automatic
        // switch.
        if (null == toc || GameSvrMgr.isInReconnect)
        {
            return;
        }
        passTime += Time.deltaTime;

        // Cast truncates toward zero. Example: max 25 and switch time 15 give a threshold of 10;
        // at passTime 14.01, 25 - 14.01 = 10.99 truncates to 10, and the view switches.
        int next_cd = (int)(max_waiting_time - passTime);
        if (next_cd < 0)
        {
            if (null != cache_fight_end_settle)
            {
                cache_fight_end_settle = null;
            }

            next_cd = 0;
        }

        //下一页倒计时
        txt_NextGameCd.text = next_cd.ToString();

        //显示个人数据
        if (next_cd <= max_waiting_time - CHANGE_NEXT_VIEW_TIME)
        {
            ShowPersonDataView();
            // Runs every frame once the threshold is reached; ShowPersonDataView does nothing
            // after its first switch, but the win box is hidden each time.
            UIManager.HidePanel<PanelShowWinBox>();
        }
    }

    int max_waiting_time;
    int curScore;
    float passTime;

    /// <summary>
    /// RaiseBox calls this after sending a like, so the evaluate view can record which actor was
    /// liked.
    /// </summary>
    public void SetUserHasPickLike(int actorId)
    {
        if (null != evaluateView)
        {
            evaluateView.SetUserHasPickLike(actorId);
        }
    }

    void checkOpenPanelShowWinBox()
    {
        PanelShowWinBox.checkOpen();
    }

    private void Toc_player_end_settle_evaluate(toc_player_end_settle_evaluate proto)
    {
    }

    /// <summary>
    /// Plays the click sound and passes the actor's new like count to the evaluate view.
    /// </summary>
    private void Toc_player_end_settle_like(toc_player_end_settle_like proto)
    {
        Logger.Log("点赞返回的player_id: {0}, actor: {1}, 点赞数：{2}", proto.player_id, proto.actor, proto.settle_like);

        SoundManager.Instance.PlayUISound("fps1/2D/btnClick");
        if (null != evaluateView)
        {
            evaluateView.UpdateRaise(proto.actor, proto.settle_like);
        }
    }

    /// <summary>
    /// The reply is stored statically as well as shown, so a later ShowPersonDataView can show it
    /// again.
    /// </summary>
    private void Toc_fight_end_settle_reward(toc_fight_end_settle_reward proto)
    {
        if (personalDataView != null)
        {
            expinfo = proto;
            personalDataView.SettleBoardView(proto);
        }
    }

    /// <summary>
    /// Shows current/total members and picks the Common2 sprite by whether anyone has joined. If
    /// the local user's id is in the reply, Join is swapped for Cancel.
    /// </summary>
    private void Toc_fight_join_game_end_team(toc_fight_join_game_end_team data)
    {
        if (data == null)
        {
            return;
        }
        txt_teamNum.text = data.cur_cnt.ToString() + "/" + data.total_cnt.ToString();
        m_imgCreateTeam.SetSprite(ResourceManager.LoadSprite("Common2", (data.cur_cnt > 0)? "teamAfter": "teamBefore"));
        foreach (var item in data.player_id)
        {
            if(item == UserManager.UserId)
            {
                m_sureCreateTeam.gameObject.TrySetActive(false);
                m_cancelCreateTeam.gameObject.TrySetActive(true);
            }
        }
    }

    //退出组队成功
    private void Toc_fight_quit_game_end_team(toc_fight_quit_game_end_team data)
    {
        if (data == null)
        {
            return;
        }
        txt_teamNum.text = data.cur_cnt.ToString() + "/" + data.total_cnt.ToString();
        m_imgCreateTeam.SetSprite(ResourceManager.LoadSprite("Common2", (data.cur_cnt > 0) ? "teamAfter" : "teamBefore"));
        foreach (var item in data.player_id)
        {
            if (item == UserManager.UserId)
            {
                m_sureCreateTeam.gameObject.TrySetActive(true);
                m_cancelCreateTeam.gameObject.TrySetActive(false);
            }
        }
    }

    //队伍数量改变 
    private void Toc_fight_game_end_team_player_cnt(toc_fight_game_end_team_player_cnt data)
    {
        if (data == null)
        {
            return;
        }
        txt_teamNum.text = data.cur_cnt.ToString() + "/" + data.total_cnt.ToString();
    }
}
