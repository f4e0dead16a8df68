/*
 * Draws the achievement category tab, which can open a list of sub-tabs. OnSetData looks up the
 * sub-titles for the line's ModuleTag and shows the SubObj container only when there is more than
 * one. A click on Background raises OnClickTab first. It then either fills and opens the sub-tab
 * grid, or, with one or no sub-titles, raises OnSelectSubTab with the tab's own line. Choosing a
 * sub-tab row puts its TeamTagName on the label, closes the grid and its backdrop, and raises
 * OnSelectSubTab with that row. Awake must run before OnSetData, and OnSetData before any click,
 * because the handlers read the fields and sub-titles that those calls fill in.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemAchieveTitleRender_2 : ItemRender
{
    /// <summary>
    /// 选中子页签
    /// </summary>
    public static Action<ItemAchieveTitleRender_2,ConfigAchievementLine> OnSelectSubTab;
    /// <summary>
    /// 点击标题页签
    /// </summary>
    public static Action OnClickTab;
	Text m_Label;
	GameObject m_SubObj;
	DataGrid m_Grid;
	GameObject m_Checkmark;

    GameObject m_SubBg;
	ConfigAchievementLine[] subtitles;

    public override void Awake()
	{
		m_Label = m_tran.Find("Label").GetComponent<Text>();
        m_Checkmark = m_tran.Find("Background/Checkmark").gameObject;
		m_Grid = m_tran.Find("SubObj/grid").gameObject.AddComponent<DataGrid>();
		m_Grid.SetItemRender(m_tran.Find("SubObj/grid/render").gameObject,typeof(ItemAchieveTitleSubRender_2));
		m_Grid.onItemSelected += OnSubTabSelected;
		m_SubObj = m_tran.Find("SubObj").gameObject;
		m_SubBg = m_tran.Find("SubObj/Bg").gameObject;
        UGUIClickHandler.Get(m_tran.Find("Background")).onPointerClick += (target,eventData) =>
        {
            if (OnClickTab != null)
            {
                OnClickTab();
            }
            #region -----临时修改子页签显示-----
            // With two or more sub-titles the list opens and the label goes back to the module
            // name, undoing any sub-tab name shown before.
            if (subtitles.Length > 1)
            {
                ExtendFuncHelper.TrySetActive(m_Grid.gameObject, true);
                m_Grid.Data = subtitles;
                m_Label.text = (m_renderData as ConfigAchievementLine).ModuleTagName;
                ExtendFuncHelper.TrySetActive(m_SubBg,true);
            }
            else
            {
                if (OnSelectSubTab != null) OnSelectSubTab(this,m_renderData as ConfigAchievementLine);
            }
            #endregion
        };
        // A click on the backdrop behind the open list closes it, through the ShowSubType setter.
        UGUIClickHandler.Get(m_SubBg).onPointerClick += (target, eventData) =>
         {
             this.ShowSubType = false;
         };


	}

    void OnSubTabSelected(System.Object data)
    {
        m_Label.text = (data as ConfigAchievementLine).TeamTagName;
        #region -----临时修改子页签显示-----
        // The grid and backdrop are closed here before the event is raised, so listeners see the
        // list already shut.
        ExtendFuncHelper.TrySetActive(m_Grid.gameObject,false);
        ExtendFuncHelper.TrySetActive(m_SubBg, false);
        #endregion

        if (OnSelectSubTab != null) OnSelectSubTab(this,data as ConfigAchievementLine);
    }

	protected override void OnSetData(System.Object data)
	{
		ConfigAchievementLine line = data as ConfigAchievementLine;
		m_Label.text = line.ModuleTagName;

		subtitles = ConfigManager.GetConfig<ConfigAchievement>().GetSubTitle(line.ModuleTag);
        if (subtitles.Length > 1)
        {
            ExtendFuncHelper.TrySetActive(m_SubObj,true);
        }
		else
        {
            ExtendFuncHelper.TrySetActive(m_SubObj, false);
        }
	}

	public bool Select
    {
        set
        {
            ExtendFuncHelper.TrySetActive(m_Checkmark,value);
        }
    }

    public bool ShowSubType
    {
        set
        {
            ExtendFuncHelper.TrySetActive(m_Grid.gameObject, value);
            // Hiding also hides the backdrop. Showing leaves the backdrop as it is, so it only
            // appears when the Background click path turns it on.
            if(!value)
            {
                ExtendFuncHelper.TrySetActive(m_SubBg, false);
            }
        }
    }
}

public class ItemAchieveTitleSubRender_2 : ItemRender
{
    Text m_Label;
    public override void Awake()
    {
        m_Label = m_tran.Find("Label").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        ConfigAchievementLine line = data as ConfigAchievementLine;
        // Each sub-tab row shows the line's team tag name, which is the same text the parent label
        // takes when this row is chosen.
        m_Label.text = line.TeamTagName;
    }
}
