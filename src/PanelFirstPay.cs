/*
 * A popup panel built around event 1607. OnShow reads the event status and shows either a pay
 * button, which opens PanelRecharge and closes this popup, or a claim button, which sends a reward
 * request. The same status check runs again whenever ACTIVITYFRAME_UPDATE_EVENT fires, so the
 * buttons follow server-side changes to the event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelFirstPay: BasePanel
{
	public PanelFirstPay()
	{
		SetPanelPrefabPath("UI/Member/PanelFirstPay");
		AddPreLoadRes("UI/Member/PanelFirstPay", EResType.UI, 0);
	}

	private Button m_btnPay;

	private Button m_btnGet;

	public override void Init()
	{
		m_btnPay = ((Transform)m_tran).Find("frame/btn_pay").GetComponent<Button>();
		m_btnGet = ((Transform)m_tran).Find("frame/btn_get").GetComponent<Button>();
		// The claim handler uses Button.enabled as a one-shot flag, so the button has to start
		// enabled here.
		m_btnGet.enabled = true;
	}

	public override void InitEvent()
	{
		UGUIClickHandler.Get(((Transform)m_tran).Find("frame/Close").gameObject).AddClickListener(((GameObject go, PointerEventData eventData) =>
		{
			HidePanel();
		}));

		UGUIClickHandler.Get(m_btnPay.gameObject).AddClickListener(((GameObject go, PointerEventData eventData) =>
		{
			// The recharge panel is opened before this popup hides itself.
			UIManager.PopPanel<PanelRecharge>(null, true, null, false, LayerType.POP, false);
			HidePanel();
		}));

		UGUIClickHandler.Get(m_btnGet.gameObject).AddClickListener(((GameObject go, PointerEventData eventData) =>
		{
			// Clearing the flag after one send ignores further clicks, so repeated taps send only
			// one request.
			if (m_btnGet.enabled)
			{
				NetManager.Send(new tos_player_take_event_reward
				{
					event_id = 1607
				});
				Util.SetGoGrayShader(m_btnGet.gameObject, true);
				m_btnGet.enabled = false;

			}
		}));
		AddEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent);
	}

	public override void OnShow()
	{
		p_player_event eventData = ActivityFrameDataManager.getEventData(1607);
		// Status 0 shows only the pay button. Status 1 shows only the claim button. Any other
		// value shows the claim button greyed out.
		int num = ActivityFrameDataManager.getEventSatus(eventData);
		if (num == 0)
		{
			ExtendFuncHelper.TrySetActive(m_btnPay.gameObject, true);
			ExtendFuncHelper.TrySetActive(m_btnGet.gameObject, false);
		}
		else if (num == 1)
		{
			ExtendFuncHelper.TrySetActive(m_btnPay.gameObject, false);
			ExtendFuncHelper.TrySetActive(m_btnGet.gameObject, true);
		}
		else
		{
			ExtendFuncHelper.TrySetActive(m_btnPay.gameObject, false);
			ExtendFuncHelper.TrySetActive(m_btnGet.gameObject, true);
			Util.SetGoGrayShader(m_btnGet.gameObject, true);
		}
	}

	private void UpdateEvent()
	{
		// Refreshing simply reapplies the status-to-button mapping from OnShow.
		OnShow();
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

	public override void Update()
	{
	}
}
