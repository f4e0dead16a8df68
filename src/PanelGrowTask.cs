/*
 * Shows a level-based growth panel: a left grid lists every grow-task config row, and the right
 * side shows, for the chosen row, its level reward, its level quests and up to two unlockable
 * functions. OnShow fills the left grid once per player level, switches to a row with a claimable
 * reward if there is one, then goes through SelectLevelItem, which highlights matching level items
 * and calls UpdateView to redraw the right side from m_cfg. Clicking a level item dispatches
 * "ui_panelgrowtask_updateselect", which leads back to SelectLevelItem, and mission-data updates
 * and level-ups rerun the same selection path. Init must run before InitEvent and OnShow, because
 * both use the transforms and grids that Init looks up.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelGrowTask : BasePanel
{
    /// <summary>
    /// Player level the left grid was last filled for; -1 matches no real level, so the first
    /// updateLevelDataGrid call always fills the grid.
    /// </summary>
    private int last_role_lv = -1;

    public PanelGrowTask()
    {
        this.SetPanelPrefabPath("growTask");
        this.AddPreLoadRes("Atlas/Mission", EResType.Atlas, 0);
    }

    private Transform m_tranListContent;

    private DataGrid m_dataGrid;

    private ConfigGrowTask cfgGrowTask;

    /// <summary>
    /// The grow-task row that drives the right side; every Update* method reads its Level, so it
    /// must be set before UpdateView runs.
    /// </summary>
    private ConfigGrowTaskLine m_cfg;
    /// <summary>
    /// Group id of a level reward that can be claimed; a value of 0 or less means there is none and
    /// m_cfg is left alone.
    /// </summary>
    private int done_task_level;

    private Text m_func_title;

    private GameObject[] m_func_List;

    private Text m_levReward_title;

    private GameObject[] m_levReward_List;

    private GameObject m_levReward_btnGet;

    private GameObject m_levReward_btnDone;

    /// <summary>
    /// Mission id behind the reward that is shown; OnClickGainReward only sends a claim when this
    /// is positive.
    /// </summary>
    private int m_levReward_taskId;

    private Text m_levTask_title;

    private ConfigMissionLine[] m_levTask_taskArr;

    private Text m_levTask_prompt;

    private DataGrid m_levTask_dataGrid;

    public override void Init()
    {

        m_tranListContent = m_tran.Find("left/ScrollDataGrid/content");

        m_dataGrid = m_tranListContent.gameObject.AddComponent<DataGrid>();

        // The grid builds GrowTaskLevelItem renders from this template; SelectLevelItem casts
        // ItemRenders back to this type.
        m_dataGrid.SetItemRender(m_tran.Find("left/ScrollDataGrid/levelitem").gameObject, typeof(PanelGrowTask.GrowTaskLevelItem));

        // Automatic selection is off because the panel chooses the highlighted row itself through
        // SelectLevelItem.
        m_dataGrid.autoSelectFirst = false;

        cfgGrowTask = ConfigManager.GetConfig<ConfigGrowTask>();

        // Starts from the row for the player's exact level; if no row has that level, it falls
        // back to the first row, which needs the config to hold at least one row.
        m_cfg = cfgGrowTask.GetLine(XuanYuan.local_player.level);
        if (m_cfg == null)
            m_cfg = cfgGrowTask.m_dataArr[0];

        m_func_title = m_tran.Find("right_lock/title").GetComponent<Text>();
        // Two function slots exist in the prefab (funItem_0 and funItem_1); UpdateFunc and
        // ClickOpenFunc match them to OpenFunc entries by index.
        m_func_List = new GameObject[2];
        for (int i = 0; i < m_func_List.Length; i++)
        {
            m_func_List[i] = m_tran.Find("right_lock/funItem_" + i).gameObject;
        }
        m_levReward_btnGet = m_tran.Find("right_lvreward/gainreward").gameObject;
        m_levReward_btnDone = m_tran.Find("right_lvreward/hasGetReward").gameObject;
        m_levReward_title = m_tran.Find("right_lvreward/title").GetComponent<Text>();
        // Two reward slots; UpdateLevReward only fills them when the reward has fewer than three
        // items.
        m_levReward_List = new GameObject[2];
        for (int i = 0; i < m_levReward_List.Length; i++)
        {
            m_levReward_List[i] = m_tran.Find("right_lvreward/rewarditem_" + i).gameObject;
        }

        m_levTask_dataGrid = m_tran.Find("right_task/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_levTask_dataGrid.SetItemRender(m_tran.Find("right_task/ScrollDataGrid/missionitem").gameObject, typeof(PanelGrowTask.GrowTaskMissionItem));
        m_levTask_dataGrid.autoSelectFirst = false;

        m_levTask_title = m_tran.Find("right_task/bgtitle").GetComponent<Text>();
        m_levTask_prompt = m_tran.Find("right_task/prompt").GetComponent<Text>();
    }

    /// <summary>
    /// Rebuilds the left grid only when the level has changed since the last fill, so repeated
    /// OnShow calls at the same level keep the existing renders. The grid gets the whole config
    /// array, not rows filtered by level; locked or current levels are marked per item in
    /// GrowTaskLevelItem.OnSetData.
    /// </summary>
    public void updateLevelDataGrid()
    {

        if (last_role_lv != XuanYuan.local_player.level)
        {
            if (cfgGrowTask.m_dataArr.Length > 0)
            {
                m_dataGrid.Data = cfgGrowTask.m_dataArr;
            }
            else
                m_dataGrid.Data = new object[0];

            // The grid's own selection of the first entry is then overridden by the highlight that
            // OnShow applies through SelectLevelItem.
            if (m_dataGrid.Data.Length > 0)
                m_dataGrid.Select(0);
            last_role_lv = XuanYuan.local_player.level;
        }

    }
    public override void InitEvent()
    {
        // A level-item click arrives here as (flag, row). The mission-updated event is also
        // dispatched by this panel's own reward handler, and a level-up replays OnShow.
        AddEventListener<bool, ConfigGrowTaskLine>("ui_panelgrowtask_updateselect", SelectLevelItem);

        AddEventListener("proxy_daily_mission_data_updated", UpdateTaskView);

        AddEventListener<int, int>("mainplayer_level_up", LevelUpUpdateView);

        UGUIClickHandler.Get(m_levReward_btnGet).onPointerClick += OnClickGainReward;

        UGUIClickHandler.Get(m_func_List[0].transform.Find("btn")).onPointerClick += OnClick0Func;

        UGUIClickHandler.Get(m_func_List[1].transform.Find("btn")).onPointerClick += OnClick1Func;
    }

    private void OnClickGainReward(GameObject target, PointerEventData eventData)
    {
        // No claim is sent while no reward mission has been resolved for the selected level.
        if (m_levReward_taskId > 0)
        {
            졶.PlayerMissionData.getMissionReward(m_levReward_taskId);
        }
    }

    private void OnClick0Func(GameObject target, PointerEventData eventData)
    {
        ClickOpenFunc(0);
    }

    private void OnClick1Func(GameObject target, PointerEventData eventData)
    {
        ClickOpenFunc(1);
    }

    /// <summary>
    /// Navigation works only once the player has reached the selected row's level; otherwise a
    /// "Locked" tip is shown. An index past the end of OpenFunc does nothing, e.g. a row with one
    /// OpenFunc entry ignores clicks on slot 1.
    /// </summary>
    private void ClickOpenFunc(int funcIndex = 0)
    {
        if (XuanYuan.local_player.level >= m_cfg.Level)
        {
            if (m_cfg.OpenFunc != null && m_cfg.OpenFunc.Length > funcIndex)
            {
                this.gotoResourceGuideLink(m_cfg.OpenFunc[funcIndex]);
            }
        }
        else
            UIManager.ShowTipPanel("Locked");
    }

    /// <summary>
    /// The guide id is resolved through ConfigResourceGuide, and its Link names the target panel;
    /// an unknown id does nothing.
    /// </summary>
    private void gotoResourceGuideLink(string guideId)
    {
        var cfg = ConfigManager.GetConfig<ConfigResourceGuide>().GetLine(guideId);
        if (cfg != null)
        {
            UIManager.GotoPanel(cfg.Link);
        }
    }

    /// <summary>
    /// The flag argument is not read: every call adopts the given row and redraws. All highlights
    /// are cleared first, then each item whose level equals m_cfg.Level is highlighted, so two rows
    /// with the same level would both light up.
    /// </summary>
    private void SelectLevelItem(bool isSelect,ConfigGrowTaskLine growTaskCfg)
    {
        m_cfg = growTaskCfg;
        for (int i = 0; i < m_dataGrid.ItemRenders.Count; i++)
        {
            PanelGrowTask.GrowTaskLevelItem tmpItem = m_dataGrid.ItemRenders[i] as PanelGrowTask.GrowTaskLevelItem;
            tmpItem.UnSelect();
        }
        for (int i = 0; i < m_dataGrid.ItemRenders.Count; i++)
        {
            PanelGrowTask.GrowTaskLevelItem tmpItem = m_dataGrid.ItemRenders[i] as PanelGrowTask.GrowTaskLevelItem;
            if (tmpItem.GetLevelId() == m_cfg.Level)
            {
                tmpItem.Select();
            }
        }
        UpdateView();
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

    /// <summary>
    /// The order matters: the grid is filled, RewardDefaultCfg may swap m_cfg for a claimable row,
    /// and only then is the selection drawn. With nothing claimable, m_cfg keeps the last selected
    /// row or the default from Init.
    /// </summary>
    public override void OnShow()
    {
        updateLevelDataGrid();
        RewardDefaultCfg();
        SelectLevelItem(true, m_cfg);
    }

    private void RewardDefaultCfg()
    {
        // A positive result is used as the grow-task row key; if it finds no row, the current
        // selection stays.
        done_task_level=졶.PlayerMissionData.singleton.GetLevelMissionCanRewardGroupId();
        if (done_task_level > 0)
        {
            ConfigGrowTaskLine tmpCfg;
            tmpCfg=cfgGrowTask.GetLine( done_task_level);
            if(tmpCfg!=null)
                m_cfg = tmpCfg;
        }
    }
    public void UpdateView()
    {
        // Each section reads only m_cfg and player or mission state, so the three calls do not
        // depend on each other's order.
        UpdateLevReward();
        UpdateLevTask();
        UpdateFunc();
    }

    public void LevelUpUpdateView(int oldLev, int newLev)
    {
        // The level arguments are ignored; because the level has changed, OnShow rebuilds the
        // grid, then reselects.
        OnShow();
    }


    /// <summary>
    /// Skips the grid rebuild but reapplies the claimable-row default, so after a claim the
    /// selection moves to another claimable level if one exists, or else stays put.
    /// </summary>
    public void UpdateTaskView()
    {
        RewardDefaultCfg();
        SelectLevelItem(true, m_cfg);
    }

    public override void Update()
    {
      
    }


    /// <summary>
    /// Both slots are hidden, and their buttons are enabled only at or above the row's level. Slot
    /// i is then shown again for each OpenFunc entry i that resolves in the guide config, so this
    /// needs at most two entries. For example, OpenFunc ["a","b"] with only "a" in the guide config
    /// shows slot 0 alone.
    /// </summary>
    private void UpdateFunc()
    {
        for (int i = 0; i < m_func_List.Length; i++)
        {
            ExtendFuncHelper.TrySetActive(m_func_List[i],false);
            var btncomp= m_func_List[i].transform.Find("btn").GetComponent<Button>();
            btncomp.interactable = XuanYuan.local_player.level >= m_cfg.Level;
        }

        m_func_title.text = string.Format("Unlock function at Lv.{0}", m_cfg.Level);
        if (m_cfg.OpenFunc != null && m_cfg.OpenFunc.Length > 0)
        {
            for (int i = 0; i < m_cfg.OpenFunc.Length; i++)
            {
                ConfigResourceGuideLine resourceGuideLine = ConfigManager.GetConfig<ConfigResourceGuide>().GetLine(m_cfg.OpenFunc[i]);
                if (resourceGuideLine != null)
                {
                    Logger.Log($"【resourceGuideLine】：id:{resourceGuideLine.ID}, title: {resourceGuideLine.Title}");
                    ExtendFuncHelper.TrySetActive(m_func_List[i], true);
                    m_func_List[i].transform.Find("desc").GetComponent<Text>().text = resourceGuideLine.Title;
                }
            }
        }
    }

    /// <summary>
    /// All reward visuals are hidden first, so a level with no mission record shows only its title.
    /// Status mapping: DOING or ACCEPT shows no button, DONE shows the claim button, and any other
    /// status shows the claimed marker unless the player is still below the row's level. Reward
    /// items are drawn only when the mission exists and the reward lists fewer than three items.
    /// </summary>
    private void UpdateLevReward()
    {
        for (int i = 0; i < m_levReward_List.Length; i++)
        {
            ExtendFuncHelper.TrySetActive(m_levReward_List[i], false);
        }
        ExtendFuncHelper.TrySetActive(m_levReward_btnGet,false);
        ExtendFuncHelper.TrySetActive(m_levReward_btnDone,false);

        m_levReward_title.text = string.Format("Lv.{0} Reward", m_cfg.Level);

        m_levReward_taskId = 졶.PlayerMissionData.singleton.GetLevelMissionRewardTaskId(m_cfg.Level);
        var missiondata = 졶.PlayerMissionData.singleton.GetMission(m_levReward_taskId);
        if (missiondata == null)
            return;
        if (missiondata.m_status == SyncMission.MISSION_STATE.DOING|| missiondata.m_status == SyncMission.MISSION_STATE.ACCEPT)
        {
            ExtendFuncHelper.TrySetActive(m_levReward_btnGet, false);
            ExtendFuncHelper.TrySetActive(m_levReward_btnDone, false);
        }
        else if (missiondata.m_status == SyncMission.MISSION_STATE.DONE)
        {
            ExtendFuncHelper.TrySetActive(m_levReward_btnGet, true);
            ExtendFuncHelper.TrySetActive(m_levReward_btnDone, false);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_levReward_btnGet, false);
            ExtendFuncHelper.TrySetActive(m_levReward_btnDone, true);
            if (XuanYuan.local_player.level < m_cfg.Level)
                ExtendFuncHelper.TrySetActive(m_levReward_btnDone, false);

        }

        if (m_levReward_taskId > 0)
        {
            string rewardid = 졶.PlayerMissionData.singleton.GetMissionRewardId(m_levReward_taskId);

            if (rewardid != null)
            {
                ConfigRewardLine rewardline = ConfigManager.GetConfig<ConfigReward>().GetLine(rewardid);
                if (rewardline != null)
                {
                    if (rewardline.ItemList.Length < 3)
                    {
                        SetRewardItemList(rewardline.ItemList);
                    }
                    else
                    {
                        Logger.Log($"【成长任务】等价奖励数目大于2，任务ID：{m_levReward_taskId}");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Corps-type items are shown only after the player has joined a corps. A skipped item leaves
    /// slot i hidden rather than shifting later items down. Each icon is sized to its sprite first
    /// and then forced to 45x45.
    /// </summary>
    private void SetRewardItemList(ItemInfo[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            ConfigItemLine item = ItemDataManager.GetItem(list[i].ID);
            if (item != null)
            {
                if (item.Type != EItemType.CORPS || CorpsDataManager.IsJoinCorps())
                {
                    ExtendFuncHelper.TrySetActive(m_levReward_List[i], true);
                    Image icon = m_levReward_List[i].transform.Find("icon").GetComponent<Image>();
                    Text num = m_levReward_List[i].transform.Find("num").GetComponent<Text>();
                    Text desc = m_levReward_List[i].transform.Find("desc").GetComponent<Text>();
                    ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadIcon(item.Icon), item.SubType);
                    icon.SetNativeSize();
                    icon.rectTransform.sizeDelta = new Vector2(45, 45);
                    num.text = String.Format("x{0}", list[i].cnt);
                    desc.text = string.Format("{0}", item.DispName);
                }
            }
        }
    }

    /// <summary>
    /// Starts from an empty list with the prompt visible, then ends in one of three states: no
    /// quests for the level keeps "No available level quests"; quests while the player is below the
    /// level shows a level requirement prompt with an empty list; otherwise the prompt is hidden
    /// and the list shows with its first entry selected.
    /// </summary>
    private void UpdateLevTask()
    {
        m_levTask_title.text = string.Format("Reach Lv.{0} to unlock level quests", m_cfg.Level);
        m_levTask_prompt.text = string.Format("No available level quests");
        ExtendFuncHelper.TrySetActive(m_levTask_prompt.gameObject, true);
        m_levTask_dataGrid.Data = new object[0];
        m_levTask_taskArr = 졶.PlayerMissionData.singleton.GetLevelMissionTaskArr(m_cfg.Level);
        if (m_levTask_taskArr.Length == 0)
        {
            m_levTask_prompt.text = string.Format("No available level quests");
            return;
        }
        if (m_levTask_taskArr.Length > 0 && XuanYuan.local_player.level < m_cfg.Level)
        {
            m_levTask_prompt.text = string.Format("You must reach the corresponding level first");
            return;
        }
        ExtendFuncHelper.TrySetActive(m_levTask_prompt.gameObject, false);
        m_levTask_dataGrid.Data = m_levTask_taskArr;
        if (m_levTask_dataGrid.Data.Length > 0)
            m_levTask_dataGrid.Select(0);
    }
    /// <summary>
    /// Registered through the attribute for this message id. The reward popup appears only outside
    /// battle, but the mission-updated event is dispatched in every case, so UpdateTaskView
    /// refreshes the panel even when no reward line is found.
    /// </summary>
    [MessageHandlerAttribute(21708)]
    private void Toc_player_get_mission_reward(toc_player_get_mission_reward data)
    {
        int missionId = data.mission_id;
        ConfigRewardLine rewardline = ConfigManager.GetConfig<ConfigReward>().GetLine(졶.PlayerMissionData.singleton.GetMissionRewardId(missionId));

        if (rewardline != null)
        {
            if (!UIManager.IsBattle())
            {
                PanelRewardItemTipsWithEffect.DoShow(rewardline.ItemList, false, LayerType.POP);
            }
        }
        GameDispatcher.Dispatch("proxy_daily_mission_data_updated");
    }

    /// <summary>
    /// One node of the left list; nodes alternate sides by SortID and are joined by point lines.
    /// </summary>
    class GrowTaskLevelItem : ItemRender
    {
        private ConfigGrowTaskLine m_cfg;

        // left right
        private GameObject m_leftPointLine;
        private GameObject m_rightPointLine;

        private Text m_leveltext;

        private GameObject m_btn;

        private GameObject m_iconLock;
        private GameObject m_iconCurLev;

        /// <summary>
        /// SortID of the last config row, used to drop the connecting line after the final node; it
        /// stays 0 when the config is empty.
        /// </summary>
        private int growTaskLastSortId;
        public override void Awake()
        {
            var root= base.transform;
            m_leftPointLine = root.Find("left_pointline").gameObject;
            m_rightPointLine = root.Find("right_pointline").gameObject;
            m_btn = root.Find("left/left_btn").gameObject;
            m_selectObj = root.Find("left/left_btn/left_select").gameObject;
            ExtendFuncHelper.TrySetActive(m_selectObj,false);
            UGUIClickHandler.Get(m_btn).onPointerClick += OperationBtnHandler;

            m_leveltext = root.Find("left/left_btn/Text").GetComponent< Text >();

            m_iconLock = root.Find("left/left_btn/icon_lock").gameObject;
            m_iconCurLev = root.Find("left/left_btn/icon_self").gameObject;

            int growTaskCnt = ConfigManager.GetConfig<ConfigGrowTask>().m_dataArr.Length;
            if(growTaskCnt>0)
                growTaskLastSortId = ConfigManager.GetConfig<ConfigGrowTask>().m_dataArr[growTaskCnt-1].SortID;

            InitEvent();
        }

        protected override void OnSetData(object data)
        {
            ExtendFuncHelper.TrySetActive(m_selectObj,false);
            ExtendFuncHelper.TrySetActive(m_iconLock,false);
            ExtendFuncHelper.TrySetActive(m_iconCurLev,false);
            var cfg = data as ConfigGrowTaskLine;
            m_cfg = cfg;
            // An even SortID puts the node on the left: SortID 4 gives a left line and the button
            // at x 96, SortID 5 a right line and x 296.
            isLeft = cfg.SortID % 2 == 0 ? true : false;
            m_leveltext.text = string.Format("LV.{0}", cfg.Level);

            ExtendFuncHelper.TrySetActive(m_leftPointLine, isLeft==true);//左边数据
            ExtendFuncHelper.TrySetActive(m_rightPointLine, isLeft==false);//右边
            // The last node hides its own side's line so the chain ends there.
            if (growTaskLastSortId == cfg.SortID)
            {
                if (isLeft)
                {
                    ExtendFuncHelper.TrySetActive(m_leftPointLine, false);
                }
                else
                    ExtendFuncHelper.TrySetActive(m_rightPointLine, false);
            }
                
            m_btn.transform.localPosition = (isLeft==true ? new Vector3(96,-50.5f,0) : new Vector3(296, -50.5f, 0) );

            // A level above the player's shows the lock icon, an equal level shows the
            // current-level icon, and a lower level shows neither.
            if (cfg.Level > XuanYuan.local_player.level)
            {
                ExtendFuncHelper.TrySetActive(m_iconLock, true);
            }
            else if (cfg.Level == XuanYuan.local_player.level)
            {
                ExtendFuncHelper.TrySetActive(m_iconCurLev, true);
            }
        }
        private void OperationBtnHandler(GameObject target, PointerEventData eventData)
        {
            // The toggled flag goes out with the row, but the panel's handler ignores it, so every
            // click selects this level.
            isSelect = !isSelect;
            GameDispatcher.Dispatch("ui_panelgrowtask_updateselect", isSelect, m_cfg);
        }

        public int GetLevelId()
        {
            return m_cfg.Level;
        }
        public void UnSelect()
        {
            ExtendFuncHelper.TrySetActive(m_selectObj,false);
        }
        public void Select()
        {
            ExtendFuncHelper.TrySetActive(m_selectObj, true);
        } 



        private void InitEvent()
        {

        }

        public void UpdateItem()
        {
        }


        bool isLeft = true;

        private bool isSelect;

        private GameObject m_selectObj;
    }

    /// <summary>
    /// One quest row in the right-hand list: progress count, action buttons and up to three reward
    /// icons.
    /// </summary>
    class GrowTaskMissionItem : ItemRender
    {
        private GameObject m_goMission;
        private Text m_txtMissionDesc;
        private Text m_txtCount;

        private GameObject m_goEntry;
        private Text m_goTxt;
        private GameObject m_goGainReward;
        private GameObject m_goDoneTips;
        private string m_strGoSystem;

        private SyncMission m_missionData;

        private ConfigMissionLine m_missionLine;

        private GameObject[] m_reward_list;

        public override void Awake()
        {
            Transform transRoot = base.transform;

            m_txtMissionDesc = transRoot.Find("missioindesc").GetComponent<Text>();
            m_reward_list= new GameObject[3];
            for (int i = 0; i < m_reward_list.Length; i++)
            {
                m_reward_list[i] = transRoot.Find("rewarditem" + (i + 1)).gameObject;
            }
            m_txtCount = transRoot.Find("count/Text").GetComponent<Text >();
            m_goEntry = transRoot.Find("go").gameObject;
            m_goTxt= transRoot.Find("go/Text").GetComponent<Text>();
            m_goGainReward = transRoot.Find("gainreward").gameObject;
            m_goDoneTips = transRoot.Find("donetips").gameObject;
            InitEvent();
        }

        /// <summary>
        /// If the player has no record for this mission, it returns before anything is drawn, so a
        /// reused render keeps whatever the previous data left on it. Reward lists of four or more
        /// items are logged and not drawn, matching the three reward slots.
        /// </summary>
        protected override void OnSetData(object data)
        {
            m_missionLine = data as ConfigMissionLine;
           
            int id = m_missionLine .ID;
            var missiondata = 졶.PlayerMissionData.singleton.GetMission(id);
            if(missiondata==null)
                return;
            Flush(missiondata);
            SetGoSystem();
            SetMissionDesc();

            for (int i = 0; i < m_reward_list.Length; i++)
            {
                ExtendFuncHelper.TrySetActive(m_reward_list[i], false);
            }
            string rewardid = m_missionLine != null ? m_missionLine.RewardId : "";
            if (rewardid != null)
            {
                ConfigRewardLine rewardline = ConfigManager.GetConfig<ConfigReward>().GetLine(rewardid);
                if (rewardline != null)
                {
                    if (rewardline.ItemList.Length < 4)
                    {
                        SetRewardItemList(rewardline.ItemList);
                    }
                    else
                    {
                        Logger.Log($"【成长任务】等价奖励数目大于4，任务ID：{m_missionLine.ID}");
                    }
                }

            }
        }

        private void InitEvent()
        {
            UGUIClickHandler.Get(m_goEntry).onPointerClick += OnClickGo;
            UGUIClickHandler.Get(m_goGainReward).onPointerClick += OnClickGainReward;
        }

        /// <summary>
        /// DOING or ACCEPT shows the go button, greyed when outside every time window, with
        /// TimeCheck's text as its label. DONE shows the claim button, and any other status shows
        /// the done tip and recolours the description. Both finished states show the count as full,
        /// e.g. 3/3, whatever m_doneCount holds.
        /// </summary>
        public void Flush(SyncMission data)
        {
            m_missionData = data;
            m_txtCount.text = string.Format("{0}/{1}", data.m_doneCount, data.m_configCount);

            if (data.m_status == SyncMission.MISSION_STATE.DOING||data.m_status == SyncMission.MISSION_STATE.ACCEPT)
            {
                string _content = "";
                ExtendFuncHelper.TrySetActive(m_goEntry, true);

                bool _timeCheck = TimeCheck(out _content);  //已到时间

                m_goTxt.text = _content;
                Util.SetGoGrayShader(m_goEntry, !_timeCheck);
                ExtendFuncHelper.TrySetActive(m_goGainReward, false);
                ExtendFuncHelper.TrySetActive(m_goDoneTips, false);
            }
            else if (data.m_status == SyncMission.MISSION_STATE.DONE)
            {
                ExtendFuncHelper.TrySetActive(m_goEntry, false);
                ExtendFuncHelper.TrySetActive(m_goGainReward, true);
                ExtendFuncHelper.TrySetActive(m_goDoneTips, false);
                m_txtCount.text = string.Format("{0}/{1}", data.m_configCount, data.m_configCount);
            }
            else
            {
                m_txtMissionDesc.color = new Color(194 / 255f, 253 / 255f, 1, 1);
                ExtendFuncHelper.TrySetActive(m_goEntry, false);
                ExtendFuncHelper.TrySetActive(m_goGainReward, false);
                ExtendFuncHelper.TrySetActive(m_goDoneTips, true);
                m_txtCount.text = string.Format("{0}/{1}", data.m_configCount, data.m_configCount);
            }
        }

        public void SetMissionDesc()
        {
            m_txtMissionDesc.text = m_missionLine!=null? m_missionLine.Desc : "";
        }
        /// <summary>
        /// Parses an "H:mm" text into that time today, e.g. "18:30" gives today 18:30:00; a
        /// non-numeric part makes int.Parse throw.
        /// </summary>
        DateTime GetTime(string str)
        {
            string[] temp = str.Split(':');
            int hour = int.Parse(temp[0]);
            int minute = int.Parse(temp[1]);
            DateTime dateTime = TimeUtil.GetTodayTime(hour, minute, 0);
            return dateTime;
        }

        /// <summary>
        /// Smallest seconds-until-start seen so far among upcoming windows in the current TimeCheck
        /// call.
        /// </summary>
        int timeDis;
        /// <summary>
        /// Each Timelimit entry is "start#end", and entries without exactly one '#' are skipped. It
        /// returns true with "Go" as soon as now falls in a window, and also when there are no
        /// entries; a missing config row returns false with "Go". Otherwise it returns false with a
        /// window text: the nearest upcoming start, or for a passed window the next entry, wrapping
        /// to the first.
        /// </summary>
        bool TimeCheck(out string content)
        {
            bool _time = true;
            timeDis = int.MaxValue;
            ConfigMissionLine _mline = ConfigManager.GetConfig<ConfigMission>().GetLine(m_missionData.m_iMissionId); 
            content = "Go";
            if (_mline == null)
                return false;
            for (int i = 0; i < _mline.Timelimit.Length; i++)
            {
                string[] temp = _mline.Timelimit[i].Split('#');
                if (temp.Length == 2)
                {
                    DateTime _now = TimeUtil.GetNowTime();
                    DateTime _timeStart = GetTime(temp[0]);
                    DateTime _timeEnd = GetTime(temp[1]);
                    // Example: windows 12:00#13:00 and 18:00#19:00 at 15:00. The first has passed,
                    // so the text becomes its successor "18:00-19:00". The second is upcoming,
                    // 10800 seconds away and under int.MaxValue, so it sets the same text, and the
                    // result is false.
                    if (_now < _timeStart || _now > _timeEnd)
                    {
                        if (_now < _timeStart)
                        {
                            int _timeDis = Mathf.Abs((int)(_now - _timeStart).TotalSeconds);
                            if (_timeDis < timeDis)
                            {
                                // Minutes are zero-padded but hours are not, e.g. "9:05-10:00".
                                content = string.Format("{0}:{1:D2}-{2}:{3:D2}", _timeStart.Hour, _timeStart.Minute, _timeEnd.Hour, _timeEnd.Minute) ;
                                timeDis = _timeDis;
                            }
                        }
                        else
                        {
                            int next = (i + 1) % _mline.Timelimit.Length;
                            var _temp = _mline.Timelimit[next].Split('#');
                            var _time2Start = GetTime(_temp[0]);
                            var _time2End = GetTime(_temp[1]);
                            content = string.Format("{0}:{1:D2}-{2}:{3:D2}", _time2Start.Hour, _time2Start.Minute, _time2End.Hour, _time2End.Minute) ;
                        }
                        _time = false;
                    }
                    else
                    {
                        _time = true;
                        break;
                    }

                }
            }
            if (_time == true) content = "Go";

            return _time;

        }

        private void OnClickGainReward(GameObject target, PointerEventData eventData)
        {
            졶.PlayerMissionData.getMissionReward(m_missionData.m_iMissionId); 
        }

        /// <summary>
        /// Does nothing outside the quest's time windows. For game_mode and finish_game conditions,
        /// the first config param is passed on. If the panel named by GoSystem cannot be opened, it
        /// falls back to the "battle" panel with the same data.
        /// </summary>
        private void OnClickGo(GameObject target, PointerEventData eventData)
        {
            string goData = null;
            ConfigMissionLine _mline = ConfigManager.GetConfig<ConfigMission>().GetLine(m_missionData.m_iMissionId);
            if (_mline == null) return;
            string _content = null;
            if (!TimeCheck(out _content)) return;
            if (_mline.Cond == "game_mode" || _mline.Cond == "finish_game")
            {
                goData = _mline.Params[0];
            }
            if (!UIManager.GotoPanel(m_strGoSystem, goData))
            {
                UIManager.GotoPanel("battle", goData);
            }
        }

        public void SetGoSystem()
        {
            m_strGoSystem = m_missionLine != null ? m_missionLine.GoSystem : "";
        }

        /// <summary>
        /// Same visibility rule as the panel's reward slots, but without a description; item 5004
        /// is sized 35x30 and every other item 32x32.
        /// </summary>
        private void SetRewardItemList(ItemInfo[] list)
        {
            for (int i = 0; i < list.Length; i++)
            {
                ConfigItemLine item = ItemDataManager.GetItem(list[i].ID);
                if (item != null)
                {
                    if (item.Type != EItemType.CORPS || CorpsDataManager.IsJoinCorps())
                    {
                        ExtendFuncHelper.TrySetActive(m_reward_list[i], true);
                        Image icon = m_reward_list[i].transform.Find("icon").GetComponent<Image>();
                        Text num = m_reward_list[i].transform.Find("num").GetComponent<Text>();
                        ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadIcon(item.Icon), item.SubType);
                        icon.SetNativeSize();
                        if (item.ID == 5004)
                        {
                            icon.rectTransform.sizeDelta = new Vector2(35, 30);
                        }
                        else
                        {
                            icon.rectTransform.sizeDelta = new Vector2(32, 32);
                        }
                        num.text = String.Format("x{0}", list[i].cnt);
                    }
                }
            }
        }

    }
}
