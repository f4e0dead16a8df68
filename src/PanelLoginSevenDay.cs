/*
 * Shows a seven-day login welfare. OnShow takes an event title and an activity id, resolves the
 * first welfare id configured for that activity, and renders login progress and a claim button
 * from the welfare event's status. Status 1, 2 and 3 map to not achieved, claimable and claimed.
 * Clicking when the status is 2 sends the claim to the server, marks the welfare claimed locally
 * and pops the configured reward items.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelLoginSevenDay : BasePanel
{
	protected GameObject m_goBtn; 
	protected Text m_txtBtn;
	protected Text m_txtLoginNum;
	
	protected ItemEventTitle m_eventTitle;
	protected int m_activityId;
	protected int m_welId;
	
	public PanelLoginSevenDay()
	{
		// 设置面板路径，参数：1. prefab路径，2. 面板类型（Window、Widget），默认为Window
		SetPanelPrefabPath("UI/Event/PanelLoginSevenDay");
		
		// 添加预加载资源，参数：1. 资源路径，2. 资源类型（UI、Texture、Atlas、Item、Music、Sound、Effect），3. 资源优先级（1为最高）
		AddPreLoadRes("UI/Event/PanelLoginSevenDay", EResType.UI);
		AddPreLoadRes("Atlas/Event", EResType.Atlas);
	}
	
	// 初始化
	public override void Init()
	{
		// find("name")即找UI下对应的gameObject，然后就能使用GameObject下的所有组件了
		// find可以多层级查找，以‘/’相隔
		// 若是object下有自定义组件，则AddComponent(参数：组件类名)
		m_goBtn = find("btn_get").gameObject;
		
		m_txtBtn = find("btn_get/Label").GetComponent<Text>();
		
		m_txtLoginNum = find("login_num").GetComponent<Text>();
	}
	
	public override void Update()
	{
	}
	
	// 初始化具体事件（按钮添加响应函数等）
	public override void InitEvent()
	{
		UIEventListener.Get(m_goBtn).onClick = OnClkGetGift;
	}
	
	public override void OnShow()
	{
		if (HasParams(1) == false)
			return;
		m_eventTitle = m_params[0] as ItemEventTitle;
		m_activityId = (int)m_params[1];
		var config = ConfigManager.GetConfig<ConfigEvent>();
		var line = config.GetLine(m_activityId);
		if (line == null || line.Welfare == null || line.Welfare.Length == 0)
			return;
		m_welId = line.Welfare[0];
		p_event _welevent = EventManager.GetWelfareEvent(m_welId);
		if (_welevent == null)
			return;
		// Progress is capped at 7, so extend 9 shows (7/7) and extend 3 shows (3/7).
		var day = (_welevent.extend >= 7 ? 7 : _welevent.extend);
		m_txtLoginNum.text = "(" + day + "/7)";
		// Claimed buttons are grayed while the other states keep the normal shader; any other
		// status leaves the button as it was.
		if (_welevent.status == 2)
		{
			m_txtBtn.text = "Claim";
			Util.SetNormalShader(m_goBtn.GetComponent<Image>());
		}
		else if (_welevent.status == 3)
		{
			m_txtBtn.text = "Claimed";
			Util.SetGrayShader(m_goBtn.GetComponent<Image>());
		}
		else if (_welevent.status == 1)
		{
			m_txtBtn.text = "Not achieved";
			Util.SetNormalShader(m_goBtn.GetComponent<Image>());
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

	protected void OnClkGetGift (GameObject target, PointerEventData eventData)
	{
		// The event is looked up again on click rather than cached, so the status reflects any
		// change since OnShow.
		p_event _welevent = EventManager.GetWelfareEvent(m_welId);
		if (_welevent == null)
			return;
		if (_welevent.status == 2)
		{
			tos_player_get_event proto = new tos_player_get_event();
			proto.id = m_welId;
			NetLayer.Send(proto);
			// Status becomes 3 locally right after sending, so a second click shows the claimed
			// tip instead of sending again.
			EventManager.SetWelfareStatus(m_welId, 3);
			m_txtBtn.text = "Claimed";
			Util.SetGrayShader(m_goBtn.GetComponent<Image>());
			ConfigEventWelfare config = ConfigManager.GetConfig<ConfigEventWelfare>();
			ConfigEventWelfareLine line = config.GetLine(m_welId);
			if (line != null)
			{
				PanelRewardItemTipsWithEffect.DoShow(line.Item, false);
			}
		}
		else if (_welevent.status == 3)
		{
			TipsManager.Instance.showTips("Claimed");
		}
		else if (_welevent.status == 1)
		{
			TipsManager.Instance.showTips("Unqualified");
		}
	}
}
