/*
 * Shows a matchmaking wait panel with an elapsed-time counter and a spinning loading icon. OnShow
 * resets the counter and decides whether the cancel button appears. Update adds frame time and
 * shows it as hh:mm:ss. Cancelling runs the static CanCleFun callback if one is set; otherwise it
 * sends a stop-match message and removes PlayerProxy's match timer. Either way the callback is
 * then cleared and the panel hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMatchingTips : BasePanel
{
	private RectTransform m_rectTxtMask;
	private Button m_btnStopMatch;
	private float m_fCostTime;
	private float m_fGuessTime;
	private Text m_txtCostTime;
	private Text m_txtPreTime;
	private GameObject m_loading;
	private Image m_rotLoad;
	private int m_timeOutId = -1;
	/// <summary>
	/// Static, so it is shared by every instance; it replaces the default cancel path for one click
	/// only, because OnCloseMatching clears it.
	/// </summary>
	public static System.Action CanCleFun;
	public PanelMatchingTips()
	{
		SetPanelPrefabPath("UI/Team/PanelMatchingTips");
		AddPreLoadRes("UI/Team/PanelMatchingTips", EResType.UI);
	}
	public override void Init()
	{
		m_rectTxtMask = m_tran.Find("frame/dot").gameObject.AddMissingComponent<RectTransform>();
		Vector2 sizeDelta = m_rectTxtMask.sizeDelta;
		m_txtCostTime = m_tran.Find("frame/costtime/Text").GetComponent<Text>();
		m_btnStopMatch = m_tran.Find("frame/Button").GetComponent<Button>();
		m_loading = m_tran.FindChild("frame/SearchLoading").gameObject;
		m_rotLoad = m_tran.Find("frame/SearchLoading/load").GetComponent<Image>();
		// The icon keeps this one-eighth arc; Update spins it rather than changing the fill.
		m_rotLoad.fillAmount = 0.125f;
	}
	public override void InitEvent()
	{
		UGUIClickHandler.Get(m_btnStopMatch).onClick += OnCloseMatching;
	}
	public override void OnShow()
	{
		SoundManager.Instance.PlayUISound("StartMatch", 1f);
		m_fCostTime = 0f;
		// m_params[0] is unboxed as long, so the caller must pass a long and not an int.
		if (HasParams(1))
		{
			// With a player id parameter, the cancel button shows only for the player's own id;
			// with no parameter it always shows.
			if ((long)m_params[0] == PlayerSystem.roleId)
			{
				m_btnStopMatch.gameObject.TrySetActive(true);
			}
			else
			{
				m_btnStopMatch.gameObject.TrySetActive(false);
			}
		}
		else
		{
			m_btnStopMatch.gameObject.TrySetActive(true);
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
		removeTimeOutWait(m_timeOutId);
	}
	public override void Update()
	{
		m_fCostTime += Time.deltaTime;
		// Example at 3725 seconds: hours 1, minutes (3725 - 3600) / 60 = 2, seconds 3725 % 60 = 5,
		// shown as "01:02:05".
		int hours = (int)m_fCostTime / 3600;
		int minutes = ((int)m_fCostTime - hours * 3600) / 60;
		int seconds = (int)m_fCostTime % 60;
		m_txtCostTime.text = string.Format(GetTimeStr(hours) + ":" + GetTimeStr(minutes) + ":" + GetTimeStr(seconds));
		// The negative z angle scaled by deltaTime turns the icon clockwise at about 500 degrees
		// per second at any frame rate.
		m_rotLoad.transform.Rotate(0f, 0f, (0f - Time.deltaTime) * 500f, Space.Self);
	}
	private string GetTimeStr(int time)
	{
		if (time < 10)
		{
			return "0" + time;
		}
		return time.ToString();
	}
	private void OnCloseMatching(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (CanCleFun != null)
		{
			CanCleFun();
		}
		else
		{
			NetClient.Send(new tos_player_stop_match());
			// The search waits on the match timer PlayerProxy set, which sends the match request.
			removeTimeOutWait(global::Game.PlayerProxy.matchTimerId);
		}
		// Cleared after both branches so a custom callback never carries over to a later cancel.
		CanCleFun = null;
		HidePanel();
	}
	private void removeTimeOutWait(int id)
	{
		// -1 marks that no timer is held.
		if (id != -1)
		{
			TimerManager.RemoveTimeOut(id);
			id = -1;
		}
	}
}
