/*
 * Lets the player enter a friend's numeric id to bind an invite, next to an advert picture and
 * end-time countdown for the activity theme. OnShow fills picture and time from the theme line
 * named by m_params[0], then reads the first event's status data for server events only. The
 * submit button trims and parses the typed id and sends tos_player_oldplayer_invite; input that is
 * not a number shows a tip instead. Update ticks the countdown, and ACTIVITYFRAME_UPDATE_EVENT
 * reruns OnShow.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PanelActivityFrameInviteBind : BasePanel
{
    private Image m_advertPic;
    private Text m_txtTime;
    private Image m_btnSubmit;

    private ConfigEventListLine m_eventList;
    private int m_restTime;
    private float m_timeClick;

    private p_player_event serverData;
    private int eventStatus;

    private InputField m_inputTxt;


    public PanelActivityFrameInviteBind()
    {
        SetPanelPrefabPath("UI/ActivityFrame/PanelActivityFrameInviteBind");

        AddPreLoadRes("UI/ActivityFrame/PanelActivityFrameInviteBind", EResType.UI);
        AddPreLoadRes("Atlas/ActivityFrame", EResType.Atlas);
    }

    public override void Init()
    {
        m_advertPic = m_tran.Find("AdvertPic").GetComponent<Image>();
        m_txtTime = m_tran.Find("time_txt").GetComponent<Text>();
        m_btnSubmit = m_tran.Find("btn_submit").GetComponent<Image>();
        m_inputTxt = m_tran.Find("InputText").GetComponent<InputField>();
        m_inputTxt.gameObject.AddComponent<InputFieldFix>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_btnSubmit.gameObject).onPointerClick += onClickBtnSumbitHandler;
        this.AddEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent);
    }

    private void UpdateEvent()
    {
        OnShow();
    }

    private void onClickBtnSumbitHandler(GameObject target, PointerEventData eventData)
    {
        // Whitespace around the id is removed first; an empty field sends nothing and shows no
        // tip.
        string strId = m_inputTxt.text.Trim();
        if(strId != "" && strId != null)
        {
            long friendId = 0;
            // long.TryParse accepts only a whole number in range: " 1024 " sends player_id 1024,
            // while "10a4" or a value too large for a long shows the Friend ID error tip.
            if (long.TryParse(strId, out friendId))
            {
                NetLayer.Send(new tos_player_oldplayer_invite() { player_id = friendId });
            }
            else
            {
                TipsManager.Instance.ShowTips("Friend ID error", default(Vector4), default(Vector2), 3, 1f);
            }
        }
    }

    public override void OnShow()
    {
        // State is reset first, so the early returns below leave no countdown running and status
        // 0.
        eventStatus = 0;
        m_restTime = -1;
        serverData = null;

        if (m_params == null || m_params.Length <= 0)
        {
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
        if (line.EventList == null || line.EventList.Length <= 0)
        {
            return;
        }
        m_eventList = ConfigManager.GetConfig<ConfigEventList>().GetLine(line.EventList[0]);
        // Client events and missing event lines stop here, so serverData stays null and
        // eventStatus stays 0.
        if (m_eventList == null || m_eventList.EventType == "client")
        {
            return;
        }
        serverData = ActivityFrameDataManager.getEventData(m_eventList.Id);
        eventStatus = ActivityFrameDataManager.getEventSatus(serverData);
    }

    public override void OnHide() { }

    public override void OnBack() { }

    public override void OnDestroy() { GameDispatcher.RemoveEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent); }

    public override void Update()
    {
        // Counting runs only while seconds remain; each full second of summed frame time lowers it
        // by one and rewrites the text.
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
