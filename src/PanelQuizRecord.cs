/*
 * Shows the player's quiz bet history in three tabs and lets settled, correctly guessed bets be
 * claimed. OnShow selects tab 0 and sends a history request. Toc_player_quiz_his takes a history
 * message and pairs each entry with a match from QuizManager's past and current merged web data.
 * It sorts the entries into can-claim, waiting, failed and done lists, sets the Quiz red dot and
 * redraws. The tab bar picks which list UpdateView hands to the grid, and each QuizRecordItem row
 * can send a claim request; Toc_player_quiz_reward shows any reward and requests the history again
 * so the lists are rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelQuizRecord : BasePanel {

    private Tabbar                    m_tabbar;
    private DataGrid                  m_dataGrid;

    // __________________________________________________________
    private List<QuizDataRecord>    quizDataRecord = new List<QuizDataRecord>();
    /// <summary>
    /// The four lists below are rebuilt together by Toc_player_quiz_his. They are split by match
    /// status 3 (shown as Ended by QuizItemRender), by whether the guess was right and by the
    /// entry's reward flag; an entry with no matched match is in none of them.
    /// </summary>
    private List<QuizDataRecord>    quizDataCanReward = new List<QuizDataRecord>();
    private List<QuizDataRecord>    quizDataWaitReward = new List<QuizDataRecord>();
    private List<QuizDataRecord>    quizDataFailedReward = new List<QuizDataRecord>();
    private List<QuizDataRecord>    quizDataDoneReward = new List<QuizDataRecord>();

    public PanelQuizRecord() {
        SetPanelPrefabPath("Record");
    }

    public override void Init() {
        // Three tabs named toggle1 to toggle3 with no sub-panel; the selected index only picks a
        // list in getRecordListByTab.
        m_tabbar = m_tran.Find("tabbar").gameObject.AddComponent<Tabbar>();
        for (int i = 0; i < 3; i++) {
            m_tabbar.AddTab("toggle" + (i + 1), (BasePanel)null);
        }
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        // missionitem is the row template; each row is a QuizRecordItem bound to one
        // QuizDataRecord.
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/missionitem").gameObject, typeof(QuizRecordItem));
        m_dataGrid.autoSelectFirst = false;
    }

    public override void InitEvent() {
        // A tab switch redraws from the lists as they stand; it does not request new data.
        m_tabbar.onTabChange += OnTabChange;
    }

    void OnTabChange(string tabName) {
        UpdateView();
    }

    public override void OnBack() {
    }

    public override void OnDestroy() {
    }

    public override void OnHide() {
    }

    public override void OnShow() {
        // Tab 0 is the combined list; the history request refreshes the lists, and
        // Toc_player_quiz_his redraws once it has rebuilt them.
        m_tabbar.ShowTab(0);

        QuizManager.Send_tos_player_quiz_his();
    }

    public void UpdateView() {

        var recordList = getRecordListByTab(m_tabbar.CurTab.index);

        Debug.Log(string.Format("【赛季】UpdateView,  recordList.Count：{0}",recordList.Count));

        // ToArray hands the grid a snapshot, so clearing the lists later does not change what is
        // shown until the next UpdateView.
        m_dataGrid.Data = recordList.ToArray();
    }

    /// <summary>
    /// Tab 1 returns the live waiting list and tab 2 the live done list. Any other index returns a
    /// new list joining can-claim, waiting, failed and done in that order, so claimable entries
    /// come first.
    /// </summary>
    private List<QuizDataRecord> getRecordListByTab(int tabIndex = 0) {

        if (1 == tabIndex) {
            return quizDataWaitReward;
        }

        if (2 == tabIndex) {
            return quizDataDoneReward;
        }

        var tmp = new List<QuizDataRecord>();

        tmp.AddRange(quizDataCanReward);
        tmp.AddRange(quizDataWaitReward);
        tmp.AddRange(quizDataFailedReward);
        tmp.AddRange(quizDataDoneReward);

        return tmp;
    }

    public override void Update() {
    }

    /// <summary>
    /// A reward tip appears only for a positive amount, as one item with ID 5206 and that count.
    /// The history is then requested again so the claimed entry can move from can-claim to done
    /// when the lists are rebuilt.
    /// </summary>
    private void Toc_player_quiz_reward(toc_player_quiz_reward proto) {

        Debug.Log(string.Format("【赛季】UI中收到toc_player_quiz_reward返回，reward_amount:{0}",proto.reward_amount));

        if (0 < proto.reward_amount) {
            ItemInfo[] items = { new ItemInfo() { ID = 5206, cnt = proto.reward_amount } };
            PanelRewardItemTipsWithEffect.DoShow(items, false);
        }

        QuizManager.Send_tos_player_quiz_his();
    }

    /// <summary>
    /// All five lists are cleared before filling, so entries never build up across messages.
    /// </summary>
    private void Toc_player_quiz_his(toc_player_quiz_his proto) {

        Debug.Log(string.Format("【赛季】UI中收到record协议, toc_player_quiz_his...长度：{0}",proto.infos.Length));
        quizDataRecord.Clear();
        quizDataCanReward.Clear();
        quizDataWaitReward.Clear();
        quizDataFailedReward.Clear();
        quizDataDoneReward.Clear();

        for (int i = 0; i < proto.infos.Length; i++) {

            var data = new QuizDataRecord();
            data.p_info = proto.infos[i];

            // Past matches are searched first and current matches second, and a later hit
            // overwrites webMergeData, so a current match wins over a past one. A match counts
            // only if season and stage agree and the bet's team is team_A or team_B. For example,
            // a bet on team 7 in season 2, stage 4 takes a match with season_id 2,
            // current_session_id 4 and team_A 7.
            foreach (var webData in QuizManager.past_quizWebDataMerge) {
                if (webData.seasonData != null && webData.seasonData.season_id == proto.infos[i].season_id 
                    && webData.seasonData.current_session_id == proto.infos[i].stage_id) {

                    if(proto.infos[i].team_id == webData.seasonData.team_A || proto.infos[i].team_id == webData.seasonData.team_B) {
                        Debug.Log(string.Format("【赛季】Toc_player_quiz_his找到存在的past_mergedata, seasonId：{0}, stageId：{1}",
                        webData.seasonData.season_id,webData.seasonData.current_session_id));
                        data.webMergeData = webData;
                    }
                }
            }

            foreach (var webData in QuizManager.quizWebDataMerge) {
                if (webData.seasonData != null && webData.seasonData.season_id == proto.infos[i].season_id
                    && webData.seasonData.current_session_id == proto.infos[i].stage_id) {

                    if (proto.infos[i].team_id == webData.seasonData.team_A || proto.infos[i].team_id == webData.seasonData.team_B) {
                        Debug.Log(string.Format("【赛季】Toc_player_quiz_his找到存在的mergedata, seasonId：{0}, stageId：{1}",
                        webData.seasonData.season_id, webData.seasonData.current_session_id));
                        data.webMergeData = webData;
                    }
                }
            }

            // The four checks below are independent. Status other than 3 means waiting. Status 3
            // with a right guess and no reward flag means claimable. Status 3 with a wrong guess
            // means failed, and status 3 with the reward flag means done.
            if (data.webMergeData != null && data.webMergeData.seasonData != null && 3 == data.webMergeData.seasonData.status 
                && !data.isWrongResult() && !data.p_info.reward) {
                quizDataCanReward.Add(data);
            }

            if (data.webMergeData != null && data.webMergeData.seasonData != null && 3 != data.webMergeData.seasonData.status) {
                quizDataWaitReward.Add(data);
            }

            if (data.webMergeData != null && data.webMergeData.seasonData != null && 3 == data.webMergeData.seasonData.status && data.isWrongResult()) {
                quizDataFailedReward.Add(data);
            }

            if (data.webMergeData != null && data.webMergeData.seasonData != null && 3 == data.webMergeData.seasonData.status && data.p_info.reward) {
                quizDataDoneReward.Add(data);
            }

            // Unmatched entries are kept here too but appear in no tab.
            quizDataRecord.Add(data);
        }
        Debug.Log(string.Format("【赛季】quizDataRecord长度：{0}",quizDataRecord.Count));

        {
            // 小红点
            int count = 0;
            // The count uses the same condition as quizDataCanReward, so the red dot follows
            // whether any entry is claimable.
            for (int i = 0; i < quizDataRecord.Count; i++) {
                if (quizDataRecord[i].webMergeData != null && quizDataRecord[i].webMergeData.seasonData != null
                    && 3 == quizDataRecord[i].webMergeData.seasonData.status && !quizDataRecord[i].isWrongResult() && !quizDataRecord[i].p_info.reward) {
                    count++;
                }
            }
            Debug.Log(string.Format("【赛季】小红点，能领取数量：{0}",count));
            // The Quiz bubble is switched on when count is above zero and off otherwise.
            GameCore.BubbleManager.SetBubble("Quiz", (count > 0), true);
        }

        // The current tab is redrawn only after all lists are final.
        UpdateView();
    }

    /// <summary>
    /// Row for one QuizDataRecord showing the teams, match time, guessed winner, bet amount and at
    /// most one of four state markers.
    /// </summary>
    private class QuizRecordItem : ItemRender {

        private Text m_txtDesc;
        private Text m_txtTime;
        private Text m_txtContent;
        private Text m_txtMoney;
        private GameObject m_goGainReward;
        private GameObject m_goDoneTips;

        private GameObject m_waitReward;
        private GameObject m_wrongReward;

        private QuizDataRecord m_info;

        public override void Awake() {
            var tran = transform;
            m_txtDesc = tran.Find("missioindesc").GetComponent<Text>();
            m_txtTime = tran.Find("match_time").GetComponent<Text>();
            m_txtContent = tran.Find("match_content").GetComponent<Text>();
            m_txtMoney = tran.Find("match_money").GetComponent<Text>();
            m_goGainReward = tran.Find("gainreward").gameObject;
            m_goDoneTips = tran.Find("donetips").gameObject;
            m_waitReward = tran.Find("waitResult").gameObject;
            m_wrongReward = tran.Find("wrongResult").gameObject;
            InitEvent();
        }

        protected override void OnSetData(object data) {

            // Default texts are set and all markers hidden first, so a reused row given null or
            // unmatched data shows nothing left from its previous data.
            m_txtDesc.text = string.Format("{0} VS {1}", "Corps name has 12 characters", "Corps name has 12 characters");
            m_txtTime.text = string.Format("{0}", "HH:mm on June 17");
            m_txtContent.text = string.Format("Winner: {0}", "Corps XXXXX");
            m_txtMoney.text = string.Format("Bet: {0}", 9999);

            ExtendFuncHelper.TrySetActive(m_goDoneTips, false);
            ExtendFuncHelper.TrySetActive(m_goGainReward, false);
            ExtendFuncHelper.TrySetActive(m_waitReward, false);
            ExtendFuncHelper.TrySetActive(m_wrongReward, false);
            
            var info = data as QuizDataRecord;
            m_info = info;

            // Without both the history entry and its matched match, the row keeps the default
            // texts and shows no marker.
            if(info == null || info.p_info == null || info.webMergeData == null) {
                return;
            }

            m_txtDesc.text = string.Format("{0} VS {1}", info.webMergeData.team_A_name, info.webMergeData.team_B_name);
            m_txtTime.text = info.webMergeData.getTimeStr();
            m_txtContent.text = string.Format("Winner: {0}",info.getGuessTeamName());
            m_txtMoney.text = string.Format("Bet: {0}", info.p_info.amount);

            // Markers are checked in order: not status 3 shows waiting, a wrong guess shows wrong,
            // a set reward flag shows done. Only a settled, right, unclaimed entry reaches the
            // claim button, the same entries quizDataCanReward holds.
            if (3 != info.webMergeData.seasonData.status) {
                ExtendFuncHelper.TrySetActive(m_waitReward, true);
                return;
            }

            if (info.isWrongResult()) {
                ExtendFuncHelper.TrySetActive(m_wrongReward, true);
                return;
            }

            if (info.p_info.reward) {
                ExtendFuncHelper.TrySetActive(m_goDoneTips, true);
                return;
            }

            ExtendFuncHelper.TrySetActive(m_goGainReward, true);
        }

        private void InitEvent() {
            UGUIClickHandler.Get(m_goGainReward).onPointerClick += OnClickGainReward;
        }

        /// <summary>
        /// The entry's id is sent with the claim request; the row itself is not changed here.
        /// </summary>
        private void OnClickGainReward(GameObject target, PointerEventData eventData) {
            if(m_info != null && m_info.p_info != null) {
                Debug.Log(string.Format("【赛季】竞猜记录领奖：{0}", m_info.p_info.id));
                QuizManager.Send_tos_player_quiz_reward(m_info.p_info.id);
            }
        }
    }

}
