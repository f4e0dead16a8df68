/*
 * List-item renderers for the achievement screen. The two achievement renderers differ only in the
 * detail panel their click opens. Each shows one configured achievement line. If
 * AchieveManager.m_HighestDic holds a reward record for that line's ID, the item switches to the
 * achievement actually rewarded, showing its name, reward date and normal shading. Otherwise the
 * item is grayed and shows the configured line as not yet had. ItemAchieveTitleRender is a module
 * tab: with more than one sub-title it opens a grid of ItemAchieveTitleSubRender items, and
 * otherwise it reports the module line straight away through the static OnSelectSubTab.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using UnityEngine.EventSystems;

public class ItemAchieveDataRender : ItemRender
{
    private Text m_txtName;
    private Text m_txtTime;
    private Image m_cupBadge;
    private Image m_icon;
    private UIEffect m_shiningEffecter;//获得成就时的特效
    private ConfigAchievementLine m_config;

    public override void Awake()
    {
        // Children are looked up under m_tran from ItemRender; a missing child makes GetComponent
        // throw.
        m_txtName = m_tran.Find("txt_name").GetComponent<Text>();
        m_txtTime = m_tran.Find("txt_time").GetComponent<Text>();

        m_cupBadge = m_tran.Find("img_cup").GetComponent<Image>();
        m_icon = m_tran.Find("img_icon").GetComponent<Image>();

        // A long press asks GetMiniTipData for the tip, so the tip follows whatever m_config the
        // last OnSetData left.
        MiniTipsManager miniTipsManager = MiniTipsManager.get(gameObject);
        miniTipsManager.miniTipsLongPressedDataFunc = GetMiniTipData;

        //添加点击事件
        EventTriggerListener.Get(gameObject).SetOnClick(OnClickTriggerEvent);
    }


    protected override void OnSetData(object data)
    {
        // Data must be a ConfigAchievementLine; any other type gives null and throws at
        // config.Name.
        ConfigAchievementLine config = (data as ConfigAchievementLine);
        m_txtName.text = config.Name;
        m_config = config;
        //m_icon
        if (m_shiningEffecter != null)
        {
            m_shiningEffecter.Destroy();
            m_shiningEffecter = null;
        }
        // The key is the configured line's ID, but the stored record names the achievement
        // actually rewarded, which may be a different line.
        if (AchieveManager.m_HighestDic.ContainsKey(config.ID))
        {
            achievement_reward_time newConfig = AchieveManager.m_HighestDic[config.ID];
            //实际已经领取的团队成就
            ConfigAchievementLine realConfig = ConfigManager.GetConfig<ConfigAchievement>().GetLine(newConfig.achievement_id);
            // From here, tips use the rewarded line, while m_renderData still holds the configured
            // one.
            m_config = realConfig;
            //转入触发条件
            this.gameObject.name = realConfig.ID.ToString();
            System.DateTime dt = TimeUtil.GetTime(newConfig.rewarded_time);
            m_txtName.text = realConfig.Name;
            // Year, month and day are printed without zero padding, joined by dots and followed by
            // "get".
            m_txtTime.text = string.Format("{0}.{1}.{2} get", dt.Year, dt.Month, dt.Day);

            // The gray shader is turned off explicitly, so a reused item that was grayed earlier
            // returns to normal.
            Util.SetGoGrayShader(this.gameObject, false);
            ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadSprite("Achievement", realConfig.Icon));
            m_icon.SetNativeSize();
            // The cup sprite name is "icon_cup_" followed by the line's Badge value.
            ExtendFuncHelper.SetSprite(m_cupBadge, ResourceManager.LoadSprite("Achievement", "icon_cup_" + realConfig.Badge));
        }
        else
        {
            //将原本生产的图片设置为灰色混合
            Util.SetGoGrayShader(this.gameObject, true);
            this.gameObject.name = config.ID.ToString();
            // The not-yet-had state uses gray text.
            m_txtTime.text = "Haven't had";
            m_txtTime.color = new Color(0.635f, 0.635f, 0.635f);

            // The icon and cup come from the configured line, because no rewarded line exists for
            // it.
            ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadSprite("Achievement", config.Icon));
            m_icon.SetNativeSize();
            ExtendFuncHelper.SetSprite(m_cupBadge, ResourceManager.LoadSprite("Achievement", "icon_cup_" + config.Badge));
        }

    }


    /// <summary>
    /// 获取小提示的数据的委托方法
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    private MiniTipsData GetMiniTipData(GameObject go)
    {
        // Before the first SetData there is no line, and returning null gives the tip manager no
        // data.
        if (m_config == null)
        {
            return null;
        }

        return new MiniTipsData()
        {
            name = m_config.Name,
            dec = m_config.Desc
        };
    }

    /// <summary>
    /// 事件触发
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnClickTriggerEvent(GameObject go, PointerEventData eventData)
    {
        // The panel receives m_renderData, the configured line passed to SetData, not the rewarded
        // line held in m_config.
        UIManager.PopPanel<PanelAchieveDetial>(new object[] { this.m_renderData }, true, null, false, LayerType.POP, true, 0.5f);
    }
}

/// <summary>
/// Same behaviour as ItemAchieveDataRender, except that a click opens PanelAchieveDetial_2.
/// </summary>
public class ItemAchieveDataRender_2 : ItemRender
{
    private Text m_txtName;
    private Text m_txtTime;
    private Image m_cupBadge;
    private Image m_icon;
    private UIEffect m_shiningEffecter;//获得成就时的特效
    private ConfigAchievementLine m_config;

    public override void Awake()
    {
        m_txtName = m_tran.Find("txt_name").GetComponent<Text>();
        m_txtTime = m_tran.Find("txt_time").GetComponent<Text>();

        m_cupBadge = m_tran.Find("img_cup").GetComponent<Image>();
        m_icon = m_tran.Find("img_icon").GetComponent<Image>();

        MiniTipsManager miniTipsManager = MiniTipsManager.get(gameObject);
        miniTipsManager.miniTipsLongPressedDataFunc = GetMiniTipData;

        //添加点击事件
        EventTriggerListener.Get(gameObject).SetOnClick(OnClickTriggerEvent);
    }


    protected override void OnSetData(object data)
    {
        ConfigAchievementLine config = (data as ConfigAchievementLine);
        // A ConfigAchievementLine is required here as well; other data types throw on the null
        // result.
        m_txtName.text = config.Name;
        m_config = config;
        //m_icon
        if (m_shiningEffecter != null)
        {
            m_shiningEffecter.Destroy();
            m_shiningEffecter = null;
        }
        if (AchieveManager.m_HighestDic.ContainsKey(config.ID))
        {
            achievement_reward_time newConfig = AchieveManager.m_HighestDic[config.ID];
            //实际已经领取的团队成就
            ConfigAchievementLine realConfig = ConfigManager.GetConfig<ConfigAchievement>().GetLine(newConfig.achievement_id);
            m_config = realConfig;
            //转入触发条件
            this.gameObject.name = realConfig.ID.ToString();
            System.DateTime dt = TimeUtil.GetTime(newConfig.rewarded_time);
            m_txtName.text = realConfig.Name;
            m_txtTime.text = string.Format("{0}.{1}.{2} get", dt.Year, dt.Month, dt.Day);

            Util.SetGoGrayShader(this.gameObject, false);
            ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadSprite("Achievement", realConfig.Icon));
            m_icon.SetNativeSize();
            ExtendFuncHelper.SetSprite(m_cupBadge, ResourceManager.LoadSprite("Achievement", "icon_cup_" + realConfig.Badge));
        }
        else
        {
            //将原本生产的图片设置为灰色混合
            Util.SetGoGrayShader(this.gameObject, true);
            this.gameObject.name = config.ID.ToString();
            // Gray text and a gray shader mark the not-yet-had state.
            m_txtTime.text = "Haven't had";
            m_txtTime.color = new Color(0.635f, 0.635f, 0.635f);

            ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadSprite("Achievement", config.Icon));
            m_icon.SetNativeSize();
            ExtendFuncHelper.SetSprite(m_cupBadge, ResourceManager.LoadSprite("Achievement", "icon_cup_" + config.Badge));
        }

    }


    /// <summary>
    /// 获取小提示的数据的委托方法
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    private MiniTipsData GetMiniTipData(GameObject go)
    {
        if (m_config == null)
        {
            return null;
        }

        return new MiniTipsData()
        {
            name = m_config.Name,
            dec = m_config.Desc
        };
    }

    /// <summary>
    /// 事件触发
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnClickTriggerEvent(GameObject go, PointerEventData eventData)
    {
        // Like the first renderer, this passes the configured line from m_renderData to the panel.
        UIManager.PopPanel<PanelAchieveDetial_2>(new object[] { this.m_renderData }, true, null, false, LayerType.POP, true, 0.5f);
    }
}

/// <summary>
/// Module tab on the achievement screen. It opens a sub-title grid or selects its line directly,
/// depending on how many sub-titles the module has.
/// </summary>
public class ItemAchieveTitleRender : ItemRender
{
    /// <summary>
    /// Static, so one handler serves every tab; it receives the tab and the chosen line.
    /// </summary>
    public static Action<ItemAchieveTitleRender, ConfigAchievementLine> OnSelectSubTab;

    /// <summary>
    /// Static; raised on every tab click, before the tab opens its grid or selects.
    /// </summary>
    public static Action OnClickTab;

    private Text m_txtLabel;
    private GameObject m_goSubTab;
    private DataGrid m_gridDataSub;
    private GameObject m_goSelect;
    private GameObject m_goBg;

    private ConfigAchievementLine[] m_configLines;

    public override void Awake()
    {
        m_txtLabel = m_tran.Find("Label").GetComponent<Text>();
        m_goSelect = m_tran.Find("Background/Checkmark").gameObject;
        // The DataGrid component is added at runtime, with the "render" child as its template and
        // ItemAchieveTitleSubRender as its item type.
        m_gridDataSub = m_tran.Find("SubObj/grid").gameObject.AddComponent<DataGrid>();

        m_gridDataSub.SetItemRender(m_tran.Find("SubObj/grid/render").gameObject, typeof(ItemAchieveTitleSubRender));
        // Picking a row in the sub grid goes to OnSelectIndex.
        m_gridDataSub.onItemSelected += OnSelectIndex;

        //折叠，张开目标
        m_goSubTab = m_tran.Find("SubObj").gameObject;
        m_goBg = m_tran.Find("SubObj/Bg").gameObject;

        // Clicking the tab's background opens or selects. Clicking the SubObj backdrop closes the
        // grid through ShowSubType.
        UGUIClickHandler.Get(m_tran.Find("Background")).SetOnClick(OnClickTabBtn);
        UGUIClickHandler.Get(m_goBg).SetOnClick(OnClickBg);
    }

    /// <summary>
    /// 点击BG事件
    /// </summary>
    /// <param name="go"></param>
    /// <param name="bgEvent"></param>
    void OnClickBg(GameObject go, PointerEventData bgEvent)
    {
        ShowSubType = false;
    }

    /// <summary>
    /// 点击Tab事件
    /// </summary>
    /// <param name="go"></param>
    /// <param name="tabEvent"></param>
    void OnClickTabBtn(GameObject go, PointerEventData tabEvent)
    {
        if (OnClickTab != null)
        {
            OnClickTab();
        }
        // m_configLines comes from OnSetData, so a click before any data is set throws. A module
        // with three sub-titles fills and opens the grid; a module with one calls OnSelectSubTab
        // directly.
        if (m_configLines.Length > 1)
        {
            ExtendFuncHelper.TrySetActive(m_gridDataSub.gameObject, true);
            m_gridDataSub.Data = m_configLines;
            // While the grid is open, the label goes back to the module name.
            m_txtLabel.text = (m_renderData as ConfigAchievementLine).ModuleTagName;

            //set bg
            ExtendFuncHelper.TrySetActive(m_goBg, true);
        }
        else
        {
            if (OnSelectSubTab != null)
            {
                OnSelectSubTab(this, m_renderData as ConfigAchievementLine);
            }
        }
    }

    void OnSelectIndex(object data)
    {
        // The label shows the chosen sub-title, and the grid and backdrop are hidden before
        // listeners run.
        m_txtLabel.text = (data as ConfigAchievementLine).TeamTagName;

        ExtendFuncHelper.TrySetActive(m_gridDataSub.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_goBg, false);
        if (OnSelectSubTab != null)
        {
            OnSelectSubTab(this, data as ConfigAchievementLine);
        }
    }

    protected override void OnSetData(object data)
    {
        ConfigAchievementLine config = (data as ConfigAchievementLine);
        m_txtLabel.text = config.ModuleTagName;

        // Sub-titles are the config lines that share this tab's ModuleTag.
        ConfigAchievementLine[] lines = ConfigManager.GetConfig<ConfigAchievement>().GetSubTitle(config.ModuleTag);
        m_configLines = lines;

        // The sub area is shown only when there is a choice to make.
        if (lines.Length > 1)
        {
            ExtendFuncHelper.TrySetActive(m_goSubTab, true);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_goSubTab, false);
        }
    }

    /// <summary>
    /// 选中标识
    /// </summary>
    public bool Select
    {
        set
        {
            ExtendFuncHelper.TrySetActive(m_goSelect, value);
        }
    }

    /// <summary>
    /// 显示成就小类
    /// </summary>
    public bool ShowSubType
    {
        set
        {
            // Setting true shows only the grid; the backdrop is shown only by a tab click.
            ExtendFuncHelper.TrySetActive(m_gridDataSub.gameObject, value);

            if (!value)
            {
                ExtendFuncHelper.TrySetActive(m_goBg, false);
            }
        }
    }
}

public class ItemAchieveTitleSubRender : ItemRender
{
    private Text m_txtLabel;

    public override void Awake()
    {
        // A sub item only needs its label.
        m_txtLabel = m_tran.Find("Label").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        ConfigAchievementLine config = (data as ConfigAchievementLine);
        // Rows show TeamTagName, the same text the tab label takes after selection.
        m_txtLabel.text = config.TeamTagName;
    }
}
