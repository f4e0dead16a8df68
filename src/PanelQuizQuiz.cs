/*
 * Shows the current quiz matches in a grid and lets the player place a bet. The
 * "ui_panelquiz_select" event delivers a team id, name and match data, which opens the bet box. A
 * four-tab bar picks the stake and payout multiplier from the first four ConfigQuiz entries, and
 * the bet button sends season, session, team and stake through QuizManager. When the bet reply
 * arrives a tip is shown and the box closes; "ui_panelquiz_updateView" redraws the grid and also
 * hides the box.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class PanelQuizQuiz : BasePanel
{
    private DataGrid m_dataGrid;

    private ConfigQuiz cfgQuiz;
    private GameObject m_buyContent;
    private GameObject m_buyContent_closeBuy;
    private Tabbar m_buyContent_tabbar;
    private Text m_buyTips;
    private GameObject m_buy_btn;

    /// <summary>
    /// Bet state shared by the tab bar, the select event and the buy button; changeBuyContentInfo
    /// writes nothing while the team id or the stake is not positive.
    /// </summary>
    private int m_select_teamId;
    private string m_select_teamName = "";
    private int m_select_amount = 0;
    private float m_select_multiply = 1;
    private QuizDataWebMergeData m_select_info = null;

    public PanelQuizQuiz()
    {
        SetPanelPrefabPath("Quiz");
    }

    public override void Init()
    {
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/quizitem").gameObject, typeof(QuizItemRender));
        m_dataGrid.autoSelectFirst = false;

        m_buyContent = m_tran.Find("BuyContent").gameObject;
        m_buyContent_closeBuy = m_tran.Find("BuyContent/closeBuy").gameObject;
        m_buyTips = m_tran.Find("BuyContent/tips").GetComponent<Text>();
        m_buy_btn = m_tran.Find("BuyContent/guessBtn").gameObject;

        m_buyContent_tabbar = m_tran.Find("BuyContent/toggleBuy").gameObject.AddComponent<Tabbar>();
        // Four tabs, matching the four ConfigQuiz entries labeled below, so m_dataArr must hold at
        // least four entries.
        for (int i=0; i< 4; i++)
        {
            m_buyContent_tabbar.AddTab("Toggle" + (i + 1));
        }

        cfgQuiz = ConfigManager.GetConfig<ConfigQuiz>();
        for (int i = 0; i < 4; i++)
        {
            m_tran.Find(string.Format("BuyContent/toggleBuy/Toggle{0}/Label", i + 1)).GetComponent<Text>().text = cfgQuiz.m_dataArr[i].Num.ToString();
        }
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_buyContent_closeBuy).onClick += onClickBuyContentClose;
        UGUIClickHandler.Get(m_buy_btn).onClick += OnClickBuyBtn;

        m_buyContent_tabbar.onTabChange += OnTabChange;

        AddEventListener("ui_panelquiz_updateView", UpdateView);
        this.AddEventListener<int, string, QuizDataWebMergeData>("ui_panelquiz_select", this.SelectToBuy);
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
        // Resets to the first stake tab before redrawing; UpdateView also hides the bet box.
        m_buyContent_tabbar.ShowTab(0);
        UpdateView();
    }

    public void UpdateView()
    {
        Debug.Log(string.Format("【赛季】{0}：{1}", GetType().Name, "UpdateView"));

        m_dataGrid.Data = QuizManager.quizWebDataMerge.ToArray();

        ExtendFuncHelper.TrySetActive(m_buyContent, false);
    }

    public void SelectToBuy(int curTeamId, string teamName, QuizDataWebMergeData selectData)
    {
        m_select_teamId = curTeamId;
        m_select_info = selectData;
        m_select_teamName = teamName;

        if (m_select_info == null)
            return;

        // Each new selection restarts at the first stake tab.
        m_buyContent_tabbar.ShowTab(0);

        ExtendFuncHelper.TrySetActive(m_buyContent, true);

        changeBuyContentInfo();
    }

    private void changeBuyContentInfo()
    {
        if (m_select_teamId > 0 && m_select_amount > 0)
        {
            // Payout is stake times multiplier rounded up: stake 100 with multiplier 1.5 gives
            // 150, stake 3 with 1.5 gives 5.
            m_buyTips.text = string.Format("Bet on <color=yellow>{0}</color> with {1} Quiz Coins to win {2} Quiz Coins",
            m_select_teamName, m_select_amount, Mathf.CeilToInt(m_select_amount * m_select_multiply));
        }
    }

    private void OnClickBuyBtn(GameObject target, PointerEventData eventData)
    {
        if (m_select_info != null)
        {
            // Only sent after a match is selected; the reply is handled by Toc_player_quiz_select.
            QuizManager.Send_tos_player_quiz_select(m_select_info.seasonData.season_id, m_select_info.seasonData.current_session_id, m_select_teamId, m_select_amount);
        }
    }

    private void onClickBuyContentClose(GameObject target, PointerEventData eventData)
    {
        closeBuyContent();
    }

    private void closeBuyContent()
    {
        m_buyContent_tabbar.ShowTab(0);
        ExtendFuncHelper.TrySetActive(m_buyContent, false);
    }

    void OnTabChange(string tabName)
    {
        UnityEngine.Debug.Log(string.Format("【赛季】PanelQuizRecord, tabIndex：{0}, tabName: {1}", m_buyContent_tabbar.CurTab.index, tabName));

        m_select_amount = cfgQuiz.m_dataArr[m_buyContent_tabbar.CurTab.index].Num;
        // Multiply is stored as a percentage, so 150 becomes 1.5.
        m_select_multiply = cfgQuiz.m_dataArr[m_buyContent_tabbar.CurTab.index].Multiply * 0.01f;

        // Stake and multiplier are stored even with no selection, so the tab chosen beforehand
        // still sets the stake.
        if (m_select_info == null)
            return;

        changeBuyContentInfo();
    }

    public override void Update()
    {
       
    }

    void Toc_player_quiz_select(toc_player_quiz_select proto)
    {
        Debug.Log(string.Format("【赛季】ui界面，收到投注协议, {0}...", proto.GetType().Name));

        TipsManager.Instance.ShowTips(string.Format("Successfully bet on {0}. Waiting for the result.", 
            m_select_teamName), Vector4.zero, Vector2.zero, 3);

        // Closing also resets the tab bar to the first stake.
        closeBuyContent();
    }
}
