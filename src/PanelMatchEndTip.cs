/*
 * Shows a tip with a countdown on its top line when the match is closing. SetSceneClose runs from
 * the "game_scene_close" event, or from OnShow when WorldManager already holds a close time. It
 * sets the format and m_fTime, and Update counts m_fTime down by frame time and rewrites the top
 * line while it is above zero. SetSceneClose resets the stored close time to 0 so a later OnShow
 * does not start the same countdown again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMatchEndTip : BasePanel
{
    const string UpTextFormatCanLeave = "Waiting for reconnection: {0}";
    const string DownTextFormatCanLeave = "You can leave the match without any punishment after the countdown ends.";

    const string UpTextFormatSceneClose = "Match ends in: {0}";
    const string DownTextFormatSceneClose = "Someone left the match. This match won't be counted.";

    const string UpTextFormatHasPlayerGiveUp = "Someone already gave up";
    const string DownTextFormatHasPlayerGiveUp = "You can actively leave. The system will determine as defeat. No punishment.";

    Text m_upText;
    Text m_downText;

    /// <summary>
    /// Seconds left; Update counts down only while this is above zero.
    /// </summary>
    float m_fTime;

    /// <summary>
    /// Format with one {0} slot for the time; it must be set before m_fTime goes positive, because
    /// Update formats with it.
    /// </summary>
    string m_upTextFormat;

    GameObject m_goTip;

    public PanelMatchEndTip()
    {
        SetPanelPrefabPath("UI/Battle/PanelMatchEndTip");

        AddPreLoadRes("UI/Battle/PanelMatchEndTip", EResType.UI, 0);
        AddPreLoadRes("Atlas/Battle2", EResType.Atlas, 0);
    }

    public override void Init()
    {
        m_goTip = m_tran.Find("tip").gameObject;
        m_upText = m_tran.Find("tip/textUp").GetComponent<Text>();
        m_downText = m_tran.Find("tip/textDown").GetComponent<Text>();

        ShowTip(false);
    }

    public override void InitEvent()
    {
        AddEventListener("ow_game_score_change", OnGameScoreChange);
        AddEventListener("battle_get_game_info", OnGameScoreChange);
        AddEventListener<int>("game_scene_close", SetSceneClose);
    }

    public override void OnShow()
    {
        OnGameScoreChange();
        if(global::졶.WorldManager.singleton.GetSceneCloseTime() > 0)
        {
            // If a close began before this panel was shown, the seconds left are passed on as the
            // countdown length.
            SetSceneClose((int)(global::졶.WorldManager.singleton.GetSceneCloseTime() - Time.realtimeSinceStartup));
        }
    }

    public override void OnHide() { }
    public override void OnBack() { }

    public override void OnDestroy()
    {

    }

    public override void Update()
    {
        if(m_fTime > 0)
        {
            m_fTime -= Time.deltaTime;
            if(m_upText == null)
            {
                return;
            }

            // Truncates and clamps the remaining time, e.g. 4.9 s shows 4, and a last frame at
            // -0.02 shows 0.
            m_upText.text = string.Format(m_upTextFormat, TimeUtil.FormatTime((int)Mathf.Max(m_fTime, 0), 0u, false));

            
        }
    }

    void OnGameScoreChange()
    {
    }

    void SetCanLeave(int leaveTime)
    {
        m_upTextFormat = UpTextFormatCanLeave;
        m_downText.text = DownTextFormatCanLeave;

        m_fTime = leaveTime;

        ShowTip(true);
    }

    void SetSceneClose(int closeTime)
    {
        //清理时间
        global::졶.WorldManager.singleton.SetSceneCloseTime(0);

        m_upTextFormat = UpTextFormatSceneClose;
        m_downText.text = DownTextFormatSceneClose;

        m_fTime = closeTime;
        // Writes the text at once so the tip shows the time before the first Update.
        m_upText.text = string.Format(m_upTextFormat, TimeUtil.FormatTime((int)Mathf.Max(m_fTime, 0), 0u, false));

        ShowTip(true);
    }

    void SetHasPlayerGiveUp()
    {
        m_upText.text = UpTextFormatHasPlayerGiveUp;
        m_downText.text = DownTextFormatHasPlayerGiveUp;

        // Zero keeps Update from overwriting the fixed top text set above.
        m_fTime = 0;
        ShowTip(true);
    }

    void ShowTip(bool isShow)
    {
        if(m_goTip != null)
        {
            ExtendFuncHelper.TrySetActive(m_goTip.gameObject, isShow);
        }
    }
}
