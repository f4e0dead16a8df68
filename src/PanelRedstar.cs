/*
 * Lists the welfare entries of a red star event in a data grid of ItemRedstar items and shows the
 * player's star count. OnShow builds one RedstarData per welfare id configured for the event.
 * ResetStarNum then pushes the list to the grid and reads the count of item STAR_ID. The same
 * refresh runs on every ui_event_data_change, so grid and count follow event updates.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RedstarData
{
	public int welId;
}

public class PanelRedstar : BasePanel
{
	/// <summary>
	/// Item id whose held count is shown as the star total.
	/// </summary>
	public static int STAR_ID = 5012;
	protected DataGrid m_childDataGrid;
	
	protected ItemEventTitle m_eventTitle;
	protected int m_id;
	protected List<RedstarData> m_lstRedstarData;
	protected Text m_txtStarNum;
	
	public PanelRedstar()
	{
		// 设置面板路径，参数：1. prefab路径，2. 面板类型（Window、Widget），默认为Window
		SetPanelPrefabPath("UI/Event/PanelRedstar");
		
		// 添加预加载资源，参数：1. 资源路径，2. 资源类型（UI、Texture、Atlas、Item、Music、Sound、Effect），3. 资源优先级（1为最高）
		AddPreLoadRes("UI/Event/PanelRedstar", EResType.UI);
		AddPreLoadRes("UI/Event/ItemRedstar", EResType.UI);
		AddPreLoadRes("Atlas/Event", EResType.Atlas);
	}
	
	// 初始化
	public override void Init()
	{	
		// find("name")即找UI下对应的gameObject，然后就能使用GameObject下的所有组件了
		// find可以多层级查找，以‘/’相隔
		// 若是object下有自定义组件，则AddComponent(参数：组件类名)
		m_lstRedstarData = new List<RedstarData>();
		m_childDataGrid = find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
		m_childDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Event/ItemRedstar"), typeof(ItemRedstar));

		m_txtStarNum = find("star_sum").GetComponent<Text>();
	}
	
	public override void Update()
	{
	}
	
	// 初始化具体事件（按钮添加响应函数等）
	public override void InitEvent()
	{
		AddEventListener("ui_event_data_change", ResetStarNum);
	}
	
	public override void OnShow()
	{
		if (HasParams(1) == false)
			return;
		m_eventTitle = m_params[0] as ItemEventTitle;
		m_id = (int)m_params[1];
		
		var config = ConfigManager.GetConfig<ConfigEvent>();
		var line = config.GetLine(m_id);
		if (line == null || line.Welfare == null || line.Welfare.Length == 0)
			return;
		// Cleared before refilling so that showing the panel again does not duplicate entries.
		m_lstRedstarData.Clear();
		for (int i = 0;i < line.Welfare.Length;i ++)
		{
			RedstarData pData = new RedstarData();
			pData.welId = line.Welfare[i];
			m_lstRedstarData.Add(pData);
		}
		ResetStarNum();
		
	}

    void ResetStarNum()
	{
		// A fresh array copy of the list is handed to the grid on every refresh.
		m_childDataGrid.Data = m_lstRedstarData.ToArray();
		m_txtStarNum.text = EventManager.GetEventItemNum(STAR_ID).ToString();
	}
	
	public override void OnHide()
	{
	}
	
	public override void OnBack()
	{
	}
	
	public override void OnDestroy()
	{
	}
}
