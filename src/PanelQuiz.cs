/*
 * Hosts the quiz screen: four tabbed sub-views, the season title, the player's quiz currency, and
 * bubble markers on the task and record tabs. The constructor lists resources and PanelQuizQuiz
 * for preloading, and Init builds the tabs. InitEvent wires the back button and two events that
 * refresh the currency and the bubbles. OnShow opens the first tab and refreshes everything.
 */
using UnityEngine;
using UnityEngine.UI;
using logic;
using UnityEngine.EventSystems;

public class PanelQuiz : BasePanel
{
    Tabbar m_tabbar;
    Text m_money_text;
    Text m_title;
    GameObject m_btnTask;
    GameObject m_btnTaskBubble;
    GameObject m_btnRecord;

    public PanelQuiz()
    {
        SetPanelPrefabPath("UI/Quiz/PanelQuiz");
        //预设地址
        AddPreLoadRes("UI/Quiz/PanelQuiz", EResType.UI);
        AddPreLoadRes("Atlas/Quiz", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        //预加载面板
        AddPreLoadPanel<PanelQuizQuiz>();
    }

    public override void Init()
    {

        m_tabbar = m_tran.Find("tabbar").gameObject.AddComponent<Tabbar>();
        // The tab names match the child objects under tabbar, which Init also finds by path to use
        // as bubble targets.
        m_tabbar.AddTab("ToggleQuiz", AddView<PanelQuizQuiz>());
        m_tabbar.AddTab("ToggleTask", AddView<PanelQuizTask>());
        m_tabbar.AddTab("ToggleExchange", AddView<PanelQuizExchange>());
        m_tabbar.AddTab("ToggleRecord", AddView<PanelQuizRecord>());
        m_title = m_tran.Find("Title").GetComponent<Text>();
        m_money_text = m_tran.Find("Money/Num").GetComponent<Text>();
        m_btnTask = m_tran.Find("tabbar/ToggleTask").gameObject;
        m_btnTaskBubble = m_tran.Find("tabbar/ToggleTask/bubble").gameObject;
        m_btnRecord = m_tran.Find("tabbar/ToggleRecord").gameObject;
    }


    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("btnback").gameObject).RegisterClick((obj, eventData) =>
        {
            UIManager.ShowPanel<PanelMain2>();
        });
        m_tabbar.onTabChange += OnTabChange;
        // Either event re-reads current state: a player info change updates the currency, and a
        // bubble change updates the markers.
        AddEventListener("mainplayer_info_change", UpdateView);
        AddEventListener("ui_bubble_change", UpdateBubble);
    }

    private void UpdateBubble()
    {
        GameCore.BubbleManager.ShowBubble("Quiz", m_btnRecord.transform, false, true, GridLayoutGroup.Corner.UpperRight);
        // The task tab's own bubble object is shown whenever BubbleManager.HasAnyBubble(1) is
        // true.
        m_btnTaskBubble.TrySetActive(GameCore.BubbleManager.HasAnyBubble(1));
    }

    void OnTabChange(string tabName)
    {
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
        //默认进入第一个tab界面
        m_tabbar.ShowTab(0);
        m_title.text = QuizManager.GetSeasonTitle();
        UpdateView();
        UpdateBubble();
    }

    public override void Update()
    {
    }


    private void UpdateView()
    {
        // Player info may not be there yet; the currency text is left unchanged until the
        // info-change event fires.
        if (MainPlayer.playerInfo == null)
        {
            return;
        }

        m_money_text.text = MainPlayer.playerInfo.quiz.ToString();
    }
}
