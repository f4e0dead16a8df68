/*
 * Runs the hall screen, which shows the player's head, name, rank, VIP badge, currency counters,
 * team strip and reward buff card, and also hosts the login form with server selection. Init
 * caches child objects by path and InitEvent wires clicks and dispatcher events. OnShow then reads
 * its bool parameters to decide whether to start the login flow or open the main panels. Login
 * goes through LoadServerList, which downloads and filters the server list into
 * GlobalConfig.serverlist, refreshes the chosen server through UpdateServerView and then chains
 * LoginCore to connect. Static state ties these steps together and also feeds the guide start in
 * BeginGuide: m_firstTimeLoad, the cached server list text, the selected server and the recent
 * server ids kept in PlayerPrefs.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System;

public class PanelHall : BasePanel
{
    //headIcon
    private Image m_imgHead;
    /// <summary>
    /// Head frame overlay. It is hidden when head_frame_id is 0 and is refreshed both by UpdateView
    /// and by Toc_player_equip_frame_head_data.
    /// </summary>
    private Image m_imgBound;
    //姓名
    private Text m_txtName;
    /// <summary>
    /// Added as a component at Init time on "head/rankLevel". UpdateView feeds it the player's
    /// honor value.
    /// </summary>
    private RankLevel m_rankLevel;
    //金币
    private Text m_gold;
    //符文点？
    private Text m_runechip;
    /// <summary>
    /// Parent object of the rune chip counter. Its name "RuneChip" is what OnCoinPress switches on,
    /// and the ui_rune_show_rune_chip event toggles it through ShowRuneChip.
    /// </summary>
    private GameObject runechipObj;
    //钻石+
    private Text m_diamond;
    /// <summary>
    /// The object names "Diamond", "Cash" and "Gold" on these holders are matched by OnCoinPress,
    /// so renaming them in the prefab changes which item the tip shows.
    /// </summary>
    private GameObject diamondObj;
    //卡券？
    private Text m_cash;
    private GameObject cashObj;
    //金币？
    private GameObject coinObj;
    private GameObject m_btnSetting;

    /// <summary>
    /// Root of the login form. It is shown while the player is not logged in, and hidden on login
    /// success or while LoginVerify shows the logining indicator instead.
    /// </summary>
    private GameObject m_goSimulateLogin;
    /// <summary>
    /// Only read by LoginCore when the SDK is disabled. In that case its text becomes
    /// SdkManager.m_userName and is saved under AccountKey after a successful connect.
    /// </summary>
    private InputField m_inputAccount;
    private Button m_btnLogin;
    private Button m_btnServerlist;
    /// <summary>
    /// Shows the "name" field of m_selectedData, written by UpdateServerView.
    /// </summary>
    private Text m_txtServerName;
    /// <summary>
    /// Indicator shown by LoginVerify while connecting. LoginVerify, OnLoginError and OnLoginSucess
    /// switch it off again.
    /// </summary>
    private GameObject m_goLogining;

    /// <summary>拖拽目标点</summary>
    private GameObject m_dropTarget;
    /// <summary>队长标识</summary>
    private GameObject m_leaderIcon;
    /// <summary>战队界面</summary>
    private DataGrid m_dataGrid;
    /// <summary>
    /// Static, so the last initialised PanelHall owns it. OnDropClick hides it together with the
    /// drop list.
    /// </summary>
    public static GameObject m_dropTargetPanel;

    /// <summary>战队磁铁 每个头像拖拽的界面 和热区 含有ItemRenderTeammate ScrollRectZoomSingle脚本</summary>
    public static GameObject m_addTeammate;

    /// <summary>战队界面：无队伍超链接</summary>
    private ItemDropInfo[] m_myOpArr;
    /// <summary>战队界面：有队伍超链接</summary>
    private ItemDropInfo[] m_myOpInTeam;

    /// <summary>
    /// Static flag. InitEvent clears it after the first wiring and OnLoginSucess sets it again.
    /// BeginGuide and the hot-event check in OnLoginSucess only act while it is true.
    /// </summary>
    public static bool m_firstTimeLoad = true;
    /// <summary>
    /// Last downloaded server list text, kept so that ReloadServerList can re-parse it when called
    /// without an argument.
    /// </summary>
    private static string m_serverListText;
    /// <summary>
    /// Currently chosen server entry. It is passed to PanelServerList, replaced through the
    /// ui_login_server_change event, and read by LoginCore for host, port, id, name, open and msg.
    /// </summary>
    private CDict m_selectedData;

    /// <summary>
    /// Static id of the teammate last selected in the team grid, written by curSelectItem.
    /// </summary>
    public static long m_selectTeammateId;
    public Text m_level;

    //Buff Card 【
    private GameObject m_buffCard;
    /// <summary>
    /// Backgrounds of the short buff label and of the expanded buff text. UpdateRewardCard scales
    /// them from the text sizes.
    /// </summary>
    private Image m_buffBg;
    private Text m_buffText;

    /// <summary>
    /// Expanded buff description. It is toggled by clicking the card and forced closed in every
    /// OnShow.
    /// </summary>
    private GameObject m_buffContent;
    private Image m_buffcontentBg;
    private Text m_buffTextContent;
    //Buff Card 】
    //set bubble
    public GameObject m_setbubble;

    //vip
    public GameObject m_vip;
    /// <summary>
    /// Shows m_player.vip_level as a number, while m_vip is hidden for level 0.
    /// </summary>
    public Text m_viplevel;


    public PanelHall()
    {
        // The prefab path and the preload list are registered here so the base panel can load the
        // prefab and the listed panels before Init runs.
        SetPanelPrefabPath("UI/Hall/PanelHall");
        AddPreLoadRes("UI/Hall/PanelHall", EResType.UI);
        AddPreLoadPanel<PanelMain2>();
        AddPreLoadPanel<PanelModel>();
        AddPreLoadPanel<PanelMatchingTips>();
        AddPreLoadPanel<PanelInviteTip>();
        AddPreLoadPanel<PanelTip>();
        AddPreLoadPanel<PanelTv>();
        AddPreLoadPanel<PanelMiniTip>();
    }


    public override void Init()
    {
        // Every lookup below relies on the prefab containing these exact child paths. A missing
        // path makes Find return null and the following call throw.
        m_imgHead = m_tran.Find("head/imgHead").GetComponent<Image>();

        //VIP
        m_vip = m_tran.Find("head/vip").gameObject;
        m_viplevel = m_tran.Find("head/vip/Text").GetComponent<Text>();

        m_dropTarget = m_tran.Find("head/imgHead/dropTarget").gameObject;
        m_leaderIcon = m_tran.Find("head/imgHead/leader").gameObject;
        m_dropTargetPanel = m_tran.Find("dropTargetPanel").gameObject;
        m_txtName = m_tran.Find("head/txtName").GetComponent<Text>();
        // RankLevel, InputFieldFix and DataGrid are added at runtime rather than being expected on
        // the prefab.
        m_rankLevel = m_tran.Find("head/rankLevel").gameObject.AddComponent<RankLevel>();

        m_gold = m_tran.Find("Gold/Num").GetComponent<Text>();
        m_diamond = m_tran.Find("Diamond/Num").GetComponent<Text>();
        m_cash = m_tran.Find("Cash/Num").GetComponent<Text>();
        m_runechip = m_tran.Find("moneyObj/RuneChip/Num").GetComponent<Text>();
        runechipObj = m_tran.Find("moneyObj/RuneChip").gameObject;
        diamondObj = m_tran.Find("Diamond").gameObject;
        cashObj = m_tran.Find("Cash").gameObject;
        coinObj = m_tran.Find("Gold").gameObject;

        m_btnSetting = m_tran.Find("Setting").gameObject;

        m_goSimulateLogin = m_tran.Find("simulateLogin").gameObject;
        m_btnLogin = m_tran.Find("simulateLogin/btnLogin").GetComponent<Button>();
        m_btnServerlist = m_tran.Find("simulateLogin/btnServerlist").GetComponent<Button>();
        m_txtServerName = m_tran.Find("simulateLogin/btnServerlist/Text").GetComponent<Text>();
        m_inputAccount = m_tran.Find("simulateLogin/inputAccount").GetComponent<InputField>();
        m_inputAccount.gameObject.AddComponent<InputFieldFix>();

        m_goLogining = m_tran.Find("logining").gameObject;

        m_addTeammate = m_tran.Find("content/imgAdd").gameObject;
        m_dataGrid = m_tran.Find("content").gameObject.AddComponent<DataGrid>();
        // The "teammateHead" child is the template each grid cell is built from, rendered by
        // ItemRenderTeammate.
        m_dataGrid.SetItemRender(m_tran.Find("content/teammateHead").gameObject, typeof(ItemRenderTeammate));

        m_level = m_tran.Find("head/Level").GetComponent<Text>();


        m_buffCard = m_tran.Find("buffCard").gameObject;
        m_buffBg = m_tran.Find("buffCard/content").GetComponent<Image>();
        m_buffText = m_tran.Find("buffCard/content/buffText").GetComponent<Text>();
        m_buffContent = m_tran.Find("buffCard/contentBuff").gameObject;
        m_buffcontentBg = m_tran.Find("buffCard/contentBuff").GetComponent<Image>();
        m_buffTextContent = m_tran.Find("buffCard/contentBuff/buffText").GetComponent<Text>();

        //set bubble
        m_setbubble = m_tran.Find("Setting/bubble").gameObject;
        m_imgBound = m_tran.Find("head/bound").GetComponent<Image>();

        // Builds the drop list option arrays that OnHeadClick uses, so it has to run before any
        // head click can happen.
        InitDropList();

        GameNetManager.singleton.Init();

    }

    /// <summary>
    /// Static entry for the new-player guide. It is called from OnLoginSucess, and only while
    /// m_firstTimeLoad is true and the guide is not finished.
    /// </summary>
    public static void BeginGuide()
    {
        if (Driver.m_platform == EnumPlatform.web)
        {
            // On web builds the current state is written through Logger.Error, presumably so it
            // shows up in that platform's log.
            Logger.Error("m_firstTimeLoad:" + m_firstTimeLoad + ">>>GlobalConfig.clientValue.guideChapterName:" + GlobalConfig.clientValue.guideChapterName);
        }

        if (m_firstTimeLoad)
        {
            if (!GuideManager.IsGuideFinish())
            {
                string guideChapterName = GlobalConfig.clientValue.guideChapterName;
                // An empty saved chapter name means no guide progress has been stored yet.
                if (guideChapterName == "")
                {
                    if (Driver.isMobilePlatform)
                        UIManager.PopPanel<PanelGuideAsk>(null, true, null, false, LayerType.Guide, false, 0.91f); //弹出选择框，选择是否开启新手选择框
                    else
                    {
                        GuideManager.StartChapterName("Guide");
                        GlobalConfig.clientValue.guideChapterName = "Guide";
                        GlobalConfig.SaveClientValue("guideChapterName");
                        Logger.Log("保存指引进度：{0}", GlobalConfig.clientValue.guideChapterName);
                    }
                }
                else
                {
                    // A stored chapter name resumes the guide from that chapter without asking.
                    GuideManager.StartChapterName(guideChapterName); 
                }
            }
        } 

    }
    public override void InitEvent()
    {
        // Clicking anywhere on the head block opens the career info panel. The head image itself
        // has its own handler, OnHeadClick.
        m_tran.Find("head").SetOnClickListener((target, eventData) =>
        {
            UIManager.PopPanel<PanelCareerInfo>(null, false, null, true, LayerType.POP, false, 0.5f); //职业信息
        });

        m_btnSetting.SetOnClickListener((target, eventData) =>
        {
            UIManager.PopPanel<PanelSetting>();
        });

        UGUIClickHandler.Get(m_btnLogin.gameObject, "voice_11").SetOnClickListener((target, eventData) =>
        {
            // The login button and the login_platform_complete event both end in LoginVerify,
            // which loads the server list and then runs LoginCore.
            LoginVerify();
        });

        m_btnServerlist.SetOnClickListener((target, eventData) =>
        {
            // The current selection is passed in so the list can mark it. A new choice comes back
            // through the ui_login_server_change event handled by UpdateServerView.
            UIManager.PopPanel<PanelServerList>(new object[] { m_selectedData },true, null, false, LayerType.Chat);
        });

        m_addTeammate.SetOnClickListener((target, eventData) =>
        {
            // Opens the friend list to invite players and hides this button.
            Teammate(); //磁铁 拖拽邀请战队（无队）
        });

        m_imgHead.gameObject.SetOnClickListener(OnHeadClick);
        m_dropTargetPanel.SetOnClickListener(OnDropClick);

        // Diamond, Cash, Gold and RuneChip all share OnCoinPress for long presses. Only Cash and
        // Gold also react to a plain click.
        LongPressButton.Get(diamondObj).SetLongPressListener(OnCoinPress);
        LongPressButton.Get(cashObj).SetLongPressListener(OnCoinPress);
        LongPressButton.Get(cashObj).SetClickListener((target, data) =>
        {
            // The recharge panel opens unless SdkManager.m_fnpidraw is 274. When it is 274, the
            // panel opens only if the channel name ends with "_cz".
            if (SdkManager.m_fnpidraw != 274 || SdkManager.fn_channelName.EndsWith("_cz"))
                UIManager.PopPanel<PanelRecharge>(null, false, null, false, LayerType.POP, false, 0.5f);
        });
        LongPressButton.Get(coinObj).SetLongPressListener(OnCoinPress);
        LongPressButton.Get(coinObj).SetClickListener((target, data) =>
        {
            // The parameter "ToggleGetGold" is passed to the mission panel on open.
            UIManager.ShowPanel<PanelMissionAndAchieve>(new object[] { "ToggleGetGold" });
        });
        LongPressButton.Get(runechipObj).SetLongPressListener(OnCoinPress);

        m_dataGrid.onItemSelected += curSelectItem;

        // Dispatcher events keep the panel in sync. Player, mission and icon changes redraw
        // through UpdateView, team events go to the team handlers, and the login events drive the
        // form.
        AddEventListener("login_sucess", OnLoginSucess);
        AddEventListener<CDict>("ui_login_server_change", UpdateServerView);
        AddEventListener("mainplayer_info_change", UpdateView);
        AddEventListener("proxy_daily_mission_data_updated", UpdateView);
        AddEventListener("login_platform_complete", LoginVerify);
        AddEventListener("login_platform_error", OnLoginError);
        AddEventListener("ui_role_icon_changed", UpdateView);

        AddEventListener("ui_team_info_change", UpdateTeamView);
        AddEventListener("ui_team_leave", UpdateTeamLeave);
        AddEventListener<bool>("ui_rune_show_rune_chip", ShowRuneChip);

        //VIP
        AddEventListener("mainplayer_vip_lvl_change", UpdateVip);
        AddEventListener("mainplayer_vip_lvl_recover", RecoVip);
        AddEventListener("player_has_used_setting", UpdateSettingBubble);

        // Cleared after the first event wiring. OnLoginSucess sets it back to true before
        // BeginGuide reads it.
        if (m_firstTimeLoad) 
        {
            m_firstTimeLoad = false; 
        }

        m_tran.Find("buffCard/content").SetOnClickListener((target, eventData) =>
        {
            // Clicking the short buff label toggles the detailed buff text.
            ExtendFuncHelper.TrySetActive(m_buffContent, !m_buffContent.activeSelf);
        });

    }

    private void UpdateSettingBubble()
    {
        // Hides the settings hint bubble for the rest of this view. OnShow and OnLoginSucess
        // decide its visibility from the PlayerPrefs key "player_has_used_setting".
        m_setbubble.TrySetActive(false);
    }

    private void UpdateVip()
    {
        // Looks up the VIP config line for the new level and shows the level-up panel. RecoVip
        // does the same with the recover panel.
        ConfigVipLine vipline = ConfigManager.GetConfig<ConfigVip>().GetLine(m_player.vip_level);
        UIManager.PopPanel<PanelVipLvlUp>(new object[] { vipline }, true, null, false, LayerType.Tip, false, 0.5f);
        m_vip.TrySetActive(m_player.vip_level != 0);
        m_viplevel.text = m_player.vip_level.ToString();
    }
    private void RecoVip()
    {
        ConfigVipLine vipline = ConfigManager.GetConfig<ConfigVip>().GetLine(m_player.vip_level);
        UIManager.PopPanel<PanelVipLvlRec>(new object[] { vipline }, true, null, false, LayerType.Tip, false, 0.5f);
        m_vip.TrySetActive(m_player.vip_level != 0);
        m_viplevel.text = m_player.vip_level.ToString();
    }

    /// <summary>
    /// 点一下显示货币说明，松开后关闭
    /// </summary>
    private void OnCoinPress(GameObject target, PointerEventData data, bool isPress)
    {
        // Release (isPress false) only calls ShowMiniTipPanel with no data and returns.
        if (!isPress)
        {
            UIManager.ShowMiniTipPanel();
            return;
        }

        ConfigItemLine item;
        // The pressed object's name picks the item whose DispName and Desc fill the tip. Any
        // unknown name falls back to the same item id as RuneChip.
        switch (target.name)
        {
            case "Diamond":
                item = ItemDataManager.GetItem(5003);
                break;
            case "Gold":
                item = ItemDataManager.GetItem(5002);
                break;
            case "Cash":
                item = ItemDataManager.GetItem(5010);
                break;
            case "RuneChip":
                item = ItemDataManager.GetItem(5008);
                break;
            default:
                item = ItemDataManager.GetItem(5008);
                break;
        }

        Vector3 mData = data.position;
        // The pointer's screen position is turned into a world point through the UI camera at z 0,
        // so the tip appears under the finger.
        Vector3 position = UIManager.m_uiCamera.ScreenToWorldPoint(new Vector3(mData.x, mData.y, 0));
        UIManager.ShowMiniTipPanel(new MiniTipsData() { name = item.DispName, dec = item.Desc }, position);
    }

    private void Teammate() //磁铁 拖拽邀请战队
    {
        // Other panels are closed before the friend list opens. For PanelCorpsMatch, CancelReady
        // is called first so the ready state is withdrawn before hiding.
        if (UIManager.IsOpen<PanelCorpsMatch>())
        {
            UIManager.GetPanel<PanelCorpsMatch>().CancelReady();
            UIManager.HidePanel<PanelCorpsMatch>();
        }
        if (UIManager.IsOpen<PanelCareerInfo>())
        {
            UIManager.HidePanel<PanelCareerInfo>();
        }
        if (UIManager.IsOpen<PanelTeamHall>())
        {
            UIManager.HidePanel<PanelTeamHall>();
        }
        UIManager.ShowPanel<PanelFriend>(null, true);
        // Update keeps this button hidden for as long as PanelFriend stays open.
        m_addTeammate.TrySetActive(false);
    }

    private void InitDropList()
    {
        //---------自己 有没有队伍
        m_myOpArr = new ItemDropInfo[] { new ItemDropInfo() { type = "OPERATION", subtype = "LOOKUP", label = "View Career" } };
        // m_myOpInTeam adds a "Leave" option with subtype QUIT_TEAM. OnOpListItemSelected acts on
        // these subtypes.
        m_myOpInTeam = new ItemDropInfo[] { new ItemDropInfo() { type = "OPERATION", subtype = "LOOKUP", label = "View Career" }, new ItemDropInfo() { type = "OPERATION", subtype = "QUIT_TEAM", label = "Leave" } };
    }

    private void OnHeadClick(GameObject target, PointerEventData data)
    {
        // Inside a team, the head click opens the option list anchored at m_dropTarget. Outside a
        // team, it requests the player's own profile by uid through FriendModel.
        if (TeamModel.EnteredTeam())
        {
            UIManager.ShowDropList(m_myOpInTeam, (obj) => OnOpListItemSelected(obj), UIManager.GetPanel<PanelHall>().transform, m_dropTarget, 100f, 25f, UIManager.DropListPattern.Ex);
        }
        else
        {
            FriendModel.GetViewPlayerById(m_player.m_uid);
        }
    }

    private void OnDropClick(GameObject target, PointerEventData eventData)
    {
        // The full-screen drop target panel acts as a click catcher: a click on it closes the
        // option list and hides the panel.
        UIManager.HideDropList();
        m_dropTargetPanel.TrySetActive(false);
    }

    private void curSelectItem(object data)
    {
        // Items that are not ItemRenderTeamInfo, including null, leave m_selectTeammateId
        // unchanged.
        var selectTemp = data as ItemRenderTeamInfo;
        if (selectTemp != null)
        {
            m_selectTeammateId = selectTemp.playerId;
        }
    }

    private void OnOpListItemSelected(ItemDropInfo data)
    {
        // Subtypes other than LOOKUP and QUIT_TEAM are ignored.
        if (data == null) return;
        if (data.subtype == "LOOKUP") //icon
        {
            UIManager.PopPanel<PanelCareerInfo>(null, false, null, true, LayerType.POP, false, 0.5f);
        }
        else if (data.subtype == "QUIT_TEAM") //leave
        {
            // Sends the leave request with an empty message.
            NetManager.Send(new tos_team_leave() { msg = "" });
        }
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnShow()
    {
        // Parameters are read by position as bools: [0] show the login flow, [1] open the server
        // list, [2] log in at once, [3] a login is already in progress. Missing trailing entries
        // count as false, and a non-bool value makes the cast throw.
        if (HasParams(1))
        {
            bool show = (bool)m_params[0];
            bool showAccount = false;
            bool alwaysShowAccount = false;
            bool isLogining = false;
            if (m_params.Length > 1)
            {
                showAccount = (bool)m_params[1];
            }
            if (showAccount)
            {
                // The server list panel is popped before the login form is set up below.
                UIManager.PopPanel<PanelServerList>(new object[] { m_selectedData }, true, null, false, LayerType.Chat);
            }

            if (m_params.Length > 2)
            {
                alwaysShowAccount = (bool)m_params[2];
            }

            if (m_params.Length>3)
            {
                isLogining = (bool)m_params[3];
            }

            // show false skips login entirely. In that case the else branch opens PanelModel as
            // root and shows PanelMain2.
            if (show)
            {
                // Without an SDK the account comes from PlayerPrefs under AccountKey. If nothing
                // is stored yet, a new GUID is used, so each fresh install gets its own account
                // name.
                if (!SdkManager.Enable)
                {
                    SdkManager.m_userName = PlayerPrefs.GetString(AccountKey);
                    if (string.IsNullOrEmpty(SdkManager.m_userName))
                    {
                        SdkManager.m_userName = Guid.NewGuid().ToString();
                    }
                    m_inputAccount.text = SdkManager.m_userName;
                    m_goSimulateLogin.TrySetActive(true);
                    m_inputAccount.gameObject.TrySetActive(true);
                    m_btnServerlist.gameObject.TrySetActive(true);
                    // Only refreshes the server list and the selected server view. No login is
                    // chained here, so the user has to press the login button.
                    Driver.singleton.StartCoroutine(LoadServerList(UpdateServerView));
                    //更新背景音乐
                    AudioManager.PlayBgMusic("login_bgm");
                }
                else
                {
                    // With the SDK on, a debug server list or an explicit account request shows
                    // the form with the server button but without the account field.
                    if (Global.useDebugServerlistUrl || showAccount)
                    {
                        m_goSimulateLogin.TrySetActive(true);
                        m_inputAccount.gameObject.TrySetActive(false);
                        m_btnServerlist.gameObject.TrySetActive(true);
                        Driver.singleton.StartCoroutine(LoadServerList(UpdateServerView));
                        //更新背景音乐
                        AudioManager.PlayBgMusic("login_bgm");
                    }
                    else
                    {
                        // These visibility calls end with the form shown, the server button shown
                        // and the account field hidden.
                        m_inputAccount.gameObject.TrySetActive(false);
                        m_btnServerlist.gameObject.TrySetActive(false);

                        m_goSimulateLogin.TrySetActive(true);
                        m_btnServerlist.gameObject.TrySetActive(true);
                        m_inputAccount.gameObject.TrySetActive(false);
                        Driver.singleton.StartCoroutine(LoadServerList(UpdateServerView));
                        // On these platforms a successful SDK login chains a second list load with
                        // LoginCore, so login continues without a click. Otherwise
                        // SdkManager.Login is started unless parameter [3] says a login is already
                        // running.
                        if (SdkManager.m_fnpidraw == 274 || Application.isEditor || SdkManager.HaiwaiJmEnabled)
                        {
                            if (SdkManager.IsSdkLoginSuccess())
                            {
                                Driver.singleton.StartCoroutine(LoadServerList(UpdateServerView, LoginCore));
                            }
                            else
                            {
                                if (!isLogining)
                                {
                                    SdkManager.Login();
                                }
                            }
                        }
                        else
                        {
                            // On other platforms the form stays visible and login is chained only
                            // if the SDK login already succeeded.
                            m_goSimulateLogin.TrySetActive(true);
                            m_goLogining.TrySetActive(false);
                            if (SdkManager.IsSdkLoginSuccess())
                            {
                                Driver.singleton.StartCoroutine(LoadServerList(UpdateServerView, LoginCore));
                            }
                        }
                        //更新背景音乐
                        AudioManager.PlayBgMusic("login_bgm");
                    }
                }

                // The address mapping is fetched every time the login flow is shown, independent
                // of the server list.
                Driver.singleton.StartCoroutine(LoadAddressMapping());
            }

            if (alwaysShowAccount)
            {
                // Auto reconnect is switched off before logging in straight away.
                NetManager.SetAutoReconnect(false);
                LoginVerify();
            }
        }
        else
        {
            UIManager.PopRootPanel<PanelModel>();
            UIManager.ShowPanel<PanelMain2>();
        }
        //更新玩家数据
        UpdateView();
        UpdateTeamView();

        UpdateRewardCard();

        // The bubble stays visible until the setting key has any value in PlayerPrefs.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("player_has_used_setting")))
        {
            m_setbubble.TrySetActive(true);
        }
        else
        {
            m_setbubble.TrySetActive(false);
        }
        //close buffContent
        m_buffContent.TrySetActive(false);
        checkOpenPanelNewHandSignIn();

    }

    public override void Update()
    {
        // The add-teammate button is hidden while the friend panel is open and shown when the
        // player has no team. In a team it is only hidden at 5 or more players; below that its
        // state is left as it was.
        if (UIManager.IsOpen<PanelFriend>())
        {
            m_addTeammate.TrySetActive(false);
        }
        else if (TeamModel.EnteredTeam())
        {
            if (TeamModel.GetCurrentTeam().players.Length >= 5)
            {
                m_addTeammate.TrySetActive(false);
            }
        }
        else
        {
            m_addTeammate.TrySetActive(true);
        }
        // The buff card is re-evaluated on every Update call, so it appears or disappears as soon
        // as the reward buff string changes.
        UpdateRewardCard();
    }

    private void UpdateView()
    {
        // Nothing is drawn before a player object exists, for example while the login form is
        // still up.
        if (m_player == null)
            return;
        if (!string.IsNullOrEmpty(m_player.name))
        {
            m_txtName.text = m_player.name;
        }
        else
        {
            //只执行一次，容错处理
            string showName = m_player.GetShowName();
            m_player.UpdatePlayerNickName(showName);
            m_txtName.text = m_player.name;
        }

        m_rankLevel.Show(m_player.honor, false);
        m_imgHead.SetSprite(ResourceManager.LoadRoleIcon(m_player.icon));
        // The frame sprite is loaded from the "Common2" atlas by the config line's Icon, even when
        // the frame object is hidden for id 0.
        m_imgBound.gameObject.TrySetActive(m_player.head_frame_id != 0);
        ConfigRoleIconBoxLine HeadFramePath = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(m_player.head_frame_id);
        m_imgBound.SetSprite(ResourceManager.LoadSprite("Common2", HeadFramePath.Icon));

        //VIP
        m_vip.TrySetActive(m_player.vip_level != 0);
        m_viplevel.text = m_player.vip_level.ToString();


        m_gold.text = m_player.coin.ToString();
        m_diamond.text = m_player.diamond.ToString();
        m_cash.text = m_player.vounch.ToString();
        m_runechip.text = m_player.rune_chip.ToString();

        // Shown here unconditionally, then corrected by Update on its next run when the friend
        // panel is open or the team is full.
        m_addTeammate.TrySetActive(true);

        // Example: level 12 is shown as "Lv.12".
        m_level.text = string.Format("Lv.{0}", m_player.level);
    }

    /// <summary>
    /// 更新战队界面
    /// </summary>
    public void UpdateTeamView()
    {
        // The grid lists teammates other than the local player, and the leader icon on the own
        // head shows whether the local player leads.
        bool selfIsLeader = false;

        if (!TeamModel.EnteredTeam())
        {
            m_dataGrid.Data = new object[0];
            m_leaderIcon.gameObject.TrySetActive(false);
            return;
        }

        // Leadership is decided by comparing the local uid with the team's leader id.
        selfIsLeader = m_player.m_uid == TeamModel.GetCurrentTeam().leader;
        m_leaderIcon.gameObject.TrySetActive(selfIsLeader);

        // A team with only the local player shows an empty grid.
        if (TeamModel.GetCurrentTeam().players.Length == 1)
        {
            m_dataGrid.Data = new object[0];
            return;
        }

        int index = 0;
        // The array leaves one slot out for the local player, so the player must appear exactly
        // once in players. Example: 3 players with self at index 1 gives an array of 2, filled
        // from indices 0 and 2.
        ItemRenderTeamInfo[] array = new ItemRenderTeamInfo[TeamModel.GetCurrentTeam().players.Length - 1];
        for (int i = 0; i < array.Length + 1; i++)
        {
            p_team_player_info data = TeamModel.GetCurrentTeam().players[i];
            ItemRenderTeamInfo temp = new ItemRenderTeamInfo()
            {
                head = data.icon,
                honor = data.honor,
                playerId = data.id,
                isSelf = m_player.m_uid == data.id,
                isLeader = data.id == TeamModel.GetCurrentTeam().leader,
                selfIsLeader = selfIsLeader,
                name = data.name,
                nick = data.nick_name,
                sex = data.sex,
                icon = data.icon,
                level = data.level,
            };

            // Entries are still built for the local player, but only other players are stored, in
            // team order.
            if (m_player.m_uid != data.id)
            {
                array[index] = temp;
                index++;
            }
        }

        m_dataGrid.Data = array;
        index = 0;
    }

    public void UpdateTeamLeave()
    {
        // Clears the grid and the leader icon without reading TeamModel.
        m_dataGrid.Data = new object[0];
        m_leaderIcon.gameObject.TrySetActive(false);
    }

    public void ShowRuneChip(bool isShow)
    {
        // Shows or hides the rune chip counter, driven by the ui_rune_show_rune_chip event.
        runechipObj.SetActive(isShow);
    }

    public void ShowDiamonds(bool isShow)
    {
        diamondObj.SetActive(isShow);
    }

    private void Toc_team_info(toc_team_info data)
    {
        UpdateView();
    }

    private void Toc_player_notice(toc_player_notice data)
    {
        // Only notices of type 2 are passed to the TV ticker. Other types are ignored here.
        if (data.type == 2)
        {
            UIManager.ShowTv(data.msg);
        }
    }

    private static void Toc_player_view_player(toc_player_view_player data)
    {
        // Profiles are not opened during a battle.
        if (UIManager.IsBattle())
            return;
        PanelPlayerInfo temp = UIManager.PopPanel<PanelPlayerInfo>(new object[] { data });
        // If the panel returned by PopPanel is already open, OnShow is called on it again so it
        // reads the new data.
        if (temp.IsOpen())
        {
            temp.OnShow();
        }
    }

    private void Toc_player_set_icon(toc_player_set_icon data)
    {
        // Reloads the head from m_player.icon rather than from the message, so the player object
        // must already hold the new icon.
        m_imgHead.SetSprite(ResourceManager.LoadRoleIcon(m_player.icon));
    }

    private static void Toc_player_reconnect_match(toc_player_reconnect_match proto)
    {
        // Both match replies simply close the reconnect prompt shown by Toc_player_match_state.
        UIManager.HideTipPanel();
    }

    private static void Toc_player_giveup_match(toc_player_giveup_match proto)
    {
        UIManager.HideTipPanel();
    }

    private static void Toc_player_match_state(toc_player_match_state proto) //游戏中 重连返回大厅的时候
    {
        // When a match is still running after a reconnect, the tip offers "Give up", which sends
        // tos_player_giveup_match, or "Reconnect", which sends tos_player_reconnect_match. is_kick
        // chooses the message, and the tip is marked to survive scene loads.
        if (proto.is_gaming)
        {
            UIManager.ShowTipPanel(proto.is_kick ? "You haven't operated for a long time. You have been kicked out of the match by the system. Please reconnect and pay attention to your manners." : "You quitted midway. Please connect again.", () => { NetManager.Send(new tos_player_giveup_match()); }, () => { NetManager.Send(new tos_player_reconnect_match()); }, false, true, "Give up", "Reconnect", 0f, 0, "Reconnect").DontDestroyOnLoad = true;
        }
        else
        {
            // Outside a match any open tip panel is closed.
            UIManager.HideTipPanel();
        }
    }

    void LoginVerify()
    {
        // Both branches load the server list with LoginCore chained. This branch hides the form
        // behind the logining indicator, while the other keeps the form visible.
        if (SdkManager.m_fnpidraw == 274 || Application.isEditor || SdkManager.HaiwaiJmEnabled)
        {
            m_goSimulateLogin.TrySetActive(false);
            m_goLogining.TrySetActive(true);

            Driver.singleton.StartCoroutine(LoadServerList(UpdateServerView, LoginCore));
        }
        else
        {
            m_goSimulateLogin.TrySetActive(true);
            m_goLogining.TrySetActive(false);
            Driver.singleton.StartCoroutine(LoadServerList(UpdateServerView, LoginCore)); //默认选择按服务器,如果第一个登陆了返回新的数据
            //更新背景音乐
            AudioManager.PlayBgMusic("login_bgm");
            //ios版本在发送的时候，这边不知道detail.signExtendInfo==null.试一下hack
            if (Driver.m_platform == EnumPlatform.ios)
            {
                // On iOS the SDK account check is run as well.
                SdkManager.CheckAccount();
            }
        }
    }
    void OnLoginSucess()
    {
        UpdateView();
        // Set before BeginGuide and the hot-event check below, both of which read it.
        m_firstTimeLoad = true;
        m_goSimulateLogin.TrySetActive(false);
        m_goLogining.TrySetActive(false);

        // On the first login on a device, the default battle control layout is written to
        // PlayerPrefs and dispatched as the user layout. SaveToPlayerPrefs sets
        // "has_set_battle_ui2", so this block runs once.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("has_set_battle_ui2")))
        {
            ConfigBattleUIControlPos temp = ConfigManager.GetConfig<ConfigBattleUIControlPos>();
            ConfigBattleUIControlPos my_temp = ScriptableObject.CreateInstance<ConfigBattleUIControlPos>();
            my_temp.Load(temp);
            SaveToPlayerPrefs();
            GameDispatcher.Dispatch<ConfigBattleUIControlPos>("ui_user_define_control_pos", temp);
        }

        if (string.IsNullOrEmpty(PlayerPrefs.GetString("player_has_used_setting")))
        {
            m_setbubble.TrySetActive(true);
        }
        else
        {
            m_setbubble.TrySetActive(false);
        }
        
        // 设置参数
        SetUserParamValueByKey("HoldHand", 1f);

        //引导。编辑器环境下，如果不显式创建引导角色，不加载
        if (!Application.isEditor || UIGmPanel.m_editorGuide)
        {
            // In the editor the guide runs only when UIGmPanel.m_editorGuide is set. Before this,
            // the "HoldHand" battle parameter is set to 1 on every login.
            BeginGuide();
        }

        //由于引导中涉及到弹窗，此处的热更判断要放到最后
        if ((Application.isEditor && !UIGmPanel.m_editorGuide) || (m_firstTimeLoad && GuideManager.IsGuideFinish()))
        {
            // The hot-event panel opens in the editor without a guide, or when the guide is
            // already finished.
            PanelEventHot.Show();
        }
        // Each login also asks the server for the season reward.
        NetManager.Send(new tos_player_season_reward());
        //ios版本加个hack
        if (Driver.m_platform == EnumPlatform.ios)
        {
            SdkManager.CheckAccount();
        }
    }

    private void Toc_player_equip_frame_head_data(toc_player_equip_frame_head_data data)
    {
        // Same frame logic as UpdateView, but driven by the frame id carried in the message.
        m_imgBound.gameObject.TrySetActive(data.id!=0);
        ConfigRoleIconBoxLine HeadFramePath = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(data.id);
        m_imgBound.SetSprite(ResourceManager.LoadSprite("Common2",HeadFramePath.Icon)); 
    }

    void SaveToPlayerPrefs()
    {
        // A copy of the battle control config is exported to JSON, URL-escaped and saved under
        // "user_set_battle_ui_pos_03". The "has_set_battle_ui2" flag is saved alongside it, and
        // only its emptiness is checked.
        ConfigBattleUIControlPos my = ScriptableObject.CreateInstance<ConfigBattleUIControlPos>();
        ConfigBattleUIControlPos temp = ConfigManager.GetConfig<ConfigBattleUIControlPos>();
        my.Load(temp);
        string jsonString = my.Export();
        PlayerPrefs.SetString("user_set_battle_ui_pos_03", WWW.EscapeURL(jsonString));
        PlayerPrefs.SetString("has_set_battle_ui2", WWW.EscapeURL("true"));
        PlayerPrefs.Save();
    }

    void OnLoginError()
    {
        // Brings the form back and hides the logining indicator so the user can retry.
        m_goSimulateLogin.TrySetActive(true);
        m_goLogining.TrySetActive(false);
        //更新背景音乐

        AudioManager.PlayBgMusic("login_bgm");
    }


    /// <summary>
    /// Connects to m_selectedData and records the login. It runs as the callback after
    /// LoadServerList, so the server list and selection are already refreshed.
    /// </summary>
    void LoginCore()
    {
        if (!SdkManager.Enable)
        {
            // Without an SDK, the typed account name is used.
            SdkManager.m_userName = m_inputAccount.text;
        }

        var config = m_selectedData;
        Action retryAction = null;

        // A missing selection or an empty host shows a tip whose retry reloads the server list,
        // then resets the form.
        if (config == null || string.IsNullOrEmpty(config.Str("host", ""))) 
        {
            string tipStr = "Server address is null. Please try to select another server."; //服务器地址为空
            if (retryAction == null) retryAction = () => { Driver.singleton.StartCoroutine(LoadServerList(UpdateServerView)); };
            UIManager.ShowTipPanel(tipStr, retryAction, null, true);
            OnLoginError();
            return;
        }

        // SDK未登录成功，首先走sdk登录
        if (SdkManager.Enable && !SdkManager.IsSdkLoginSuccess())
        {
            // On PC with an SDK that has not logged in, a quit tip is shown. SdkManager.Login is
            // called and the form reset on every platform.
            if (Driver.m_platform == EnumPlatform.pc)
            {
                UIManager.ShowTipPanel("Please quit and log in again \n SDK:" + SdkManager.Enable, Application.Quit, null, false, false, "Quit");
            }

            SdkManager.Login();
            OnLoginError();
            return;
        }

        //打印点击服务器log
        if (SdkManager.Enable) 
        {
            SdkManager.ClickEnterGameLog();
        }
        // A server whose "open" flag is false is never contacted and is treated as result 4.
        // Otherwise the code comes from ConnectToServer.ConnectServer, where 0 means connected.
        int result = !config.Bool("open", false) ? 4 : ConnectToServer.ConnectServer(config);
        if (result == 0)
        {
            SdkManager.m_serverId = config.Str("id", "");
            SdkManager.m_serverName = config.Str("name", "");

            //登陆验证
            ConnectToServer.LoginVerify();
            PlayerPrefs.SetString(AccountKey, SdkManager.m_userName);
            
            //记录当前这个服务器为最近登陆的服务器
            List<string> recentServerIdList = new List<string>();
            // The chosen id moves to the front of the comma list without duplicates. Example:
            // stored "3,7,5" and login to 5 gives "5,3,7"; login to 9 gives "9,3,7,5".
            string recentServerIdStr = PlayerPrefs.GetString(RecentServerIdListKey);
            if (!string.IsNullOrEmpty(recentServerIdStr))
            {
                string[] recentServerIdArr = recentServerIdStr.Split(',');
                recentServerIdList = new List<string>(recentServerIdArr);
            }
            recentServerIdList.Remove(config.Str("id", ""));         //去掉以前的，拿到最上层
            recentServerIdList.Insert(0, config.Str("id", ""));
            GlobalConfig.recentServerIdList = recentServerIdList.ToArray();

            PlayerPrefs.SetString(RecentServerIdListKey, string.Join(",", GlobalConfig.recentServerIdList));
            PlayerPrefs.Save();

            // The same list is handed to the SDK when it supports storing the recent server.
            if (SdkManager.IsSupportFunction("GetRecentLoginServer"))
            {
                SdkManager.SetRecentLoginServer(string.Join(",", GlobalConfig.recentServerIdList));
            }

        }
        else
        {
            // Results 1 and 5 are logged under code 1106 with host and port, then the queue mask
            // is shown and the form reset.
            if (result == 1 || result == 5)
            {
                if (result == 1)
                {
                    Driver.SendLogServer(1106, "响应包超时或未收到 Host:{0} Port:{1}", config.Str("host", ""), config.Str("port", ""));
                }
                else if (result == 5)
                {
                    Driver.SendLogServer(1106, "响应包被拒绝 Host:{0} Port:{1}", config.Str("host", ""), config.Str("port", ""));
                }
                Driver.singleton.ShowQueueMask();
                OnLoginError();
            }
            else if (result == 4)
            {
                //执行此处，不用再发重连。收到消息会return。
                UIManager.ShowTipPanel(string.IsNullOrEmpty(config.Str("msg", "")) ? GlobalConfig.defalutMsg : config.Str("msg", ""));
                OnLoginError();
                // If a queue mask is showing, its flag is cleared and the mask hidden, so a closed
                // server or a failure does not leave it up.
                if (Driver.singleton.m_showQueueMask)
                {
                    Driver.singleton.m_showQueueMask = false;
                    UIManager.HideMask();
                }
            }
            else
            {
                OnLoginError();
                if (Driver.singleton.m_showQueueMask)
                {
                    Driver.singleton.m_showQueueMask = false;
                    UIManager.HideMask();
                }
                if (result == 2)
                {
                    // Server id 997 gets a fixed opening-hours message instead of the network
                    // failure text.
                    if (config.Int("id", 0) == 997)
                    {
                        UIManager.ShowTipPanel("Trial Server opens at: 10:00-11:30am, 3:00-5:00pm on weekdays");
                    }
                    else
                    {
                        UIManager.ShowTipPanel("Failed to connect. Please double check the network and try to log in again.");
                    }

                    // NetManager's recorded error type decides which of the two socket failures is
                    // logged under code 1105.
                    if (NetManager.GetConnectErrorType() == NetManager.ConnectErrorType.CreatSocket)    //创建socket时错误
                    {
                        Driver.SendLogServer(1105, "创建Socket失败 Host:{0} Port:{1}", config.Str("host", ""), config.Str("port", ""));
                    }
                    else if (NetManager.GetConnectErrorType() == NetManager.ConnectErrorType.ConnectServer)  //连接服务器时错误
                    {
                        Driver.SendLogServer(1105, "连接Socket超时 Host:{0} Port:{1}", config.Str("host", ""), config.Str("port", ""));
                    }
                }
                else if (result == 3)
                {
                    // Result 3 shows the same empty-address tip with a server list reload as
                    // retry.
                    string tipStr = "Server address is null. Please try to select another server.";
                    if (retryAction == null) retryAction = () => { Driver.singleton.StartCoroutine(LoadServerList(UpdateServerView)); };
                    UIManager.ShowTipPanel(tipStr, retryAction, null, true);
                }
                else
                {
                    UIManager.ShowTipPanel("Failed to connect to the server.");
                }
            }
        }
    }

    //页面加载数据
    public static IEnumerator LoadServerList(Action<CDict> updateView, Action callBack = null)
    {
        // The URL is rebuilt from GetServerListUrl on each call. The WWW request is awaited by the
        // coroutine, which must run on a MonoBehaviour such as Driver.singleton.
        WWW www = new WWW(GetServerListUrl());
        yield return www;
        Debug.Log("服务器列表地址：" + www.url);
        if (string.IsNullOrEmpty(www.error))
        {
            // The downloaded bytes are decoded as UTF-8 and parsed by ReloadServerList into
            // GlobalConfig.serverlist.
            ReloadServerList(Util.GetUTF8String(www.bytes));

            // Recent ids come from PlayerPrefs first. Only if nothing is stored there are they
            // taken from the SDK when it supports GetRecentLoginServer.
            string recentServerIdStr = PlayerPrefs.GetString(RecentServerIdListKey);
            if (!string.IsNullOrEmpty(recentServerIdStr))
            {
                GlobalConfig.recentServerIdList = recentServerIdStr.Split(',');
            }
            else if (SdkManager.Enable && SdkManager.IsSupportFunction("GetRecentLoginServer") && !string.IsNullOrEmpty(SdkManager.GetRecentLoginServer()))
            {
                GlobalConfig.recentServerIdList = SdkManager.GetRecentLoginServer().Split(',');
            }
            // updateView gets null so it keeps or re-derives the current selection. callBack,
            // usually LoginCore, runs only after a successful load.
            updateView(null);
            if (callBack != null) callBack();
        }
        else
        {
            Logger.Error(www.error);

            string tipStr = "Failed to load server list";
            // The retry reloads with the same view update but without the callback, so a login has
            // to be started again afterwards.
            Action retryAction = () => { Driver.singleton.StartCoroutine(LoadServerList(updateView)); };
            UIManager.ShowTipPanel(tipStr, retryAction, null, false, false, "Retry");
            // 发送报错日志
            try
            {
                // For the failure log the host is resolved by DNS, and every address is joined
                // with ";" into the 1104 log. Any exception here is logged under 1104 with its
                // stack trace instead.
                string serverlistUrl = GetServerListUrl();
                Uri uri = new Uri(serverlistUrl);
                string hostName = uri.Host;
                IPAddress[] hosts = Dns.GetHostAddresses(hostName);// 域名解析

                string[] ips = new string[hosts.Length];
                for (int i = 0; i < ips.Length; i++)
                {
                    ips[i] = hosts[i].ToString();
                }
                // 请求serverlist错误
                Driver.SendLogServer(1104, string.Format("服务器列表加载失败{0}，域名{1}解析为{2}，{3}", serverlistUrl, hostName, string.Join(";", ips), www.error));

            }
            catch(Exception e)
            {
                // 请求serverlist解析域名发生错误
                Driver.SendLogServer(1104, "解析地址{0}出错:\n{1}", GetServerListUrl(), StackTraceUtility.ExtractStringFromException(e));
            }

        }
        // Disposed on both the success and the failure path.
        www.Dispose();
    }

    static void ReloadServerList(string text = null)
    {
        if (text != null)
        {
            m_serverListText = text;
        }
        // A null argument re-parses the cached text. An empty cache leaves GlobalConfig untouched.
        if (string.IsNullOrEmpty(m_serverListText)) return;
        CDict data = CJsonHelper.LoadCDict(m_serverListText);
        GlobalConfig.defalutMsg = data.Str("defalutMsg", "");
        GlobalConfig.defalutId = data.Ary<int>("defalutId");

        //按平台筛选列表
        CDict[] serverArr = data.Ary<CDict>("servers");
        List<CDict> newListserver = new List<CDict>();
        for (int i = 0; i < serverArr.Length; i++)
        {
            CDict itemData = serverArr[i];
            // Entries with id 0 or a missing id are dropped, so id 0 never matches a real server
            // later.
            if (itemData.Int("id", 0) == 0)
                continue;

            bool isIn = false;
            int[] platList = itemData.Ary<int>("platList");
            // A missing or empty platList shows the server on every platform. Otherwise
            // SdkManager.PlatformForLogin must be in the list.
            if (platList == null || platList.Length == 0)
            {
                isIn = true;
            }
            else
            {
                //遍历这个对象可以显示的平台
                for (int j = 0; j < platList.Length; j++)
                {
                    if (platList[j] == SdkManager.PlatformForLogin)
                    {
                        isIn = true;
                        break;
                    }
                }
            }

            // When the platform enum value is 0 and m_fngid equals the literal in the condition,
            // ids from 1000 to 1199 are skipped.
            if ((int)Driver.m_platform == 0)
            {
                int itemDataid = itemData.Int("id", 0);
                if (SdkManager.m_fngid == "YOUR_FN_GAME_ID" && itemDataid >= 1000 && itemDataid < 1200)
                    continue;
            }
            if (isIn)
            {
                newListserver.Add(itemData);
            }
        }
        
        // Replaces the previous filtered list as a whole.
        GlobalConfig.serverlist = newListserver.ToArray();
    }


    /// <summary>
    /// 更新服务器相关界面显示
    /// </summary>
    void UpdateServerView(CDict data = null)
    {
        // Does nothing until a non-empty server list exists.
        if (GlobalConfig.serverlist == null || GlobalConfig.serverlist.Length == 0)
            return;

        // A server passed in through ui_login_server_change wins. With null, the current choice is
        // kept, or the last login server is picked if there is none.
        if (data != null)
        {
            m_selectedData = data;
        }
        else if (m_selectedData == null) //默认选择最后登陆的服务器
        {
            m_selectedData = GetLastLoginServerConfig();
        }

        // If the chosen id is no longer in the filtered list, for example after a reload, the
        // choice falls back to the last login server. That call never returns null here because
        // the list is non-empty.
        bool removeSeletedData = true;
        for (int i = 0; i < GlobalConfig.serverlist.Length; i++)
        {
            if (GlobalConfig.serverlist[i].Int("id", 0) == m_selectedData.Int("id", 0))
            {
                removeSeletedData = false;
                break;
            }
        }

        if (removeSeletedData)
        {
            m_selectedData = GetLastLoginServerConfig();
        }

        // Swaps the selection for the entry with the same id from the current list, so fields such
        // as host or open come from the latest download.
        UpdateCurrentServerConfig(ref m_selectedData);

        if (m_selectedData != null)
        {
            m_txtServerName.text = m_selectedData.Str("name", "");
        }
    }


    /// <summary>
    /// cdict==null,从playerprefs中并从这些服务器中查找最近登陆过的服务器信息
    /// </summary>
    /// <returns></returns>
    CDict GetLastLoginServerConfig()
    {
        // Picks the server to preselect from recent ids, default ids or the SDK's last server, and
        // falls back to the last entry in the list.
        var serverlist = GlobalConfig.serverlist;
        if (serverlist == null || serverlist.Length == 0)
            return null;
        CDict config = null;
        // Used when a platform server id or recent ids exist. The first recent id wins, and with
        // no recent ids the target is 0, which never matches.
        if (!string.IsNullOrEmpty(SdkManager.m_platform_server_id) ||
            (GlobalConfig.recentServerIdList != null && GlobalConfig.recentServerIdList.Length > 0))
        {
            // The first recent id is parsed with int.Parse, so a stored id must be numeric.
            int recentServerId = (GlobalConfig.recentServerIdList != null && GlobalConfig.recentServerIdList.Length > 0) ? int.Parse(GlobalConfig.recentServerIdList[0]) : 0;
            for (int i = 0; i < serverlist.Length; i++)
            {
                var serverInfo = serverlist[i];
                if (serverInfo.Int("id", 0) == recentServerId)
                {
                    config = serverInfo;
                    break;
                }
            }

            // If the recent id is not in the list, the first id from GlobalConfig.defalutId that
            // exists in the list is used.
            if (config == null)
            {
                int[] defaultIdArr = GlobalConfig.defalutId;
                for (int i = 0; i < defaultIdArr.Length; i++)
                {
                    bool isExist = false;
                    for (int j = 0; j < serverlist.Length; j++)
                    {
                        var serverInfo = serverlist[j];
                        if (serverInfo.Int("id", 0) == defaultIdArr[i])
                        {
                            config = serverInfo;
                            isExist = true;
                            break;
                        }
                    }
                    if (isExist)
                        break;
                }
            }
        }
        else if (!string.IsNullOrEmpty(SdkManager.server_last_login))
        {
            // Otherwise the SDK's last server is used. An unparsable value becomes 0 and matches
            // nothing.
            int lastServerId = 0;
            int.TryParse(SdkManager.server_last_login, out lastServerId);
            for (int i = 0; i < serverlist.Length; i++)
            {
                var serverInfo = serverlist[i];
                if (serverInfo.Int("id", 0) == lastServerId)
                {
                    config = serverInfo;
                    break;
                }
            }
        }
        // Example: with no match and a list of ids 1, 2 and 3, server 3 is returned.
        return config ?? serverlist[serverlist.Length - 1];
    }



    /// <summary>
    /// cdict 服务器信息
    /// </summary>
    /// <param name="config"></param>
    void UpdateCurrentServerConfig(ref CDict config)
    {
        if (GlobalConfig.serverlist == null || GlobalConfig.serverlist.Length == 0)
            return;
        for (int i = 0; i < GlobalConfig.serverlist.Length; i++)
        {
            CDict item = GlobalConfig.serverlist[i];
            // Matching is by id only. If no entry matches, config is left as it was.
            if (item.Int("id", 0) == config.Int("id", 0))
            {
                config = item;
                return;
            }
        }
    }

    /// <summary>
    /// Downloads the address mapping into GlobalConfig.addressMapping. Both network and parse
    /// failures are logged under code 1103 and leave the previous mapping in place.
    /// </summary>
    IEnumerator LoadAddressMapping()
    {
        WWW www = new WWW(GetAddressMappingUrl());
        yield return www;
        Debug.Log("映射列表地址：" + www.url);
        if (string.IsNullOrEmpty(www.error))
        {
            try
            {
                GlobalConfig.addressMapping = CJsonHelper.LoadCDict(Util.GetUTF8String(www.bytes));
            }
            catch (Exception e)
            {
                Driver.SendLogServer(1103, e.Message);
            }
        }
        else
        {
            Driver.SendLogServer(1103, www.error);
        }
        www.Dispose();
    }

    /// <summary>
    /// Builds the server list URL from ResourceManager.UpdateUrl and a file name chosen by the
    /// debug flag, version checks and editor mode, then adds a query string.
    /// </summary>
    public static string GetServerListUrl()
    {
        // 默认地址
        string serverListUrl = ResourceManager.UpdateUrl + "serverlist.txt";
        // The debug list overrides the version rules below.
        if (Global.useDebugServerlistUrl)
        {
            serverListUrl = ResourceManager.UpdateUrl + "serverlistTest.txt";
        }
        else
        {
            // 内网测试
            if (Driver.m_hasInnerServerlist)
            {
                // The inner list returns at once with neither the editor override nor the query
                // suffix.
                return ResourceManager.serverRootPath + "serverlist.txt";
            }
            //VersionCheck命中的Dictionary先会保存到UDB代码里面，点击登陆的时候在从UDB里面取出来。
            Dictionary<string, string> serverlistDict = null;
            // Version check results are read from Global.Dic, where they are stored as string
            // dictionaries mapping app version to list file name.
            if (Global.Dic.ContainsKey("VersionCheckServerlistDic"))
            {
                serverlistDict = Global.Dic["VersionCheckServerlistDic"] as Dictionary<string, string>;
            }

            // Part-by-part version compare: an app version above the current one gets a version-specific
            // list, or serverlistCheck.txt.
            if (CompareVersion(Global.appVersion, Global.currentVersion) > 0)
            {
                // Example: app "2.1.0" against current "2.0.5" compares above, so the file mapped
                // to "2.1.0" is used if it is non-empty, else serverlistCheck.txt.
                if (serverlistDict != null && serverlistDict.ContainsKey(Global.appVersion) && !string.IsNullOrEmpty(serverlistDict[Global.appVersion]))
                {
                    serverListUrl = ResourceManager.UpdateUrl + serverlistDict[Global.appVersion];
                }
                else
                {
                    // 未配置对应版本的serverlist时，使用serverlistCheck配置
                    serverListUrl = ResourceManager.UpdateUrl + "serverlistCheck.txt";
                }
            }
            else
            {
                // At or below the current version, a version-specific file is only chosen when
                // VersionCheckDic contains the app version. Otherwise the default serverlist.txt
                // stays.
                Dictionary<string, string> hasVersionUrlDict = null;
                if (Global.Dic.ContainsKey("VersionCheckDic"))
                {
                    hasVersionUrlDict = Global.Dic["VersionCheckDic"] as Dictionary<string, string>;
                }
                // 判断命中了热更版本地址，serverlist新增，命中hotId序列返回自定制serverlist文件
                if (hasVersionUrlDict != null && hasVersionUrlDict.ContainsKey(Global.appVersion))
                {
                    if (serverlistDict != null && serverlistDict.ContainsKey(Global.appVersion) && !string.IsNullOrEmpty(serverlistDict[Global.appVersion]))
                    {
                        serverListUrl = ResourceManager.UpdateUrl + serverlistDict[Global.appVersion];
                    }
                    else
                    {
                        // 未配置对应版本的serverlist时，使用serverlistCheck配置
                        serverListUrl = ResourceManager.UpdateUrl + "serverlistCheck.txt";
                    }
                }
            }
        }

        // The editor always reads a local file from the project's serverlist folder.
        if (Application.isEditor)
        {
            serverListUrl = "file://" + Application.dataPath + "/serverlist/serverlistInner.txt";
        }

        //国内需要加日期查询条件，server后台不支持Head,不缓存变化过快的下载文件(原先1分钟，当前修改为24小时)
        serverListUrl += "?id=" + (DateTime.Now.AddDays(1).ToUniversalTime().Ticks / 10000000);
        // The suffix added above is DateTime ticks divided by 10,000,000, which is whole seconds
        // on the tick scale, taken one day ahead in UTC. The query value therefore changes between
        // calls made a second or more apart.
        return serverListUrl;
    }

    /// <summary>
    /// Compares dot-separated versions part by part. Numeric parts compare as numbers, any other
    /// part compares ordinally, and missing parts count as "0". Examples: "1.10" against "1.9" is
    /// positive, "1.2" against "1.2.0" is 0, and null is treated as "".
    /// </summary>
    internal static int CompareVersion(string a, string b)
    {
        string[] pa = (a ?? "").Split('.');
        string[] pb = (b ?? "").Split('.');
        for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
        {
            string sa = i < pa.Length ? pa[i] : "0";
            string sb = i < pb.Length ? pb[i] : "0";
            long na, nb;
            // Both parts must parse as longs for a numeric comparison. Otherwise "10" against "9a"
            // falls back to ordinal order.
            int c = long.TryParse(sa, out na) && long.TryParse(sb, out nb) ? na.CompareTo(nb) : string.Compare(sa, sb, StringComparison.Ordinal);
            if (c != 0) return c;
        }
        return 0;
    }

    /// <summary>
    /// Same layout as GetServerListUrl without any version rules: the default file, or a local file
    /// in the editor.
    /// </summary>
    static string GetAddressMappingUrl()
    {
        string addressMappingUrl = ResourceManager.UpdateUrl + "addressMapping.txt";
        if (Application.isEditor)
        {
            addressMappingUrl = "file://" + Application.dataPath + "/serverlist/addressMapping.txt";
        }

        //国内需要加日期查询条件，server后台不支持Head,不缓存变化过快的下载文件(原先1分钟，当前修改为24小时)
        addressMappingUrl += "?id=" + (DateTime.Now.AddDays(1).ToUniversalTime().Ticks / 10000000);
        // Carries the same one-day-ahead seconds suffix as the server list URL.
        return addressMappingUrl;
    }

    /// <summary>
    /// In the editor the key includes the working directory, so separate project copies on one
    /// machine keep separate saved accounts.
    /// </summary>
    static string AccountKey
    {
        get
        {
            if (Application.isEditor)
            {
                return "account_" + Directory.GetCurrentDirectory();
            }
            return "account";
        }
    }

    /// <summary>
    /// Uses the same per-directory scheme as AccountKey for the comma-separated recent server ids.
    /// </summary>
    static string RecentServerIdListKey
    {
        get
        {
            if (Application.isEditor)
            {
                return "recentServerIdList_" + Directory.GetCurrentDirectory();
            }
            return "recentServerIdList";
        }
    }

    /// <summary>
    /// Loads a copy of the battle parameter config, takes the current values from
    /// GlobalBattleParams.SaveArray, finds the key's index and sets the new value.
    /// </summary>
    void SetUserParamValueByKey(string key, float newValue)
    {
        Dictionary<string, int> keyToIndex = new Dictionary<string, int>();
        ConfigBattleParamSetting myConfig = ScriptableObject.CreateInstance<ConfigBattleParamSetting>();
        ConfigBattleParamSetting configConfig = ConfigManager.GetConfig<ConfigBattleParamSetting>();
        myConfig.Load(configConfig);
        //这边的deepclone影响老的参数保存
        myConfig.m_dataArr = GlobalBattleParams.singleton.SaveArray();
        // Keys are mapped to their array positions. A repeated key keeps its last position.
        this.BuildKeyToIndex(myConfig, keyToIndex);
        // The key must exist in the config, since the dictionary indexer throws otherwise.
        int index = keyToIndex[key];
        if (index>=myConfig.m_dataArr.Length)
        {
            return;
        }
        ConfigBattleParamSettingLine newConfig = myConfig.m_dataArr[index];
        newConfig.value = newValue;
        // The value is written to the copied line and also pushed to GlobalBattleParams under the
        // same key.
        GlobalBattleParams.singleton.SetBattleParam(key, newValue);
    }

    private void BuildKeyToIndex(ConfigBattleParamSetting source, Dictionary<string, int> to)
    {
        for (int i = 0; i < source.m_dataArr.Length; i++)
        {
            to[source.m_dataArr[i].Key] = i;
        }
    }

    /// <summary>
    /// Hides the card when there is no reward buff name. Otherwise it fills the short label and the
    /// detail text and sizes both backgrounds from their texts.
    /// </summary>
    public void UpdateRewardCard()
    {
        string buff = ItemDataManager.GetRewardBuffNameString();
        if (string.IsNullOrEmpty(buff))
        {
            m_buffCard.TrySetActive(false);
            return;
        }

        m_buffCard.TrySetActive(true);
        m_buffText.text = buff;
        m_buffTextContent.text = ItemDataManager.GetRewardBuffString();

        // Widths scale by 222/183 and heights by 22/19.3. Example: a 183 by 19.3 text gives a 222
        // by 22 background, and a 366 wide text gives 444.
        m_buffBg.rectTransform.sizeDelta = new Vector2(m_buffText.rectTransform.sizeDelta.x / 183 * 222, m_buffText.rectTransform.sizeDelta.y / 19.3f * 22);
        m_buffcontentBg.rectTransform.sizeDelta = new Vector2(m_buffTextContent.rectTransform.sizeDelta.x / 183 * 222, m_buffTextContent.rectTransform.sizeDelta.y / 19.3f * 22);
    }

    private void checkOpenPanelNewHandSignIn()
    {
        // Called at the end of every OnShow. The sign-in data manager decides whether its panel
        // opens.
        SignInDataMgr.checkOpenUI();
    }

}
