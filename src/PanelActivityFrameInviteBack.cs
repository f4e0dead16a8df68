/*
 * Shows an invite-back activity: advert picture, end-time countdown, the player's own role id as a
 * copyable code and two progress counters. OnShow fills these from the theme config line named by
 * m_params[0] and requests gift info from the server, which it does even when no params were
 * passed. Toc_player_get_oldplayer_gift_info writes the invite and pop gift counts from that data
 * into the two progress labels. Update ticks the countdown, and ACTIVITYFRAME_UPDATE_EVENT reruns
 * OnShow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PanelActivityFrameInviteBack : BasePanel
{
    private Image m_advertPic;
    private Text m_txtTime;
    private Image m_btnCopy;
    private Text m_txtCode;

    private ConfigEventListLine m_eventList;
    private int m_restTime;
    private float m_timeClick;

    private p_player_event serverData;
    private int eventStatus;

    public PanelActivityFrameInviteBack()
    {
        SetPanelPrefabPath("UI/ActivityFrame/PanelActivityFrameInviteBack");

        AddPreLoadRes("UI/ActivityFrame/PanelActivityFrameInviteBack", EResType.UI);
        AddPreLoadRes("Atlas/ActivityFrame", EResType.Atlas);
    }

    public override void Init()
    {
        m_advertPic = m_tran.Find("AdvertPic").GetComponent<Image>();
        m_txtTime = m_tran.Find("time_txt").GetComponent<Text>();
        m_btnCopy = m_tran.Find("btn_copy").GetComponent<Image>();
        m_txtCode = m_tran.Find("TxtCode").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_btnCopy.gameObject).onPointerClick += onClickBtnCopyHandler;
        this.AddEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent);
    }

    private void UpdateEvent()
    {
        OnShow();
    }

    private void onClickBtnCopyHandler(GameObject target, PointerEventData eventData)
    {
        // Copies whatever the code label shows, which OnShow sets to the player's role id.
        SdkManager.CopyToClipBoard(m_txtCode.text);
    }

    public override void OnShow()
    {
        eventStatus = 0;
        m_restTime = -1;
        serverData = null;

        // Without a theme id only the gift info request goes out; picture, time and code labels
        // keep what they showed before.
        if (m_params == null || m_params.Length <= 0)
        {
            NetLayer.Send(new tos_player_get_oldplayer_gift_info());
            return;
        }
        

        ConfigEventThemeLine line = ConfigManager.GetConfig<ConfigEventTheme>().GetLine(m_params[0]);
        ExtendFuncHelper.SetSprite(m_advertPic, ResourceManager.LoadSprite("ActivityFrame", line.AdvertPic));

        string newPlayerTimeDes = ActivityFrameDataManager.GetNewPlayerTimeDes((int)m_params[0]);
        if (!string.IsNullOrEmpty(newPlayerTimeDes))
        {
            m_txtTime.text = newPlayerTimeDes;
        }
        else
        {
            if (line.EndTimeDec == "" || line.EndTimeDec == null)
            {
                m_restTime = (int)TimeUtil.GetRemainTime(uint.Parse(line.EndTime)).TotalSeconds;
                m_txtTime.text = "Event Countdown: " + TimeUtil.FormatTime(m_restTime, 4) + "End";
            }
            else
            {
                m_txtTime.text = line.EndTimeDec;
            }
        }
        // The invite code is the player's role id written as plain decimal text.
        m_txtCode.text = PlayerSystem.roleId.ToString();

        NetLayer.Send(new tos_player_get_oldplayer_gift_info());

    }


    private void Toc_player_get_oldplayer_gift_info(toc_player_get_oldplayer_gift_info data)
    {
        // The labels are looked up by path each time rather than kept from Init. Counts are shown
        // against fixed maxima, e.g. 7 invite gifts reads "7/30".
        m_tran.Find("TxtProcess1").GetComponent<Text>().text = data.invite_gift_cnt + "/30";
        m_tran.Find("TxtProcess2").GetComponent<Text>().text = data.pop_gift_cnt + "/10";
    }

    public override void OnHide() { }

    public override void OnBack() { }

    public override void OnDestroy() { GameDispatcher.RemoveEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent); }

    public override void Update()
    {
        // Counting stops at zero, or when OnShow left -1 because the theme gives a fixed end-time
        // text.
        if (m_restTime <= 0)
        {
            return;
        }
        m_timeClick += Time.deltaTime;
        if (m_timeClick >= 1f)
        {
            m_timeClick = 0f;
            m_restTime--;
            m_txtTime.text = "Event Countdown: " + TimeUtil.FormatTime(m_restTime, 4) + "End";
        }
    }
}
