/*
 * Shows the achievement screen: a row of title tabs, the achievements for the chosen tab, and
 * either a points-based level panel or a three-tier stage panel. Init binds widgets and fills the
 * tabs from config, and OnShow requests the player's rank, redraws the level panel and selects the
 * first tab. Selecting a tab sorts that tab's achievements with AchieveCompare and picks which
 * side panel shows. Claim buttons send requests, and the replies redraw through UpdateReward or
 * UpdateStageView. Every redraw reads its state from AchieveManager: points, rewarded levels,
 * per-achievement status and highest claimed tier.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class PanelAchievement2 : BasePanel {

    private Image img_levelIcon;
    private Text m_txtAchievementlevel;
    private Image slider_progress;
    private Text txt_progress;
    private Text txt_level;
    private Text txt_rank;
    private Image btnLookReward;
    private Button btnRecive;

    private DataGrid Grid;
    private DataGrid TitleGrid;

    private GameObject btnback;

    private AchievementStageView stageView;
    private GameObject levelView;
    private DataGrid item_reward;

    /// <summary>
    /// The lowest level row the points already cover whose ID is not in
    /// AchieveManager.m_levelRewarded. UpdateReward sets it and btnReciveClick sends it; null means
    /// nothing is claimable.
    /// </summary>
    private ConfigAchievementLevelLine currentCanRecieveReward = null;

    public PanelAchievement2()
    {
        // Queues the prefab and the achievement atlas for preloading.
        SetPanelPrefabPath("UI/Achievement/PanelAchievement");

        AddPreLoadRes("UI/Achievement/PanelAchievement", EResType.UI);

        AddPreLoadRes("Atlas/Achievement", EResType.Atlas);
    }

    public override void Init()
    {
        // Every widget below is looked up by path under m_tran, so renaming a node in the prefab
        // breaks its matching lookup.
        btnback = m_tran.Find("btnback").gameObject;
        TitleGrid = m_tran.Find("TitleList/Title").gameObject.AddComponent<DataGrid>();
        TitleGrid.SetItemRender(m_tran.Find("TitleList/Title/render"), typeof(ItemAchieveTitleRender));

        levelView = m_tran.Find("level").gameObject;
        Grid = m_tran.Find("List/Grid/content").gameObject.AddComponent<DataGrid>();
        Grid.SetItemRender(m_tran.Find("List/Grid/content/render"), typeof(ItemAchieveDataRender));

        img_levelIcon = m_tran.Find("level/img_levelIcon").GetComponent<Image>();
        m_txtAchievementlevel = m_tran.Find("level/img_levelIcon/txtLevel").GetComponent<Text>();
        slider_progress = m_tran.Find("level/slider_progress").GetComponent<Image>();
        txt_progress = m_tran.Find("level/txt_progress").GetComponent<Text>();
        txt_level = m_tran.Find("level/txt_level").GetComponent<Text>();
        txt_rank = m_tran.Find("level/txt_rank").GetComponent<Text>();
        btnLookReward = m_tran.Find("level/btnLookReward").GetComponent<Image>();
        btnRecive = m_tran.Find("level/btnRecive").GetComponent<Button>();
        item_reward = m_tran.Find("level/item_reward").gameObject.AddComponent<DataGrid>();
        item_reward.SetItemRender(m_tran.Find("level/item_reward/render").gameObject, typeof(ItemBagCell));


        stageView = new AchievementStageView();
        stageView.Init(m_tran.Find("stage"));

        // The tabs come from the config's title rows; OnShow later uses TitleGrid.Data[0], so this
        // must yield at least one row.
        TitleGrid.Data = ConfigManager.GetConfig<ConfigAchievement>().GetTitle();

        // These callbacks are static on ItemAchieveTitleRender, so they point at whichever panel
        // instance ran Init last.
        ItemAchieveTitleRender.OnSelectSubTab = OnSelectTab;
        ItemAchieveTitleRender.OnClickTab = OnClickTab;
    }

    /// <summary>
    /// Collapses the sub-type list on every title tab.
    /// </summary>
    void OnClickTab()
    {
        for (int i = 0; i < TitleGrid.ItemRenders.Count; i++) {
            (TitleGrid.ItemRenders[i] as ItemAchieveTitleRender).ShowSubType = false;
        }
    }

    /// <summary>
    /// 排序
    /// </summary>
    /// <returns>1往前排，-1往后排</returns>
    public static int AchieveCompare(ConfigAchievementLine a, ConfigAchievementLine b)
    {
        // A positive result means a ranks ahead of b, as the swap in OnSelectTab uses it. An
        // achievement with an entry in m_HighestDic ranks ahead of one without, and two with
        // entries compare their claimed tiers' Badge, then the later rewarded_time.
        bool ha = AchieveManager.m_HighestDic.ContainsKey(a.ID);
        bool hb = AchieveManager.m_HighestDic.ContainsKey(b.ID);

        int re = 0;

        if (!ha && !hb) {//若均没奖励，则按ID大小排
            // Example: IDs 5 and 3 give 1, so 5 is placed before 3; equal IDs give -1.
            re = a.ID > b.ID ? 1 : -1;
        }

        if (ha)
        {
            if (!hb) {
                re = 1;
            }
            else {
                // These values name the tier actually claimed, so the Badge compared below is that
                // tier's, not the list entry's own.
                achievement_reward_time dha = AchieveManager.m_HighestDic[a.ID];
                achievement_reward_time dhb = AchieveManager.m_HighestDic[b.ID];

                ConfigAchievementLine aha = ConfigManager.GetConfig<ConfigAchievement>().GetLine(dha.achievement_id);
                ConfigAchievementLine ahb = ConfigManager.GetConfig<ConfigAchievement>().GetLine(dhb.achievement_id);

                if (aha.Badge > ahb.Badge)//a奖励稀有度高于b奖励，排a前面
                    re = 1;
                else if (aha.Badge == ahb.Badge) {//若稀有度相等，排最近领取的在前面
                    if (dha.rewarded_time > dhb.rewarded_time)
                        re = 1;
                    else
                        re = -1;
                }
                else
                    re = -1;
            }
        }
        else if (hb)
            re = -1;

        return re;
    }

    /// <summary>
    /// Runs when a tab is picked through the static callback set in Init, and once from OnShow for
    /// the first tab.
    /// </summary>
    void OnSelectTab(ItemAchieveTitleRender arg1, ConfigAchievementLine arg2)
    {
        // Only the tapped render stays selected.
        for (int i = 0; i < TitleGrid.ItemRenders.Count; i++) {
            if (TitleGrid.ItemRenders[i] != arg1) {
                (TitleGrid.ItemRenders[i] as ItemAchieveTitleRender).Select = false;
            }
            else {
                (TitleGrid.ItemRenders[i] as ItemAchieveTitleRender).Select = true;
            }
        }

        var list = (ConfigManager.GetConfig<ConfigAchievement>().GetDataByType(arg2.ModuleTag, arg2.SmallTeamTag));

        // In-place exchange sort: for each slot i, any later item that compares ahead of list[i]
        // is swapped in, so slot i ends with the front-most remaining item after n(n-1)/2
        // comparisons. Example: no claims and IDs 1, 2, 3 end as 3, 2, 1. The list GetDataByType
        // returned is itself reordered.
        for (int i = 0; i < list.Count; i++) {

            for (int j = i + 1; j < list.Count; j++) {

                if (AchieveCompare(list[i], list[j]) < 0) {
                    var tmp = list[i];
                    list[i] = list[j];
                    list[j] = tmp;
                }
            }
        }


        Grid.Data = list.ToArray();
        // The stage lookup uses TeamTag while the list above uses SmallTeamTag. A non-null row
        // shows the stage view and hides the level view; otherwise the level view shows.
        ConfigAchievementLine stageMark = ConfigManager.GetConfig<ConfigAchievement>().GetStageAchieve(arg2.ModuleTag, arg2.TeamTag);
        if (stageMark != null) {
            stageView.gameObject.TrySetActive(true);
            levelView.TrySetActive(false);
            stageView.SetData(stageMark);
            return;
        }
        else {
            stageView.gameObject.TrySetActive(false);
            levelView.TrySetActive(true);
        }
    }

    public override void InitEvent()
    {
        ExtendFuncHelper.AddClick(btnLookReward.gameObject, btnLookRewardClick);
        ExtendFuncHelper.AddClick(btnRecive.gameObject, btnReciveClick);

        ExtendFuncHelper.AddClick(btnback.gameObject, btnbackClick);
    }

    private void btnLookRewardClick(GameObject target, PointerEventData eventData)
    {
        UIManager.PopPanel<PanelAchieveLevel>(null);
    }

    private void btnReciveClick(GameObject target, PointerEventData eventData)
    {
        // Null when no covered level is unclaimed; UpdateReward also makes the button
        // non-interactable in that case.
        if (currentCanRecieveReward == null)
            return;

        NetClient.Send(new tos_player_achievement_level_reward()
        {
            achievement_level_id = currentCanRecieveReward.ID
        });

    }
    /// <summary>
    /// Reply to the level claim. On success it shows the reward items, records the level ID and
    /// reruns UpdateReward, which then offers the next unclaimed level or disables the button.
    /// </summary>
    void Toc_player_achievement_level_reward(toc_player_achievement_level_reward toc)
    {
        if (toc.result) {
            var cfg = ConfigManager.GetConfig<ConfigAchievementLevel>().GetLine(toc.achievement_level_id);
            var id = cfg.RewardID;
            PanelRewardItemTipsWithEffect.DoShow(ConfigManager.GetConfig<ConfigReward>().GetLine(id).ItemList);

            // Without this add, UpdateReward would offer the same level again.
            AchieveManager.m_levelRewarded.Add(toc.achievement_level_id);
            UpdateReward();

        }
        else {
            TipsManager.Instance.ShowTips("Failed");
        }
    }

    private void btnbackClick(GameObject target, PointerEventData eventData)
    {
        // Back hides this panel and shows PanelMain2.
        HidePanel();
        UIManager.ShowPanel<PanelMain2>();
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
        // txt_rank is filled only when the toc_player_my_ranks reply arrives.
        NetClient.Send(new tos_player_my_ranks() { name = "achievement" });
        UpdateReward();

        // Needs at least one tab render and data row, or the index fails.
        OnSelectTab(TitleGrid.ItemRenders[0] as ItemAchieveTitleRender, TitleGrid.Data[0] as ConfigAchievementLine);

    }

    void Toc_player_my_ranks(toc_player_my_ranks toc)
    {
        // Defaults to None; if several entries are named achievement, the last one wins.
        txt_rank.text = "None";
        for (int i = 0; i < toc.ranks.Length; i++) {
            if (toc.ranks[i].name == "achievement") {
                txt_rank.text = toc.ranks[i].rank.ToString();
            }
        }
    }

    /// <summary>
    /// Walks the level rows in order, each AchievementePoint being the cost of that level alone.
    /// Points are subtracted while they cover a row; the first row they don't cover becomes
    /// cfgLine, and progress is what is left toward it. Example: costs 100, 200, 300 and 250 points
    /// cover row one with 150 left, row two needs 200, so the panel shows row two's ID, 150/200 and
    /// a fill of 0.75.
    /// </summary>
    void UpdateReward()
    {
        int progress = AchieveManager.m_achievePoint;

        int totalUpNeed = 0;

        ConfigAchievementLevelLine cfgLine = null;

        currentCanRecieveReward = null;

        var cfgLevel = ConfigManager.GetConfig<ConfigAchievementLevel>();
        for (int i = 0; i < cfgLevel.m_dataArr.Length; i++) {
            if (progress >= cfgLevel.m_dataArr[i].AchievementePoint) {
                progress -= cfgLevel.m_dataArr[i].AchievementePoint;
                if (!AchieveManager.m_levelRewarded.Contains(cfgLevel.m_dataArr[i].ID)) {
                    // Keeps the lowest unclaimed covered row, so claims go up one level at a time.
                    if (currentCanRecieveReward == null)
                        currentCanRecieveReward = cfgLevel.m_dataArr[i];
                }
            }
            else {
                cfgLine = cfgLevel.m_dataArr[i];
                break;
            }
        }

        // When every row is covered, the last row is shown and progress is the points beyond the
        // total: 650 points on the costs above gives 50/300. Needs at least one row.
        if (cfgLine == null) {//满级
            cfgLine = cfgLevel.m_dataArr[cfgLevel.m_dataArr.Length - 1];
        }

        txt_level.text = cfgLine.ID.ToString();
        txt_progress.text = progress.ToString() + "/" + cfgLine.AchievementePoint;
        slider_progress.fillAmount = (float)(progress - totalUpNeed) / cfgLine.AchievementePoint;
        m_txtAchievementlevel.text = cfgLine.ID.ToString();

        // With a claimable level the button is live and the preview shows that level's rewards;
        // otherwise the button is grayed and the preview shows the rewards of the level in
        // progress.
        if (currentCanRecieveReward != null) {
            btnRecive.interactable = true;
            Util.SetGoGrayShader(btnRecive.gameObject, false);
            item_reward.Data = ConfigManager.GetConfig<ConfigReward>().GetLine(currentCanRecieveReward.RewardID).ItemList;
        }
        else {
            btnRecive.interactable = false;
            Util.SetGoGrayShader(btnRecive.gameObject, true);
            item_reward.Data = ConfigManager.GetConfig<ConfigReward>().GetLine(cfgLine.RewardID).ItemList;
        }

    }

    public override void Update()
    {

    }

    /// <summary>
    /// Redraws both panels; the stage view must already have had SetData, since UpdateView reuses
    /// its render's data.
    /// </summary>
    public void UpdateStageView()
    {
        UpdateReward();
        stageView.UpdateView();
    }

    // The tab's view of PanelMissionAndAchieve is no panel UIManager.GetPanel finds, so it follows a claim itself.
    void Toc_player_get_achieve_reward(toc_player_get_achieve_reward toc)
    {
        // Skipped while closed; OnShow redraws through UpdateReward and OnSelectTab.
        if (IsOpen())
            UpdateStageView();
    }

    /// <summary>
    /// Plain class, not a component, driving the stage area for one chain of bronze, silver and
    /// gold tiers linked by GetNextAchieve. It shows the chain's render, the next tier's
    /// description, rewards and progress, and a claim button for the first claimable tier.
    /// </summary>
    public class AchievementStageView
    {
        public GameObject gameObject;

        Text txt_progress;
        ItemAchieveDataRender render;
        Text txt_des;
        Slider ExpSlider;
        Button btnRecive;
        Text txt_btnRecieve;
        DataGrid item_reward;


        /// <summary>
        /// The tier the claim button requests; null makes a click send nothing even if the button
        /// is interactable.
        /// </summary>
        private ConfigAchievementLine m_cfg;

        /// <summary>
        /// Must run before SetData; it also wires the claim button.
        /// </summary>
        public void Init(Transform tr)
        {
            Transform trans = tr;
            gameObject = tr.gameObject;
            txt_progress = trans.Find("txt_progress").GetComponent<Text>();
            render = trans.Find("render").gameObject.AddComponent<ItemAchieveDataRender>();
            txt_des = trans.Find("txt_des").GetComponent<Text>();
            ExpSlider = trans.Find("ExpSlider").GetComponent<Slider>();
            btnRecive = trans.Find("btnRecive").GetComponent<Button>();
            txt_btnRecieve = trans.Find("btnRecive/Text").GetComponent<Text>();
            item_reward = trans.Find("item_reward").gameObject.AddComponent<DataGrid>();
            item_reward.SetItemRender(trans.Find("item_reward/render").gameObject, typeof(ItemBagCell));


            ExtendFuncHelper.AddClick(btnRecive.gameObject, btnReciveClick);
        }

        void btnReciveClick(GameObject target, PointerEventData eventData)
        {
            if (m_cfg == null)
                return;

            NetClient.Send(new tos_player_get_achieve_reward()
            {
                achieve_id = m_cfg.ID
            });

        }

        public void UpdateView()
        {
            // Re-applies the chain last given to SetData, so it needs a prior SetData call.
            SetData(render.m_renderData as ConfigAchievementLine);
        }

        public void SetData(ConfigAchievementLine cfg)//传入cfg为阶段奖励的cfg（铜牌）
        {
            // A non-bronze entry is only logged; the method carries on with it.
            if (cfg.PreAchieve != 0) {
                Logger.Error("阶段奖励传参不是铜牌:id=" + cfg.ID);
            }

            render.SetData(cfg);

            // Resets to a disabled button, no m_cfg and the label Claim. The checks below walk
            // bronze, silver, gold and stop at the first tier with stat 2, which becomes m_cfg;
            // e.g. bronze at 3 and silver at 2 enables a claim for silver.
            m_cfg = null;
            btnRecive.interactable = false;
            txt_btnRecieve.text = "Claim";
            if (AchieveManager.m_dicAchievement.ContainsKey(cfg.ID)) {
                if (AchieveManager.m_dicAchievement[cfg.ID].stat == 2) {//领取
                    m_cfg = cfg;
                    btnRecive.interactable = true;
                    txt_btnRecieve.text = "Claim";
                }
                else if (AchieveManager.m_dicAchievement[cfg.ID].stat == 3) {//已领
                    var dataConfig = ConfigManager.GetConfig<ConfigAchievement>().GetNextAchieve(cfg.ID);//银牌
                    if (AchieveManager.m_dicAchievement.ContainsKey(dataConfig.ID)) {
                        if (AchieveManager.m_dicAchievement[dataConfig.ID].stat == 2) {
                            m_cfg = dataConfig;
                            btnRecive.interactable = true;
                            txt_btnRecieve.text = "Claim";
                        }
                        else if (AchieveManager.m_dicAchievement[dataConfig.ID].stat == 3) {//铜银
                            dataConfig = ConfigManager.GetConfig<ConfigAchievement>().GetNextAchieve(dataConfig.ID);//金牌
                            if (AchieveManager.m_dicAchievement.ContainsKey(dataConfig.ID)) {
                                if (AchieveManager.m_dicAchievement[dataConfig.ID].stat == 2) {
                                    m_cfg = dataConfig;
                                    btnRecive.interactable = true;
                                    txt_btnRecieve.text = "Claim";
                                }
                                else if (AchieveManager.m_dicAchievement[dataConfig.ID].stat == 3) {
                                    // All three tiers at stat 3: the label becomes Claimed and the
                                    // button stays disabled.
                                    btnRecive.interactable = false;
                                    txt_btnRecieve.text = "Claimed";
                                }
                            }
                        }
                    }
                }
            }

            // Moves cfg to the tier named in m_HighestDic, so the text below reflects the highest
            // claimed tier rather than bronze.
            if (AchieveManager.m_HighestDic.ContainsKey(cfg.ID)) {
                var achievement_reward_time = AchieveManager.m_HighestDic[cfg.ID];
                cfg = ConfigManager.GetConfig<ConfigAchievement>().GetLine(achievement_reward_time.achievement_id);
            }


            // If that tier is not yet claimed (no entry, or stat below 3), it is shown itself with
            // val/Count, or 0/Count when no entry exists.
            if (!AchieveManager.m_dicAchievement.ContainsKey(cfg.ID) ||
                (AchieveManager.m_dicAchievement.ContainsKey(cfg.ID) && AchieveManager.m_dicAchievement[cfg.ID].stat < 3)) {
                txt_des.text = "Next Stage: \n" + cfg.Desc;

                var rewardCfg = ConfigManager.GetConfig<ConfigReward>().GetLine(cfg.RewardId);
                if (rewardCfg != null) {
                    item_reward.Data = ConfigManager.GetConfig<ConfigReward>().GetLine(cfg.RewardId).ItemList;
                }
                else {
                    item_reward.Data = null;
                    // A missing reward row also clears m_cfg, so a click sends nothing.
                    m_cfg = null;
                }

                if (AchieveManager.m_dicAchievement.ContainsKey(cfg.ID)) {
                    var data = AchieveManager.m_dicAchievement[cfg.ID];

                    txt_progress.text = data.val + "/" + cfg.Count;
                    ExpSlider.maxValue = cfg.Count;
                    ExpSlider.value = data.val;
                }
                else {
                    txt_progress.text = "0/" + cfg.Count;
                    ExpSlider.maxValue = cfg.Count;
                    ExpSlider.value = 0;
                }
            }
            else {
                // That tier is claimed, so the next one is shown instead. Example: silver claimed
                // and gold at val 7 of Count 10 shows gold's description and 7/10.
                var dataConfig = ConfigManager.GetConfig<ConfigAchievement>().GetNextAchieve(cfg.ID);
                if (dataConfig != null) {
                    txt_des.text = "Next Stage: \n" + dataConfig.Desc;
                    var rewardCfg = ConfigManager.GetConfig<ConfigReward>().GetLine(dataConfig.RewardId);
                    if (AchieveManager.m_dicAchievement.ContainsKey(cfg.ID) && AchieveManager.m_dicAchievement[cfg.ID].stat < 3) {
                        rewardCfg = ConfigManager.GetConfig<ConfigReward>().GetLine(cfg.RewardId);
                    }

                    if (rewardCfg != null) {
                        item_reward.Data = ConfigManager.GetConfig<ConfigReward>().GetLine(dataConfig.RewardId).ItemList;
                    }
                    else {
                        item_reward.Data = null;
                        m_cfg = null;
                    }

                    if (AchieveManager.m_dicAchievement.ContainsKey(dataConfig.ID)) {
                        var data = AchieveManager.m_dicAchievement[dataConfig.ID];

                        txt_progress.text = data.val + "/" + dataConfig.Count;
                        ExpSlider.maxValue = dataConfig.Count;
                        ExpSlider.value = data.val;
                    }
                    else {
                        txt_progress.text = "0/" + dataConfig.Count;
                        ExpSlider.maxValue = dataConfig.Count;
                        ExpSlider.value = 0;
                    }
                }
                else {
                    // No further tier means the chain is finished, so progress shows full as
                    // Count/Count with the slider at 1 of 1.
                    txt_des.text = "Next Stage: \n" + "None";
                    ConfigRewardLine rewardCfg = ConfigManager.GetConfig<ConfigReward>().GetLine(cfg.RewardId);
                    if (rewardCfg != null) {
                        item_reward.Data = rewardCfg.ItemList;
                    }
                    else {
                        item_reward.Data = null;
                        m_cfg = null;
                    }

                    txt_progress.text = cfg.Count + "/" + cfg.Count;
                    ExpSlider.maxValue = 1;
                    ExpSlider.value = 1;
                }
            }

        }
    }
}
