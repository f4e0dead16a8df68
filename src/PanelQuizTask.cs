/*
 * Lists the reward tasks of an event theme on the quiz screen. OnShow scans the theme config for
 * themes that are visible now and not blocked for this client, then shows the first one.
 * UpdateView fills the grid with that theme's events that have player data and scrolls to the
 * first claimable one. Each QuizTaskMissionItem row shows progress, rewards and a go, claim or
 * finished state. A row sends claim requests and redraws itself when ACTIVITYFRAME_UPDATE_EVENT
 * fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class PanelQuizTask : BasePanel {
    
    private DataGrid m_dataGrid;
    private List<EventTitleData> m_lstEventTitleData;
    /// <summary>
    /// Maps a theme's lowercased Status text to the state number stored in EventTitleData; a status
    /// outside these four keys makes the lookup in OnShow throw.
    /// </summary>
    public Dictionary<string, int> themeSatus;

    public PanelQuizTask() {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        dic.Add("none", 0);
        dic.Add("hot", 3);
        dic.Add("time", 2);
        dic.Add("new", 1);
        themeSatus = dic;

        SetPanelPrefabPath("Task");
    }

    public override void Init() {
        m_lstEventTitleData = new List<EventTitleData>();
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/missionitem").gameObject, typeof(QuizTaskMissionItem));
        m_dataGrid.autoSelectFirst = false;
    }

    public override void InitEvent() {
    }

    public override void OnBack() {
    }

    public override void OnDestroy() {
    }

    public override void OnHide() {
    }

    public override void OnShow() {
        // The title list is rebuilt on every show, and only its first entry is used, to pick the
        // theme shown.
        m_lstEventTitleData.Clear();

        // One timestamp serves all visibility checks in this pass.
        int curTime = TimeUtil.GetNowTimeStamp();

        var configallThemes = ConfigManager.GetConfig<ConfigEventTheme>();
        foreach (ConfigEventThemeLine line in configallThemes.m_dataArr) {
            if (line.EventList != null && line.EventList.Length > 0) {
                bool isSatisfy = false;
                // isSatisfy ends true only if some event of the theme is inside its visible window
                // and qualifies, and the loop stops at the first such event. Only theme 327 can
                // qualify; for any other theme isSatisfy stays false.
                for (int i = 0, len = line.EventList.Length; i < len; ++i) {
                    isSatisfy = false;
                    var eventData = ConfigManager.GetConfig<ConfigEventList>().GetLine(line.EventList[i]);
                    // VisibleStart and VisibleEnd are config strings parsed as uint, both ends
                    // inclusive; a non-numeric value throws.
                    if (eventData != null && curTime >= uint.Parse(eventData.VisibleStart) && curTime <= uint.Parse(eventData.VisibleEnd)) {

                        if (327 == line.ThemeId) {
                            // sub_key and bind_phone events qualify on time alone. Other events
                            // must be client type or known to ActivityFrameDataManager, and must
                            // either have no ServerLimit or list the value from Template33.
                            if (eventData.EventType == "sub_key" || eventData.EventType == "bind_phone") 
                            {
                                isSatisfy = true;
                                break;
                            } else {
                                if (eventData.EventType == "client" || ActivityFrameDataManager.isHasEvent(eventData.Id)) {
                                    if (eventData.ServerLimit == null || eventData.ServerLimit.Length == 0 || Array.IndexOf(eventData.ServerLimit, ActivityFrameDataManager.Template33()) != -1) {
                                        isSatisfy = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                //判断平台，渠道
                if (line.SkipPid.Length > 0 || line.SkipChannel.Length > 0 || !string.IsNullOrEmpty(line.Device)) {
                    // The skip rules hide a theme that qualified. When any of SkipPid, Device or
                    // SkipChannel is set and every one that is set matches this client, isSatisfy
                    // is cleared. For example, with only Device set to the current platform name,
                    // the theme is hidden on that platform and shown elsewhere.
                    if (line.SkipPid.Length == 0 || Array.IndexOf(line.SkipPid, SdkManager.PlatformForSeparate) != -1) {
                        if (string.IsNullOrEmpty(line.Device) || line.Device == Driver.m_platform.ToString()){
                            if (line.SkipChannel.Length == 0 || Array.IndexOf(line.SkipChannel, SdkManager.m_fnChannelId) != -1) {
                                isSatisfy = false;
                            }
                        }
                    }
                }

                if (isSatisfy) {
                    //活动标题单元数据
                    EventTitleData perTitleData = new EventTitleData();
                    // name is the theme id as text, and state comes from themeSatus.
                    perTitleData.id = line.ThemeId;
                    perTitleData.name = line.ThemeId.ToString();
                    perTitleData.title = line.Name;
                    perTitleData.state = themeSatus[line.Status.ToLower()];

                    m_lstEventTitleData.Add(perTitleData);
                }
            }
        }
        // With no visible theme the grid keeps whatever it showed before.
        if (m_lstEventTitleData.Count == 0) {
            return;
        }

        Debug.Log(string.Format("【赛季】活动m_lstEventTitleData长度：{0}", m_lstEventTitleData.Count));
        Debug.Log(string.Format("【赛季】活动m_lstEventTitleData[0]：{0}", m_lstEventTitleData[0].id));

        // Only the first qualifying theme, in config order, is shown.
        UpdateView(m_lstEventTitleData[0].id);
    }

    /// <summary>
    /// themeId defaults to 327. The grid gets only events that ActivityFrameDataManager has data
    /// for, in config order. It is scrolled to the first event whose status check returns 1, or to
    /// row 0 when none does. A theme with a null EventList leaves the grid unchanged.
    /// </summary>
    public void UpdateView(int themeId = 327) {
        
        ConfigEventThemeLine themeData = ConfigManager.GetConfig<ConfigEventTheme>().GetLine(themeId);
        List<ConfigEventListLine> eventList = new List<ConfigEventListLine>();
        ConfigEventListLine eventData;
        int recommendEventIndex = -1;
        if (themeData.EventList != null) {
            for (int i = 0, len = themeData.EventList.Length; i < len; ++i) {
                eventData = ConfigManager.GetConfig<ConfigEventList>().GetLine(themeData.EventList[i]);
                if (eventData != null) {
                    if (ActivityFrameDataManager.getEventData(eventData.Id) != null) {
                        eventList.Add(eventData);
                    }
                    //第一个可服用者
                    if (recommendEventIndex == -1 && ActivityFrameDataManager.checkEventSatus(eventData.Id) == 1) {
                        // The index is into eventList; a claimable event always has data, so
                        // it was just added.
                        recommendEventIndex = eventList.Count - 1;
                    }
                }
            }

            Debug.Log(string.Format("【赛季】活动, eventList长度：{0}", eventList.Count));

            m_dataGrid.Data = eventList.ToArray();

            if (recommendEventIndex == -1) {
                recommendEventIndex = 0;
            }
            m_dataGrid.ShowItemOnTop(recommendEventIndex);
        }
    }
    public override void Update() {
        
    }

    /// <summary>
    /// Row for one ConfigEventListLine; there are exactly three reward slots, rewarditem1 to
    /// rewarditem3.
    /// </summary>
    private class QuizTaskMissionItem : ItemRender {

        private Text m_txtMissionDesc;

        private Text m_txtCount;
        private GameObject m_goEntry;
        private Text m_goTxt;

        private GameObject m_goGainReward;

        private GameObject m_goDoneTips;

        private string m_strGoSystem;

        private ConfigEventListLine m_dataCfg;

        private GameObject[] m_reward_list;

        public override void Awake() {
            var tran = transform;
            m_txtMissionDesc = tran.Find("missioindesc").GetComponent<Text>();
            m_reward_list = new GameObject[3];
            for (int i = 0; i < m_reward_list.Length; i++)
            {
                m_reward_list[i] = tran.Find("rewarditem" + (i + 1)).gameObject;
            }
            m_txtCount = tran.Find("count/Text").GetComponent<Text>();
            m_goEntry = tran.Find("go").gameObject;
            m_goTxt = tran.Find("go/Text").GetComponent<Text>();
            m_goGainReward = tran.Find("gainreward").gameObject;
            m_goDoneTips = tran.Find("donetips").gameObject;

            UGUIClickHandler.Get(m_goEntry).onPointerClick += onClickBtnGoHandler;
            UGUIClickHandler.Get(m_goGainReward).onPointerClick += onClickBtnGetHandler;

            // Each row redraws from its stored config when ACTIVITYFRAME_UPDATE_EVENT fires;
            // OnDestroy removes the listener so a destroyed row is no longer called.
            GameDispatcher.AddEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent);
        }

        private void UpdateEvent() {
            // Before any data is set m_dataCfg is null, and OnSetData then only hides the reward
            // slots.
            OnSetData(m_dataCfg);
        }

        private void onClickBtnGetHandler(GameObject target, PointerEventData eventData) {
            // The claim button is made visible only for status 1 in OnSetData.
            NetManager.Send(new tos_player_take_event_reward() { event_id = m_dataCfg.Id });
        }

        private void onClickBtnGoHandler(GameObject target, PointerEventData eventData) {
            // A null or empty GoPage leaves the click with no effect.
            if (m_dataCfg != null && m_dataCfg.GoPage != null && m_dataCfg.GoPage != "") {
                UIManager.GotoPanel(m_dataCfg.GoPage);
            }
        }

        void OnDestroy() {
            GameDispatcher.RemoveEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent);
        }

        protected override void OnSetData(object data) {
            // All reward slots are hidden first, since rows are reused and a new event may have
            // fewer rewards.
            for (int i = 0; i < m_reward_list.Length; i++)
            {
                ExtendFuncHelper.TrySetActive(m_reward_list[i], false);
            }

            if (data == null) {
                return;
            }

            m_dataCfg = data as ConfigEventListLine;
            m_txtMissionDesc.text = m_dataCfg.ConditionDec;

            int curTime = TimeUtil.GetNowTimeStamp();
            p_player_event eventData = ActivityFrameDataManager.getEventData(m_dataCfg.Id);
            // Progress text and buttons are set only when the player has data for this event.
            if (eventData != null) {
                int satus = ActivityFrameDataManager.getEventSatus(eventData);
                ExtendFuncHelper.TrySetActive(m_goEntry, false);
                ExtendFuncHelper.TrySetActive(m_goGainReward, false);
                ExtendFuncHelper.TrySetActive(m_goDoneTips, false);
                // Before TimeStart the count text says the task has not started, and the status
                // switch below still picks the buttons.
                if (curTime < uint.Parse(m_dataCfg.TimeStart)) {
                    m_txtCount.text = "Haven't started";
                }
                else if (m_dataCfg.ProcessDec.IndexOf('%') != -1) {
                    string[] strArr = m_dataCfg.ProcessDec.Split('%');
                    if (strArr.Length == 3) {
                        m_txtCount.text = strArr[0] + eventData.progress + strArr[1] + eventData.total + strArr[2];
                    }
                }
                else {
                    m_txtCount.text = m_dataCfg.ProcessDec;
                }

                // Status 0 shows the go button only if GoPage is set, and 1 shows the claim
                // button. -1 shows the done marker and replaces the progress text with Finished;
                // other values show no button.
                switch (satus) {
                    case 0:
                        if (m_dataCfg.GoPage != null && m_dataCfg.GoPage != "")
                        {
                            ExtendFuncHelper.TrySetActive(m_goEntry, true);
                        }
                        break;
                    case 1:
                        ExtendFuncHelper.TrySetActive(m_goGainReward, true);
                        break;
                    case -1:
                        ExtendFuncHelper.TrySetActive(m_goDoneTips, true);
                        m_txtCount.text = "Finished";
                        break;
                }
            }

            ConfigRewardLine rewardConfigLine = ConfigManager.GetConfig<ConfigReward>().GetLine(m_dataCfg.Reward);

            if (rewardConfigLine != null && rewardConfigLine.ItemList != null && rewardConfigLine.ItemList.Length > 0) {
                // There are three slots, so one to three items are drawn; with four or more the
                // row only logs and shows no reward.
                if (rewardConfigLine.ItemList.Length < 4) {
                    SetRewardItemList(rewardConfigLine.ItemList);
                }
                else {
                    Logger.Log(string.Format("【赛季】奖励数目大于4，任务ID：{0}",m_dataCfg.Reward));
                }
            }
        }

        private void SetRewardItemList(ItemInfo[] list) {
            // Item i goes to slot i. An unknown item, or a CORPS item while the player is in no
            // corps, leaves its slot hidden, so a gap can remain between shown rewards.
            for (int i = 0; i < list.Length; i++)
            {
                ConfigItemLine configItemLine = ItemDataManager.GetItem(list[i].ID);
                if (configItemLine != null)
                {
                    if (configItemLine.Type != "CORPS" || CorpsDataManager.IsJoinCorps())
                    {
                        ExtendFuncHelper.TrySetActive(m_reward_list[i], true);

                        Image icon = m_reward_list[i].transform.Find("icon").GetComponent<Image>();
                        Text num = m_reward_list[i].transform.Find("num").GetComponent<Text>();

                        ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadIcon(configItemLine.Icon), configItemLine.SubType);
                        icon.SetNativeSize();
                        // The fixed 45 by 45 size after SetNativeSize gives every reward icon the
                        // same size, whatever its sprite.
                        icon.rectTransform.sizeDelta = new Vector2(45, 45);
                        num.text = string.Format("x{0}", list[i].cnt.ToString());
                    }
                }
            }
        }
    }
}
