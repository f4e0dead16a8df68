/*
 * Renders one match row for guessing: time, title, both teams' names and logos, and a guess button
 * for each team. A click sends the team id, name and the row's match data out through the
 * ui_panelquiz_select event. Matches whose status is not 2 get an overlay reading Ended or Closed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class QuizItemRender : ItemRender {

    /// <summary>
    /// Both ids start at -1 and are copied from seasonData in OnSetData; guessWhoWin ignores ids of
    /// zero or below, so clicks before data is set do nothing.
    /// </summary>
    public int m_teamA_id = -1;
    public int m_teamB_id = -1;

    private Text    m_txtTime;

    private Text    m_txtTitle;

    private Text    m_txtNameTeam1;
    private Text    m_txtNameTeam2;

    private Image   m_icoTeam1;
    private Image   m_icoTeam2;

    private GameObject  m_goGuess1;
    private GameObject  m_goGuess2;

    private GameObject  m_goUnable;
    private Text        m_txtUnable;

    private QuizDataWebMergeData   m_data;


    public override void Awake() {
        var tran = transform;
        m_txtTime = tran.Find("match_time").GetComponent<Text>();
        m_txtTitle = tran.Find("match_name").GetComponent<Text>();
        m_txtNameTeam1 = tran.Find("Team1/name").GetComponent<Text>();
        m_txtNameTeam2 = tran.Find("Team2/name").GetComponent<Text>();
        m_icoTeam1 = tran.Find("Team1/logo/image").GetComponent<Image>();
        m_icoTeam2 = tran.Find("Team2/logo/image").GetComponent<Image>();
        m_goGuess1 = tran.Find("Team1/guessBtn").gameObject;
        m_goGuess2 = tran.Find("Team2/guessBtn").gameObject;
        m_goUnable = tran.Find("unableStatus").gameObject;
        m_txtUnable = tran.Find("unableStatus/Text").GetComponent<Text>();

        UGUIClickHandler.Get(m_goGuess1).onPointerClick += OnGroup1Click;
        UGUIClickHandler.Get(m_goGuess2).onPointerClick += OnGroup2Click;
    }

    private void OnGroup1Click(GameObject target, PointerEventData eventData) {
        if(m_data != null) {
            guessWhoWin(m_teamA_id, m_data.team_A_name);
        }
    }

    private void OnGroup2Click(GameObject target, PointerEventData eventData) {
        if (m_data != null) {
            guessWhoWin(m_teamB_id, m_data.team_B_name);
        }
    }

    /// <summary>
    /// teamName defaults to "null" and is only passed on with the event.
    /// </summary>
    private void guessWhoWin(int teamId,string teamName = "null") {

        if (teamId > 0 && m_data != null) {
            Debug.Log(string.Format("【赛季】guessWhoWin投注id: {0}", teamId));
            GameDispatcher.Dispatch<int ,string,QuizDataWebMergeData>("ui_panelquiz_select", teamId, teamName, m_data);
        }
    }

    protected override void OnSetData(object data) {

        // The overlay is hidden first because rows are reused; only a status other than 2 shows it
        // again.
        ExtendFuncHelper.TrySetActive(m_goUnable, false);

        var info = data as QuizDataWebMergeData;
        m_data = info;

        if(info == null || info.seasonData == null) {
            return;
        }

        m_teamA_id = info.seasonData.team_A;
        m_teamB_id = info.seasonData.team_B;

        m_txtTime.text = info.getTimeStr();
        m_txtTitle.text = info.seasonData.title;
        m_txtNameTeam1.text = info.team_A_name;
        m_txtNameTeam2.text = info.team_B_name;

        // The indexed biaozhi icon is set at once and replaced by the team logo when
        // LoadCacheSprite calls back, with the image material reset to null.
        ExtendFuncHelper.SetSprite(m_icoTeam1, ResourceManager.LoadSprite("Icon", string.Format("biaozhi_{0}", info.team_A_Index)));
        ExtendFuncHelper.SetSprite(m_icoTeam2, ResourceManager.LoadSprite("Icon", string.Format("biaozhi_{0}", info.team_B_Index)));

        ResourceManager.LoadCacheSprite(info.team_A_logo, (s) =>
        {
            m_icoTeam1.sprite = s;
            m_icoTeam1.material = null;
        });

        ResourceManager.LoadCacheSprite(info.team_B_logo, (s) =>
        {
            m_icoTeam2.sprite = s;
            m_icoTeam2.material = null;
        });

        if (2 != info.seasonData.status) {
            ExtendFuncHelper.TrySetActive(m_goUnable, true);
            // Status 3 reads Ended, and any other status except 2 reads Closed.
            m_txtUnable.text = (3 == info.seasonData.status) ? "Ended" : "Closed";
        }
    }
}
