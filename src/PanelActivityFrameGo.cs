/*
 * Shows one activity theme as an advert picture, an end-time line and a single action button tied
 * to the theme's first listed event. OnShow reads the theme config line named by m_params[0] and
 * fills the picture and time text. It then resolves the event line and sets the button's sprite,
 * position and visibility, storing m_eventList and eventStatus for the click handler to read
 * later. A click either sends a reward claim or opens the event's URL or page, depending on
 * eventStatus. Update ticks any countdown OnShow started, and the ACTIVITYFRAME_UPDATE_EVENT
 * listener reruns OnShow so the panel redraws from current data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelActivityFrameGo : BasePanel
{
    private Image m_advertPic;
    private Text m_txtTime;
    private Text m_txtProcess;
    private Image m_btnGetImage;

    /// <summary>
    /// Event config line for the theme's first event id; set in OnShow and read on click for Id,
    /// GoURL and GoPage.
    /// </summary>
    private ConfigEventListLine m_eventList;
    /// <summary>
    /// Seconds left in the countdown; -1, or any value at or below zero, keeps Update from touching
    /// the time text.
    /// </summary>
    private int m_restTime;
    /// <summary>
    /// Accumulates frame time until a full second has passed; OnShow does not reset it, so a
    /// leftover fraction carries into the next showing.
    /// </summary>
    private float m_timeClick;

    private p_player_event serverData;
    /// <summary>
    /// For server events: 1 makes a click send the reward claim, 0 makes it open the URL or page,
    /// and -1 greys the button and a click does nothing. Client events keep the 0 set at the start
    /// of OnShow.
    /// </summary>
    private int eventStatus;

    public PanelActivityFrameGo()
    {
        SetPanelPrefabPath("UI/ActivityFrame/PanelActivityFrameGo");

        AddPreLoadRes("UI/ActivityFrame/PanelActivityFrameGo", EResType.UI);

        AddPreLoadRes("Atlas/ActivityFrame", EResType.Atlas);
        AddPreLoadRes("Atlas/Activity", EResType.Atlas);
    }

    public override void Init()
    {
        m_advertPic = m_tran.Find("AdvertPic").GetComponent<Image>();
        m_txtTime = m_tran.Find("time_txt").GetComponent<Text>();
        m_btnGetImage = m_tran.Find("Btn_goGet").GetComponent<Image>();
        m_txtProcess = m_tran.Find("process_txt").GetComponent<Text>();
        // Init shows the progress text, but every OnShow hides it again until progress data and a
        // position are found.
        m_txtProcess.gameObject.TrySetActive(true);
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_btnGetImage.gameObject).onPointerClick += onClickPageGOHandler;
        this.AddEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent);
    }

    private void UpdateEvent()
    {
        OnShow();
    }

    private void onClickPageGOHandler(GameObject target, PointerEventData eventData)
    {
        if (eventStatus == 1)
        {
            NetLayer.Send(new tos_player_take_event_reward() { event_id = m_eventList.Id });
        }
        else if (eventStatus == 0)
        {
            // GoURL is checked before GoPage, so when both are filled only the URL opens and the
            // panel does not change.
            if (m_eventList != null && m_eventList.GoURL != null && m_eventList.GoURL != "")
            {
                if (Driver.m_platform == EnumPlatform.web)
                {
                    // On the web build the link goes through the platform call with the "_blank"
                    // target; every other platform uses Unity's Application.OpenURL.
                    PlatformAPI.Call("openURL", m_eventList.GoURL, "_blank");
                }
                else
                {
                    Application.OpenURL(m_eventList.GoURL);
                }
            }
            else if (m_eventList != null && m_eventList.GoPage != null && m_eventList.GoPage != "")
            {
                // After moving to the target panel, the PanelEvent panel is hidden as well if one
                // exists.
                UIManager.GotoPanel(m_eventList.GoPage);
                PanelEvent panelEvent = UIManager.GetPanel<PanelEvent>();
                if (panelEvent != null)
                {
                    panelEvent.HidePanel();
                }
            }
        }
    }

	public override void OnShow()
	{
        // Each showing starts from status 0, no countdown and hidden progress text; the early
        // returns below leave these values in place.
        eventStatus = 0;
        m_restTime = -1;
        serverData = null;
        m_txtProcess.gameObject.TrySetActive(false);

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
                // EndTime is a numeric string, and uint.Parse throws if it is not. The remaining
                // seconds become m_restTime, which Update counts down: 3725 seconds left shows
                // 3725, then 3724 after the next full second.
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
        if (m_eventList == null)
        {
            return;
        }

        p_player_event playerEvent = ActivityFrameDataManager.getEventData(m_eventList.Id);
        if (playerEvent != null)
        {
            // Progress reads as progress/total, e.g. 3/10, but stays hidden unless GoPageProTxtPos
            // gives at least two coordinates.
            m_txtProcess.text = playerEvent.progress + "/" + playerEvent.total;
            if (m_eventList.GoPageProTxtPos != null && m_eventList.GoPageProTxtPos.Length > 1)
            {
                m_txtProcess.rectTransform.localPosition = new Vector3((float)m_eventList.GoPageProTxtPos[0], (float)m_eventList.GoPageProTxtPos[1], 0f);
                m_txtProcess.gameObject.TrySetActive(true);
            }
        }
        if (m_eventList.GoPagePos == null || m_eventList.GoPagePos.Length <= 1)
        {
            // Fewer than two configured coordinates fall back to a fixed default button position.
            m_btnGetImage.rectTransform.localPosition = new Vector3(97f, -195f, 0f);
        }
        else
        {
            m_btnGetImage.rectTransform.localPosition = new Vector3((float)m_eventList.GoPagePos[0], (float)m_eventList.GoPagePos[1], 0f);
        }

        // Client events have no server status: the button appears only when GoPageImg names a
        // sprite, and eventStatus stays 0 so a click navigates.
        if (m_eventList.EventType == "client")
        {
            if (m_eventList.GoPageImg == null || m_eventList.GoPageImg == "")
            {
                m_btnGetImage.gameObject.TrySetActive(false);
            }
            else
            {
                m_btnGetImage.gameObject.TrySetActive(true);
                ExtendFuncHelper.SetSprite(m_btnGetImage, ResourceManager.LoadSprite("Activity", m_eventList.GoPageImg));
            }
        }
        else
        {
            m_btnGetImage.gameObject.TrySetActive(true);
            serverData = ActivityFrameDataManager.getEventData(m_eventList.Id);
            // The status picks the sprite: -1 gets the grey get sprite, 0 the go-get sprite, and
            // any other value the event's own GoPageImg.
            eventStatus = ActivityFrameDataManager.getEventSatus(serverData);
            if (eventStatus == -1)
            {
                ExtendFuncHelper.SetSprite(m_btnGetImage, ResourceManager.LoadSprite("Activity", "actFrame_get"));
                Util.SetGrayShader(m_btnGetImage);
            }
            else if (eventStatus == 0)
            {
                ExtendFuncHelper.SetSprite(m_btnGetImage, ResourceManager.LoadSprite("Activity", "actFrame_goGet"));
            }
            else
            {
                ExtendFuncHelper.SetSprite(m_btnGetImage, ResourceManager.LoadSprite("Activity", m_eventList.GoPageImg));
            }
        }
    }

	public override void OnHide() {}

	public override void OnBack() {}

	public override void OnDestroy() { GameDispatcher.RemoveEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent); }

    public override void Update()
    {
        // Nothing happens once the count reaches zero or when no countdown was started, so the
        // text keeps its last value.
        if (m_restTime <= 0)
        {
            return;
        }
        m_timeClick += Time.deltaTime;
        // Example: with 0.98 accumulated and a 0.03 frame the total is 1.01; it is reset to 0 and
        // m_restTime drops by one, and the extra 0.01 is discarded.
        if (m_timeClick >= 1f)
        {
            m_timeClick = 0f;
            m_restTime--;
            m_txtTime.text = "Event Countdown: " + TimeUtil.FormatTime(m_restTime, 4) + "End";
        }
    }
}
