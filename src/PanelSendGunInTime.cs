/*
 * Shows a single welfare reward for an event and a button to claim it. OnShow resolves the first
 * welfare id in the event config. ResetWelfare caches its status and sets the button text and
 * shader, and it also runs on every ui_event_data_change. A click acts only when the cached status
 * is 2: it sends the claim, marks it claimed locally, refreshes the event title's bubble and pops
 * the configured reward items.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelSendGunInTime : BasePanel
{
	protected ItemEventTitle m_eventTitle;
	protected int m_id;
	
	protected GameObject m_goGet;
	protected Text m_txtGet;

	/// <summary>
	/// Status cached by ResetWelfare: 1 not achieved, 2 claimable, 3 claimed.
	/// </summary>
	protected int m_iStatus;
	protected int m_iWelId;
	
	public PanelSendGunInTime()
	{
		// 设置面板路径，参数：1. prefab路径，2. 面板类型（Window、Widget），默认为Window
		SetPanelPrefabPath("UI/Event/PanelSendGunInTime");
		
		// 添加预加载资源，参数：1. 资源路径，2. 资源类型（UI、Texture、Atlas、Item、Music、Sound、Effect），3. 资源优先级（1为最高）
		AddPreLoadRes("UI/Event/PanelSendGunInTime", EResType.UI);
		AddPreLoadRes("Atlas/Event", EResType.Atlas);
	}
	
	// 初始化
	public override void Init()
	{
		// find("name")即找UI下对应的gameObject，然后就能使用GameObject下的所有组件了
		// find可以多层级查找，以‘/’相隔
		// 若是object下有自定义组件，则AddComponent(参数：组件类名)
		m_goGet = find("btn_get").gameObject;
		
		m_txtGet = find("btn_get/Label").GetComponent<Text>();
	}
	
	public override void Update()
	{
	}
	
	// 初始化具体事件（按钮添加响应函数等）
	public override void InitEvent()
	{
		UIEventListener.Get(m_goGet).onClick = OnClkGet;

		AddEventListener("ui_event_data_change", ResetWelfare);
	}

	void OnClkGet(GameObject target, PointerEventData eventData)
	{
		// Clicks in any other state do nothing and show no tip.
		if (m_iStatus != 2)
			return;
		tos_player_get_event proto = new tos_player_get_event();
		proto.id = m_iWelId;
		NetLayer.Send(proto);
		// Marked claimed locally after sending; m_iStatus stays 2 until ResetWelfare runs again.
		EventManager.SetWelfareStatus(m_iWelId, 3);

        if (m_eventTitle != null)
        {
            m_eventTitle.ResetBubble();
        }

        ConfigEventWelfare config = ConfigManager.GetConfig<ConfigEventWelfare>();
        ConfigEventWelfareLine line = config.GetLine(m_iWelId);
        if (line != null)
        {
            PanelRewardItemTipsWithEffect.DoShow(line.Item, false);
        }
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
		m_iWelId = line.Welfare[0];
		ResetWelfare();
		
	}

	void ResetWelfare()
	{
		m_iStatus = EventManager.GetWelfareStatus(m_iWelId);
		if (m_iStatus == 1)
		{
			m_txtGet.text = "Not achieved";
			Util.SetNormalShader(m_goGet.GetComponent<Image>());
		}
		else if (m_iStatus == 2)
		{
			m_txtGet.text = "Claim";
			Util.SetNormalShader(m_goGet.GetComponent<Image>());
		}
		else if (m_iStatus == 3)
		{
			m_txtGet.text = "Claimed";
			Util.SetGrayShader(m_goGet.GetComponent<Image>());
		}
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
