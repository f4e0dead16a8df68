/*
 * Renders one tab in the event panel's list and sends clicks on it to PanelEvent. OnSetData names
 * the GameObject after the tab, sets the title and the corner state icon, and then refreshes the
 * notification bubble. ResetBubble decides whether the bubble shows by tab kind: an activity
 * theme, the red-star tab, the seven-day tab, or an ordinary event whose welfare ids are checked
 * through EventManager.HasWelfare.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemEventTitle : ItemRender
{
    EventTitleData mData;
    private Text m_title;
    private Image m_stateIcon;
    private GameObject m_stateObj;
    private GameObject m_bubble;

    enum View
    {
        VIEW_VIEW = 0,
        VIEW_EXCHANGE = 1,
        VIEW_WELFARE = 2,
        VIEW_SEVEN   = 3,
    }

    #region ImplementInterface
    public override void Awake()
    {
        m_title = transform.Find("label").GetComponent<Text>();
        m_stateIcon = transform.Find("state").GetComponent<Image>();
        m_stateObj = transform.Find("state").gameObject;
        m_bubble = transform.Find("bubble_tip").gameObject;
        UGUIClickHandler.Get(transform).onPointerClick += OnTabBtnClick;
    }

    protected override void OnSetData(object data)
    {
        mData = data as EventTitleData;
        // The GameObject name becomes the view key that OnTabBtnClick passes on as target.name.
        name = mData.name;
        m_title.text = mData.title;
        // The icon is turned on first so that states 1 to 3 show it. State 0 hides it, and any
        // other value keeps it visible with its previous sprite.
        ExtendFuncHelper.TrySetActive(m_stateObj, true);
        if (mData.state == 0)
            ExtendFuncHelper.TrySetActive(m_stateObj, false);
        else if (mData.state == 1)
            ExtendFuncHelper.SetSprite(m_stateIcon, ResourceManager.LoadSprite(AtlasName.Event, "new"));
        else if (mData.state == 2)
            ExtendFuncHelper.SetSprite(m_stateIcon, ResourceManager.LoadSprite(AtlasName.Event, "time"));
        else if(mData.state == 3)
            ExtendFuncHelper.SetSprite(m_stateIcon, ResourceManager.LoadSprite(AtlasName.Event, "hot"));
        ResetBubble();
    }
    #endregion

    public void OnTabBtnClick(GameObject target, PointerEventData eventData)
    {
        PanelEvent panel = UIManager.GetPanel<PanelEvent>();
        panel.OnSwitchToView(target.name, this, mData.id);
    }

    /// <summary>
    /// The order of checks matters: a name that parses as an integer is treated as an activity
    /// theme before any special view names are compared.
    /// </summary>
    public void ResetBubble()
    {
        int eventId = 0;
        if(int.TryParse(mData.name, out eventId))
        {
            ExtendFuncHelper.TrySetActive(m_bubble, ActivityFrameDataManager.activityThemeHasBubble(eventId));
            return;
        }

        if (mData.name == PanelEvent.VIEW_RED_STAR)
        {
            ExtendFuncHelper.TrySetActive(m_bubble, false);
            return;
        }

        ConfigEvent evConfig = ConfigManager.GetConfig<ConfigEvent>();
        if (mData.name == PanelEvent.VIEW_7_HAPPY_DAY)
        {
            for (int i = 0; i < 7; i++)
            {
                ConfigEventLine eventLine = evConfig.GetLine(mData.id+i);
                if (eventLine != null && eventLine.EventId != 0)
                {
                    if (eventLine != null && eventLine.Welfare != null && eventLine.Welfare.Length != 0 && EventManager.HasWelfare(eventLine.Welfare[0]))
                    {
                        ExtendFuncHelper.TrySetActive(m_bubble, true);
                        return;
                    }
                }
            }
        }

        ConfigEventLine line = evConfig.GetLine(mData.id);
        // A missing line, an EventId of 0 or an empty welfare list returns early and leaves the
        // bubble in whatever state it had before.
        if (line == null || line.EventId == 0)
            return;
        if (line.Welfare == null || line.Welfare.Length == 0)
            return;
        // One claimable welfare is enough to show the bubble. The bubble is hidden only when every
        // id has been checked.
        for (int j = 0; j < line.Welfare.Length; j++)
        {
            if (EventManager.HasWelfare(line.Welfare[j]))
            {
                ExtendFuncHelper.TrySetActive(m_bubble, true);
                return;
            }
        }
        ExtendFuncHelper.TrySetActive(m_bubble, false);
    }
}
