/*
 * Shows announcement 2 from the announcement config, with its name as the title and its content in
 * a scrolling text, re-read on every show.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelRechargeDoubleReturn : BasePanel
{
	protected Text m_txtContent;
	protected Text m_txtTitle;
	
	public PanelRechargeDoubleReturn()
	{
		// 设置面板路径，参数：1. prefab路径，2. 面板类型（Window、Widget），默认为Window
		SetPanelPrefabPath("UI/Event/PanelRechargeDoubleReturn");
		
		// 添加预加载资源，参数：1. 资源路径，2. 资源类型（UI、Texture、Atlas、Item、Music、Sound、Effect），3. 资源优先级（1为最高）
		AddPreLoadRes("UI/Event/PanelRechargeDoubleReturn", EResType.UI);
		AddPreLoadRes("Atlas/Event", EResType.Atlas);
	}
	
	// 初始化
	public override void Init()
	{
		// find("name")即找UI下对应的gameObject，然后就能使用GameObject下的所有组件了
		// find可以多层级查找，以‘/’相隔
		// 若是object下有自定义组件，则AddComponent(参数：组件类名)
		m_txtTitle = find("title").GetComponent<Text>();

		m_txtContent = find("scroll/content").GetComponent<Text>();
	}
	
	public override void Update()
	{
	}
	
	// 初始化具体事件（按钮添加响应函数等）
	public override void InitEvent()
	{

	}
	
	public override void OnShow()
	{
		InitContent();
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

	protected void InitContent()
	{
        var config = ConfigManager.GetConfig<ConfigAnnouncement>();
        var line = config.GetLine(2);
        m_txtTitle.text = line.Name;
        string cont = "";
		string cont2 = "";
		cont = line.Content;
		// Config text stores line breaks as a backslash followed by n; these become real newlines,
		// so a\nb displays on two lines.
		cont2 = cont.Replace ("\\n", "\n");
		m_txtContent.text = cont2;
	}
}
