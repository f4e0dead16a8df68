/*
 * Builds the activity window: a tab bar groups entries by theme type, a title grid lists the
 * activities that pass the current filters, and picking an entry opens a matching child panel
 * beside it. Init locates the grid and tabs, and InitEvent wires up the close button, bubble
 * refreshes and tab changes. OnShow either jumps to a requested theme id or rebuilds the list for
 * the current tab. ShowTitle fills m_lstEventTitleData from two configuration tables, binds it to
 * the grid and opens the first entry through OnSwitchToView. HasChildPanel and UpdateBubble read
 * that same list to decide which red-dot bubbles to touch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
internal class PanelEvent : BasePanel
{
    //活动界面
    public static string VIEW_TODAY_FIRST_RECHARGE = "first_recharge";//今日首冲有礼 
    /// <summary>
    /// These view keys are compared with EventTitleData.name in OnSwitchToView and HasChildPanel.
    /// Entries whose name is a number come from theme ids instead and take the ConfigEventTheme
    /// branch.
    /// </summary>
    public static string VIEW_ACCUMULATIVE_RECHARGE = "accumulative_recharge";//累计充值有礼
    public static string VIEW_NOTICE = "bulitin";
    public static string VIEW_RECHARGE_DOUBLE_RETURN = "recharge_double_return";
    public static string VIEW_ARSENAL_FAMOUS_GUN = "arsenal_famous_gun";
    public static string VIEW_ITEM_DROP_DOUBLE = "item_drop_double";
    public static string VIEW_INTEGRAL_TIME = "integral_time";    
    public static string VIEW_RED_STAR = "redstar";
    public static string VIEW_CARNIVAL = "item_icon_double";

    public static string VIEW_LOGIN_7_DAY = "login_day";
    public static string VIEW_7_HAPPY_DAY = "integral_time2";
    public static string HALLO_WEEN = "halloween";
    public static string HALLO_WEEN1 = "halloween1";

    public static string VIEW_GUN_PROMOTE = "gun_promote"; //枪械推广

	public static string SUB_KEY = "sub_key";		//订阅账号
	public static string BIND_PHONE = "bind_phone";
	public static string FB_PRAISE = "fb_praise";	//点赞脸书主页
	public static string NEW_HAND = "new_hand";  //新手奖励
	public static string FB_SHARE_INVITE = "fb_share_invite";
	public static string BIND_ACCOUNT = "bind_account";	//绑定账号

    //界面
    public static string THEMETYPE_Wonderful = "Wonderful";
    /// <summary>
    /// These theme-type keys are the tab names registered in Init and the filter passed to
    /// GetLineByThemeType in ShowTitle.
    /// </summary>
    public static string THEMETYPE_NewPlayer = "NewPlayer";
    public static string THEMETYPE_Announcement = "Announcement";
	//公告类型枚举
    public enum ANNOUNCE_TYPE { UPDATE_BULITIN = 1, RECHARGE_DOUBLE_RETURN = 2, ARSENAL_FAMOUSE_GUN = 3 }


    /// <summary>
    /// Child panel now shown in the content area. OnSwitchToView replaces it and hides the previous
    /// one only when a different panel was opened.
    /// </summary>
    public BasePanel current_view;
    /// <summary>
    /// Name of the view last opened. It is set by ShowTitle, Toc_player_is_oldplayer and
    /// OnSwitchToView.
    /// </summary>
    string m_strViewName;

    /// <summary>
    /// Bubble objects are looked up in ShowTitle only when the matching entry exists in the list,
    /// so each stays null or stale until that happens.
    /// </summary>
    GameObject m_goTodayRechargeBubble;
    GameObject m_goAccumultiveRechargeBubble;
    GameObject m_goBindAccountBubble;
    GameObject m_goCommentBubble;
    Text m_txtAccumulative;
    /// <summary>
    /// Entries visible for the current tab, rebuilt by ShowTitle. Its order matches the grid's
    /// ItemRenders, so the same index is used for both in SwitchToView and when the first entry
    /// opens.
    /// </summary>
    List<EventTitleData> m_lstEventTitleData;
    DataGrid m_eventTitleDataGrid;
    Tabbar m_tabBar;
    /// <summary>
    /// Theme type used to filter both config tables. It starts as the first tab's name and changes
    /// in OnTabBarChange.
    /// </summary>
    string m_currentTab;


    /// <summary>
    /// Tab transforms that UpdateBubble attaches the tab-level bubbles to.
    /// </summary>
    Transform m_wonderful;
    Transform m_newer;
    
	/// <summary>
	/// Maps lower-cased theme Status text to EventTitleData.state. A status outside these four keys
	/// makes the indexer in ShowTitle throw KeyNotFoundException.
	/// </summary>
	public Dictionary<string, int> themeSatus = new Dictionary<string, int>() {{"none",0},{"hot",3},{"time",2},{"new",1}};



    /// <summary>
    /// Registers the prefab and preloads the event atlas, the panel and the title row prefab the
    /// grid renders.
    /// </summary>
    public PanelEvent()
    {
        SetPanelPrefabPath("UI/Event/PanelEvent");

        AddPreLoadRes("Atlas/Event", EResType.Atlas);
        AddPreLoadRes("UI/Event/PanelEvent", EResType.UI);
        AddPreLoadRes("UI/Event/ItemEventTitle", EResType.UI);
    }

    public override void Init()
    {
        m_lstEventTitleData = new List<EventTitleData>();

        // The grid is added at runtime, and each row is an ItemEventTitle created from the
        // preloaded row prefab.
        m_eventTitleDataGrid = m_tran.Find("title/group/content").gameObject.AddComponent<DataGrid>();
        m_eventTitleDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Event/ItemEventTitle"), typeof(ItemEventTitle));

        m_tabBar = m_tran.Find("tab").gameObject.AddComponent<Tabbar>();
        m_tabBar.AddTab(THEMETYPE_Wonderful, m_tran.Find("tab/Wonderful").GetComponent<Toggle>());
        m_tabBar.AddTab(THEMETYPE_NewPlayer, m_tran.Find("tab/NewPlayer").GetComponent<Toggle>());
        m_tabBar.AddTab(THEMETYPE_Announcement, m_tran.Find("tab/Announcement").GetComponent<Toggle>());

        // The first registered tab is the default filter until the tab bar reports a change.
        m_currentTab = m_tabBar.Tabs[0].name;

        m_wonderful = m_tran.Find("tab/Wonderful");
        m_newer = m_tran.Find("tab/NewPlayer");
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("bg/close")).onClick = OnClkClose;

        // Any "ui_bubble_change" event reruns UpdateBubble so the bubbles follow reward state.
        AddEventListener("ui_bubble_change", UpdateBubble);
        // Switching tabs rebuilds the title list for the new theme type.
        m_tabBar.onTabChange += OnTabBarChange;
    }

    /// <summary>
    /// Looks up the theme line for id v and shows its tab. It then scans the grid for rows whose
    /// data id equals v, scrolls each match to the top, turns its toggle on and opens its view. The
    /// scan finds a row only if the grid already holds rows for that theme type. There is no break,
    /// so every matching row is processed.
    /// </summary>
    internal void GoActivity(int v)
    {
        ConfigEventThemeLine line = ConfigManager.GetConfig<ConfigEventTheme>().GetLine(v);
        m_tabBar.ShowTab(line.ThemeType);
        foreach (var render in m_eventTitleDataGrid.ItemRenders)
        {
            if ((render.m_renderData as EventTitleData).id==v)
            {
                m_eventTitleDataGrid.ShowItemOnTop(render);
                render.GetComponent<Toggle>().isOn = true;
                OnSwitchToView((render.m_renderData as EventTitleData).name, render as ItemEventTitle, (render.m_renderData as EventTitleData).id);
            }
        }
    }

    /// <summary>
    /// Records the chosen theme type and rebuilds the list under it.
    /// </summary>
    void OnTabBarChange(string obj)
    {
        m_currentTab = obj;
        ShowTitle();
    }
    
    /// <summary>
    /// Refreshes the red dots. The two recharge bubbles are set only when their entries are listed.
    /// The two tab bubbles are set through BubbleManager, and every row resets its own bubble. The
    /// "422" and "423" entries drive the bind-account and comment bubbles.
    /// </summary>
    void UpdateBubble()
    {
        if (HasChildPanel(VIEW_TODAY_FIRST_RECHARGE))
        {
            ExtendFuncHelper.TrySetActive(m_goTodayRechargeBubble, RechargeGiftManager.HasTodayFirstRechargeGift());
        }

        if (HasChildPanel(VIEW_ACCUMULATIVE_RECHARGE))
        {
            ExtendFuncHelper.TrySetActive(m_goAccumultiveRechargeBubble, RechargeGiftManager.HasAccummultiveRechargeGift());
        }

        GameCore.BubbleManager.ShowBubble("NewerActBubble", m_newer, true);
        GameCore.BubbleManager.ShowBubble("NormalActBubble", m_wonderful, true);




        var itemRenders = m_eventTitleDataGrid.ItemRenders;
        foreach (ItemRender render in itemRenders)
        {
            ItemEventTitle title = render as ItemEventTitle;
            // Every row comes from the ItemEventTitle renderer set in Init, so the cast yields a
            // row for each entry.
            title.ResetBubble();
        }

        if (HasChildPanel("422"))
        {
            ExtendFuncHelper.TrySetActive(m_goBindAccountBubble, ActivityFrameDataManager.HasBindAccountReward());
        }

        if (HasChildPanel("423"))
        {
            ExtendFuncHelper.TrySetActive(m_goCommentBubble, ActivityFrameDataManager.HasCommentReward());
        }
    }

    public override void OnShow()
    {
        // The NewPlayer tab is visible only while the player counts as new.
        m_tabBar.VisibleTab("NewPlayer", ActivityFrameDataManager.newPlayerInfo_isNew);

        // With one parameter, the panel opens straight on that theme id. Without one, it rebuilds
        // the list for the current tab.
        if (HasParams(1))
        {
            // The parameter goes through ToString and int.Parse, so a non-numeric value throws
            // FormatException.
            GoActivity(int.Parse(m_params[0].ToString()));
        }
        else
        {
            ShowTitle();
        }
    }

    /// <summary>
    /// Rebuilds m_lstEventTitleData in two passes. The first pass covers ConfigEventTheme themes,
    /// shown when one of their events passes the checks. The second covers ConfigEvent lines whose
    /// title is not already listed. The method then binds the grid, finds bubble objects, opens the
    /// first entry and sends two queries.
    /// </summary>
    private void ShowTitle()
    {
        PanelSevenDayReward.firstOpen = false;
        m_lstEventTitleData.Clear();

        int n_cur_timestamp = TimeUtil.GetNowTimeStamp();
        ConfigEventTheme themeConfig = ConfigManager.GetConfig<ConfigEventTheme>();
        List<ConfigEventThemeLine> themes = themeConfig.GetLineByThemeType(m_currentTab);

        for (int m = 0; m < themes.Count; m++)
        {
            ConfigEventThemeLine theme = themes[m];
            // Themes without any event ids can never become visible, so they are skipped.
            if (theme.EventList == null || theme.EventList.Length == 0)
                continue;

            // isLoadFin ends up as the verdict of the last event examined. The loop stops at the
            // first event that sets it true, or at an explicit hide.
            bool isLoadFin = false;
            for (int k = 0, kmax = theme.EventList.Length; k < kmax; k++)
            {
                // Resetting isLoadFin for each event keeps an earlier event's false result from
                // leaking into the next one.
                isLoadFin = false;
                ConfigEventListLine line = ConfigManager.GetConfig<ConfigEventList>().GetLine(theme.EventList[k]);
                if (line != null)
                {
                    // These checks apply only to client events inside their visible window. If
                    // ServerLimit contains the current server value, the theme is shown; otherwise
                    // the loop moves to the next event. For "bind_account", the theme is hidden
                    // while bind checking is on and bindAccountState is 3 or 0.
                    if (n_cur_timestamp >= uint.Parse(line.VisibleStart) && n_cur_timestamp <= uint.Parse(line.VisibleEnd) && line.EventType == "client")
                    {
                        if (line.ServerLimit != null && line.ServerLimit.Length > 0)
                        {
                            if (line.ServerLimit.ToList().IndexOf(ActivityFrameDataManager.Template33()) == -1)
                            {
                                continue; // don't display, change to next
                            }
                            else
                            {
                                isLoadFin = true;
                                break;
                            }
                        }
                        else if (theme.DisplayType == "bind_account")
                        {
                            if (SdkManager.m_isCheckBind && (ActivityFrameDataManager.bindAccountState == 3 || ActivityFrameDataManager.bindAccountState == 0))
                            {
                                continue;
                            }
                            else
                            {
                                isLoadFin = true;
                                break;
                            }
                        }
                        else if (theme.DisplayType == "bind")
                        {
                            // A "bind" or "gone" theme is hidden at once when its flag is 1.
                            // Otherwise control falls through to the general checks below, like
                            // non-client events and client events outside their window.
                            if (ActivityFrameDataManager.hasBindAccount == 1)
                            {
                                isLoadFin = false;
                                break;
                            }
                        }
                        else if (theme.DisplayType == "gone")
                        {
                            if (ActivityFrameDataManager.hasShareType == 1)
                            {
                                isLoadFin = false;
                                break;
                            }
                        }
                        else
                        {
                            isLoadFin = true;
                            break;
                        }
                    }

                    bool hasNewPlayerFlag = false;
                    bool appearFlag = false;
                    // Events with any of these precondition keywords are judged by
                    // IsPlayerEventVisibleByPrecondition. All others pass when the current
                    // timestamp lies within VisibleStart..VisibleEnd.
                    if(line.Precondition.IndexOf("player_create_time_within_sometime") != -1 || line.Precondition.IndexOf("event_start_first_login_within_sometime") != -1 || line.Precondition.IndexOf("event_start_after_sometime") != -1) {
                        hasNewPlayerFlag = ActivityFrameDataManager.IsPlayerEventVisibleByPrecondition(line.Id);
                    } else if (n_cur_timestamp >= uint.Parse(line.VisibleStart) && n_cur_timestamp <= uint.Parse(line.VisibleEnd)) {
                        hasNewPlayerFlag = true;
                    }
                  
                    appearFlag = ActivityFrameDataManager.isEventOpen(line.Id);
                    // Combines the two flags by VisibleType. ALWAY or client events use the date
                    // flag, and TIME uses isEventOpen. DATE_AND_CONDITION needs both flags,
                    // DATE_OR_CONDITION needs either, and any other type needs existing event
                    // data. For example, date true with open false gives false for AND and true
                    // for OR.
                    if (line.VisibleType == (int)ActivityFrameDataManager.ACTIVITY_VISIBLE.ALWAY || line.EventType == "client")
                    {
                        isLoadFin = hasNewPlayerFlag;
                    }
                    else if (line.VisibleType == (int)ActivityFrameDataManager.ACTIVITY_VISIBLE.TIME)
                    {
                        isLoadFin = appearFlag;
                    }
                    else if (line.VisibleType == (int)ActivityFrameDataManager.ACTIVITY_VISIBLE.DATE_AND_CONDITION)
                    {
                          isLoadFin = hasNewPlayerFlag ? appearFlag : false;
                    }
                    else if (line.VisibleType == (int)ActivityFrameDataManager.ACTIVITY_VISIBLE.DATE_OR_CONDITION)
                    {
                        isLoadFin = hasNewPlayerFlag ? true : appearFlag;
                    }
                    else
                    {
                        isLoadFin = ActivityFrameDataManager.getEventData(line.Id) != null ? true : false;
                    }

                    // These theme ids are always hidden, and the last two only under the isEn or
                    // isHk SDK flag.
                    if (theme.ThemeId == 327 ) isLoadFin = false;
					if (theme.ThemeId == 318 ) isLoadFin = false;
                    if (SdkManager.isEn && theme.ThemeId == 60000) isLoadFin = false;
                    if (SdkManager.isHk && theme.ThemeId == 50002) isLoadFin = false;
					if (isLoadFin) break;
                }
            }

            // Platform filter: the empty branches keep the current verdict. It stays unchanged
            // when nothing is configured, when SkipPid is set but lacks the current platform, or
            // when Device is set and differs from Driver.m_platform. Otherwise the theme is hidden
            // if SkipChannel is empty or contains the current channel. Example: SkipPid lists this
            // platform, Device is empty and SkipChannel is empty, so the theme is hidden.
            if (theme.SkipPid.Length == 0 && theme.SkipChannel.Length == 0 && string.IsNullOrEmpty(theme.Device)) { }
            else if (theme.SkipPid.Length > 0 && Array.IndexOf(theme.SkipPid, SdkManager.PlatformForSeparate) == -1) { }
            else if (string.IsNullOrEmpty(theme.Device) == false && theme.Device != Driver.m_platform.ToString()) { }
            else if (theme.SkipChannel.Length == 0 || Array.IndexOf(theme.SkipChannel, SdkManager.m_fnChannelId) != -1) { isLoadFin = false; }

            if (isLoadFin)
            {
                EventTitleData titleInfo = new EventTitleData();
                titleInfo.id = theme.ThemeId;
                // The name is the theme id as text, so OnSwitchToView takes its int.TryParse
                // branch for these entries.
                titleInfo.name = ""+theme.ThemeId;
                titleInfo.title = theme.Name;
                titleInfo.state = themeSatus[theme.Status.ToLower()];
                m_lstEventTitleData.Add(titleInfo);
            }
        }

        // Second pass: ConfigEvent lines of the same tab are added unless an entry with the same
        // title text already exists or the timestamp lies outside ViewStartTime..ViewEndTime.
        ConfigEvent config = ConfigManager.GetConfig<ConfigEvent>();
        List<ConfigEventLine> lineList = config.GetLineByThemeType(m_currentTab);
        for (int j = 0; j < lineList.Count; j++)
        {
            ConfigEventLine line = lineList[j];
            int index = m_lstEventTitleData.FindIndex(x => x.title == line.Title);
            if (index <=-1 && n_cur_timestamp >= line.ViewStartTime && n_cur_timestamp <= line.ViewEndTime)
            {
                // Inside a fixed window built from two hard-coded DateTime values (both bounds
                // exclusive), the accumulative recharge entry is dropped. This applies when the
                // gift list exists and its stage is not STAGE_NEW.
                if (line.Name == VIEW_ACCUMULATIVE_RECHARGE)
                {
                    DateTime dt = new DateTime(2015, 12, 3, 23, 59, 59);
                    int newBeginTime = TimeUtil.GetTimeStamp(dt);
                    DateTime dt2 = new DateTime(2015, 12, 9, 23, 59, 59);
                    int newEndTime = TimeUtil.GetTimeStamp(dt2);
                    int serverTime = TimeUtil.GetNowTimeStamp();
                    if (serverTime > newBeginTime && serverTime < newEndTime)
                    {                        
                        if (RechargeGiftManager.m_rechargeGiftList != null && RechargeGiftManager.m_rechargeGiftList.stage != PanelAccumulativeRecharge.STAGE_NEW)
                        {
                            continue;
                        }
                    }
                }

                EventTitleData titleInfo = new EventTitleData();
                titleInfo.id = line.Id;
                titleInfo.name = line.Name;
                titleInfo.title = line.Title;
                titleInfo.state = line.State;
                m_lstEventTitleData.Add(titleInfo);
            }
        }

        // With nothing to show, the method returns before binding. The grid keeps its previous
        // rows and no view opens.
        if (m_lstEventTitleData.Count == 0)
        {
            return;
        }

        m_strViewName = m_lstEventTitleData[0].name;
        // Bubble lookups follow this assignment, so the row objects exist under
        // title/group/content. Each path uses the entry's name as the row's object name.
        m_eventTitleDataGrid.Data = m_lstEventTitleData.ToArray();

        if (HasChildPanel(VIEW_TODAY_FIRST_RECHARGE))
            m_goTodayRechargeBubble = m_tran.Find("title/group/content/first_recharge/bubble_tip").gameObject;

        if (HasChildPanel(VIEW_ACCUMULATIVE_RECHARGE))
        {
            m_goAccumultiveRechargeBubble = m_tran.Find("title/group/content/accumulative_recharge/bubble_tip").gameObject;
            m_txtAccumulative = m_tran.Find("title/group/content/accumulative_recharge/label").GetComponent<Text>();
        }


        if (HasChildPanel("422"))
        {
            m_goBindAccountBubble = m_tran.Find("title/group/content/422/bubble_tip").gameObject;
        }

        if (HasChildPanel("423"))
        {
            m_goCommentBubble = m_tran.Find("title/group/content/423/bubble_tip").gameObject;
        }


        // Row 0 of the grid and entry 0 of the list are the same activity, so the first entry is
        // selected and opened together.
        m_eventTitleDataGrid.Select(0);
        OnSwitchToView(m_lstEventTitleData[0].name, m_eventTitleDataGrid.ItemRenders[0] as ItemEventTitle, m_lstEventTitleData[0].id);

        if (HasChildPanel(VIEW_TODAY_FIRST_RECHARGE))
        {
            ExtendFuncHelper.TrySetActive(m_goTodayRechargeBubble, RechargeGiftManager.HasTodayFirstRechargeGift());
        }

        if (HasChildPanel(VIEW_ACCUMULATIVE_RECHARGE))
        {
            ExtendFuncHelper.TrySetActive(m_goAccumultiveRechargeBubble, RechargeGiftManager.HasAccummultiveRechargeGift());
            // The label text depends on whether the accumulative recharge is in its newbie stage.
            if (RechargeGiftManager.IsInAccumulativeNew())
                m_txtAccumulative.text = "Newbie's accumulated top-ups";
            else
                m_txtAccumulative.text = "Accumulated Top-up";
        }

        // UpdateBubble repeats the recharge and 422/423 settings and also refreshes the tab and
        // row bubbles.
        UpdateBubble();

        if (HasChildPanel("422"))
        {
            ExtendFuncHelper.TrySetActive(m_goBindAccountBubble, ActivityFrameDataManager.HasBindAccountReward());
        }

        if (HasChildPanel("423"))
        {
            ExtendFuncHelper.TrySetActive(m_goCommentBubble, ActivityFrameDataManager.HasCommentReward());
        }

        // Both queries are sent on every rebuild. Their replies are not handled in this class.
        NetLayer.Send(new tos_player_view_comment_guide_info());
        NetLayer.Send(new tos_player_bind_account_query_rewarded());
    }

    /// <summary>
    /// When the player is flagged as invited, removes the first entry with id 997. It then rebinds
    /// the grid and reopens the first entry. If the list is now empty, it returns without
    /// rebinding.
    /// </summary>
    void Toc_player_is_oldplayer(toc_player_is_oldplayer data)
    {
        if (data.is_invited == 1)
        {
            for (int i = 0; i < m_lstEventTitleData.Count; i++)
            {
                if (m_lstEventTitleData[i].id == 997)
                {
                    m_lstEventTitleData.RemoveAt(i);
                    break;
                }
            }
        }

        if (m_lstEventTitleData.Count == 0)
        {
            return;
        }

        m_strViewName = m_lstEventTitleData[0].name;
        m_eventTitleDataGrid.Data = m_lstEventTitleData.ToArray();
        m_eventTitleDataGrid.Select(0);
        OnSwitchToView(m_lstEventTitleData[0].name, m_eventTitleDataGrid.ItemRenders[0] as ItemEventTitle, m_lstEventTitleData[0].id);
    }

    /// <summary>
    /// Clears today's first-recharge bubble without waiting for the next bubble event.
    /// </summary>
    public void OnGetTodayFirstGift()
    {
        ExtendFuncHelper.TrySetActive(m_goTodayRechargeBubble, false);
    }

    /// <summary>
    /// Opens the first entry with the given name, selecting the grid row at the same index. An
    /// unknown name does nothing.
    /// </summary>
    public void SwitchToView(string name)
    {
        for (int i = 0; i < m_lstEventTitleData.Count; i++)
        {
            if (m_lstEventTitleData[i].name == name)
            {
                m_eventTitleDataGrid.Select(i);
                OnSwitchToView(m_lstEventTitleData[i].name, m_eventTitleDataGrid.ItemRenders[i] as ItemEventTitle, m_lstEventTitleData[i].id);
                break;
            }
        }
    }

    /// <summary>
    /// Opens the child panel for an entry and remembers it in current_view. Numeric names map to a
    /// theme line and are routed by PageType; other names match the view keys. A name that matches
    /// nothing leaves current_view unchanged, and then nothing is hidden.
    /// </summary>
    public void OnSwitchToView(string name, ItemEventTitle title, int id)
    {
        BasePanel ori = current_view;

        int act_id = 0;

        if (int.TryParse(name, out act_id))
        {
            ConfigEventThemeLine line = ConfigManager.GetConfig<ConfigEventTheme>().GetLine(act_id);
            // PageType picks the panel. List, Exchange, invite, text and guide pages receive
            // act_id; bind, sub_key, account, comment and FB praise pages receive no parameters.
            // FB_SHARE_INVITE opens nothing, and any other value falls back to
            // PanelActivityFrameGo.
            if (line.PageType == "List")
                current_view = UIManager.PopPanel<PanelActivityFrameList>(new object[] { act_id }, false, this);
            else if (line.PageType == "Exchange")
                current_view = UIManager.PopPanel<PanelExchange>(new object[] { act_id }, false, this);
            else if (line.PageType == "InviteBack")
                current_view = UIManager.PopPanel<PanelActivityFrameInviteBack>(new object[] { act_id }, false, this);
            else if (line.PageType == "InviteBind")
                current_view = UIManager.PopPanel<PanelActivityFrameInviteBind>(new object[] { act_id }, false, this);
            else if (line.PageType == "bind_phone")
                current_view = UIManager.PopPanel<PanelBindPhone>(null, false, this);
            else if (line.PageType == "sub_key")
                current_view = UIManager.PopPanel<PanelSubKeyReward>(null, false, this);
            else if (line.PageType == "LittleText")
                current_view = UIManager.PopPanel<PanelActivityFrameLittleText>(new object[] { act_id }, false, this);
            else if (line.PageType == "Guide")
                current_view = UIManager.PopPanel<PanelActivityFrameGuide>(new object[] { act_id }, false, this);
            else if (line.PageType == "BigText")
                current_view = UIManager.PopPanel<PanelActivityFrameBigText>(new object[] { act_id }, false, this);
            else if (line.PageType == "bind_account")
                current_view = UIManager.PopPanel<PanelActivityFrameBindAccount>(null, false, this);
            else if (line.PageType == "comment")
                current_view = UIManager.PopPanel<PanelActivityFrameLikeGo>(null, false, this);
            else if (line.PageType == FB_PRAISE)
                current_view = UIManager.PopPanel<PanelActivityFrameFBGo>(null, false, this, false);
			else if (line.PageType != FB_SHARE_INVITE)
                current_view = UIManager.PopPanel<PanelActivityFrameGo>(new object[] { act_id }, false, this);
        }
        else if (name == VIEW_NOTICE)
        {
            current_view = UIManager.PopPanel<PanelUpdateBulitin>(null, false, this, false);
        }
        else if (name == VIEW_ACCUMULATIVE_RECHARGE)
        {
            // Passes the cached recharge gift data so the child panel can render without its own
            // lookup.
            current_view = UIManager.PopPanel<PanelAccumulativeRecharge>(new object[] { RechargeGiftManager.m_rechargeGiftList }, false, this, false);
        }
        else if (name == VIEW_TODAY_FIRST_RECHARGE)
        {
            current_view = UIManager.PopPanel<PanelTodayFirstRechargeGift>(new object[] { RechargeGiftManager.m_firstRecharge }, false, this, false);
        }
        
		else if(name == VIEW_RECHARGE_DOUBLE_RETURN)
		{
			current_view = UIManager.PopPanel<PanelRechargeDoubleReturn>(null, false, this, false);
		}
		else if(name == VIEW_ARSENAL_FAMOUS_GUN)
		{
			current_view = UIManager.PopPanel<PanelArsenalFamousGun>(null, false, this, false);
		}
		else if (name == VIEW_ITEM_DROP_DOUBLE)
		{
            // These views receive both the row render and the entry id, so they can update their
            // own row.
            current_view = UIManager.PopPanel<PanelItemDropDouble>(new object[] { title, id }, false, this, false);
		}
		else if (name == VIEW_INTEGRAL_TIME)
		{
            current_view = UIManager.PopPanel<PanelSendGunInTime>(new object[] { title, id }, false, this, false);
		}
        else if (name == VIEW_RED_STAR)
        {
            current_view = UIManager.PopPanel<PanelRedstar>(new object[] { title, id }, false, this, false);
        }
        else if (name == VIEW_CARNIVAL)
        {
            current_view = UIManager.PopPanel<PanelCarnival>(new object[] { title, id }, false, this, false);
        }
        else if (name == VIEW_LOGIN_7_DAY)
        {
            current_view = UIManager.PopPanel<PanelLoginSevenDay>(new object[] { title, id }, false, this, false);
        }
        else if (name == VIEW_7_HAPPY_DAY)
        {
            current_view = UIManager.PopPanel<Panel7HappyDay>(new object[] { title, id }, false, this, false);
        }
        else if (name == "redstargun")
        {
            current_view = UIManager.PopPanel<PanelRedStarGun>(new object[] { title, id }, false, this, false);
        }
        else if (name == "colourgun")
        {
            current_view = UIManager.PopPanel<PanelEssenceGun>(new object[] { title, id }, false, this, false);
        }
        else if (name == HALLO_WEEN)
        {
            current_view = UIManager.PopPanel<PanelHalloween>(null, false, this, false);
        }
        else if (name == HALLO_WEEN1)
        {
            current_view = UIManager.PopPanel<PanelHalloween1>(null, false, this, false);
        }
        else if (name == VIEW_GUN_PROMOTE)
        {
            // A promote panel already shown is hidden before being popped again with the new id.
            // The check at the end skips ori when PopPanel returns that same object.
            if (current_view is PanelEventGunPromote)
            {
                current_view.HidePanel();
            }
            current_view = UIManager.PopPanel<PanelEventGunPromote>(new object[] { id }, false, this, false);
        }
		else if (name == SUB_KEY)
		{
            current_view = UIManager.PopPanel<PanelSubKeyReward>(null, false, this, false);
		}
		else if (name == BIND_PHONE)
		{
			current_view = UIManager.PopPanel<PanelBindPhone>(null, false, this, false);
		}
        else if (name == "daily_double")
        {
            current_view = UIManager.PopPanel<PanelGetDailyDoubleBuffer>(new object[] { title, id}, false, this, false);
        }


        m_strViewName = name;

        // The previous panel is hidden only when a different one replaced it, so reopening the
        // same panel does not hide it.
        if (ori != null && ori != current_view) ori.HidePanel();
    }

    /// <summary>
    /// Linear search of the current entries by name. It is used to decide whether a bubble or label
    /// for that entry exists.
    /// </summary>
    bool HasChildPanel(string name)
    {
        for(int i = 0, count = m_lstEventTitleData.Count; i < count; ++i)
        {
            if (m_lstEventTitleData[i].name == name)
                return true;
        }

        return false;
    }

	public override void OnHide()
	{
		
	}

	public override void OnBack()
	{
		
	}

	public override void OnDestroy ()
	{
		
	}

	public override void Update ()
	{
		
	}

	void OnClkClose(GameObject target, PointerEventData eventData)
	{
		HidePanel();
	}
}
