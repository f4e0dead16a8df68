/*
 * Runs a rate-us reward flow: a comment button opens the configured link and reports the comment,
 * then a get button claims the reward. OnShow and OnHide both request the comment guide info, and
 * the ACTIVITYFRAME_UPDATE_COMMENT listener receives a reset timestamp and sets the buttons from
 * ActivityFrameDataManager.commentState, with 0 showing comment and 1 showing get. Update counts
 * down to the reward reset and, once the count reaches zero, shows a prompt until the comment
 * button is pressed again. The two Toc_ handlers swap or disable the buttons and request the info
 * again so the state refreshes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PanelActivityFrameLikeGo : BasePanel
{
    private Button m_btnComment;
    private Button m_btnGet;

    private int m_restTime;
    private float m_timeClick;

    private Text m_txtTime;
    private bool m_isCountTime;

    private ConfigEventListLine m_cfgEvent;

    public PanelActivityFrameLikeGo()
    {
        SetPanelPrefabPath("UI/ActivityFrame/PanelActivityFrameLikeGo");

        AddPreLoadRes("UI/ActivityFrame/PanelActivityFrameLikeGo", EResType.UI);

        AddPreLoadRes("Atlas/ActivityFrame", EResType.Atlas);
        AddPreLoadRes("Atlas/Activity", EResType.Atlas);
    }

    public override void Init()
    {
        m_btnComment = m_tran.Find("BtnComment").GetComponent<Button>();
        m_btnGet = m_tran.Find("BtnGet").GetComponent<Button>();
        m_btnComment.enabled = true;
        m_txtTime = m_tran.Find("time_txt").GetComponent<Text>();
        // The event config line is read once; its GoURL is the link the comment button opens.
        m_cfgEvent = ConfigManager.GetConfig<ConfigEventList>().GetLine(1971);
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_btnComment.gameObject).onPointerClick += OnClickComment;
        UGUIClickHandler.Get(m_btnGet.gameObject).onPointerClick += OnClickGet;
        this.AddEventListener<long>("ACTIVITYFRAME_UPDATE_COMMENT", UpdateComment);
    }


    public void OnClickComment(GameObject target, PointerEventData eventData)
    {
        // Clearing the flag makes Update hide the reset prompt until another countdown runs.
        m_isCountTime = false;
        if (m_cfgEvent != null && m_cfgEvent.GoURL != null)
        {
            Application.OpenURL(m_cfgEvent.GoURL);
        }
        if (ActivityFrameDataManager.commentState == 0)
        {
            // The comment report is sent five seconds later, and only when commentState is 0 at
            // click time.
            TimerManager.SetTimeOut(5f, () => { NetLayer.Send(new tos_player_comment_guide_comment()); }, true);
        }
    }

    public void OnClickGet(GameObject target, PointerEventData eventData)
    {
        // Both the enabled flag and commentState 1 are required; the claim reply clears the flag,
        // which blocks repeat claims.
        if (m_btnGet.enabled && ActivityFrameDataManager.commentState == 1)
        {
            NetLayer.Send(new tos_player_take_comment_reward());
        }
    }


    public override void OnShow()
    {
        NetLayer.Send(new tos_player_view_comment_guide_info());
    }

    private void UpdateComment(long startTime)
    {
        // A reset time still in the future starts a countdown of the difference in seconds, so
        // startTime of now plus 90 gives m_restTime 90; a past time hides the text.
        if (startTime >= TimeUtil.GetNowTimeStamp())
        {
            m_txtTime.gameObject.TrySetActive(true);
            m_restTime = -1;
            m_restTime = (int)startTime - TimeUtil.GetNowTimeStamp();
            m_txtTime.text = "Time for Reward reset:" + TimeUtil.FormatTime(m_restTime, 4);
        }
        else
        {
            m_restTime = -1;
            m_txtTime.gameObject.TrySetActive(false);
        }

        // Any commentState other than 0 or 1 leaves both buttons as they were.
        if (ActivityFrameDataManager.commentState == 0)
        {

            m_btnComment.gameObject.TrySetActive(true);
            m_btnGet.gameObject.TrySetActive(false);
        }
        else if (ActivityFrameDataManager.commentState == 1)
        {
            m_btnComment.gameObject.TrySetActive(false);
            m_btnGet.gameObject.TrySetActive(true);
            Util.SetGoGrayShader(m_btnGet.gameObject, false);
            m_btnGet.enabled = true;
        }
    }

    public override void OnHide() { NetLayer.Send(new tos_player_view_comment_guide_info()); }

    public override void OnBack() { }

    public override void OnDestroy() { }

    public override void Update()
    {
        if (m_restTime > 0)
        {
            m_timeClick += Time.deltaTime;
            if (m_timeClick >= 1f)
            {
                m_timeClick = 0f;
                m_restTime--;
                m_txtTime.text = "Time for Reward reset:" + TimeUtil.FormatTime(m_restTime, 4);
                m_txtTime.gameObject.TrySetActive(true);
            }
            // The flag records that a countdown ran, so when it reaches zero the next branch shows
            // the reset prompt rather than hiding the text.
            m_isCountTime = true;

        }
        else if (m_isCountTime)
        {
            m_txtTime.text = "Reward reset,rate us to claim";
            m_txtTime.gameObject.TrySetActive(true);

        }
        else
        {
            m_txtTime.gameObject.TrySetActive(false);
        }
    }

    private void Toc_player_comment_guide_comment(toc_player_comment_guide_comment data)
    {
        // The comment was accepted, so the get button replaces the comment button before fresh
        // info is requested.
        m_btnComment.gameObject.TrySetActive(false);
        m_btnGet.gameObject.TrySetActive(true);
        NetLayer.Send(new tos_player_view_comment_guide_info());
    }

    private void Toc_player_take_comment_reward(toc_player_take_comment_reward data)
    {
        // The reward line's items are shown in a popup, then the get button is disabled and
        // greyed.
        ConfigRewardLine line = ConfigManager.GetConfig<ConfigReward>().GetLine(data.reward_id);
        PanelRewardItemTipsWithEffect.DoShow(line.ItemList, true, LayerType.POP);
        m_btnGet.enabled = false;
        Util.SetGoGrayShader(m_btnGet.gameObject, true);
        NetLayer.Send(new tos_player_view_comment_guide_info());
    }
}
