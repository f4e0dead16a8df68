/*
 * Shows the state of one target point: a lock while it is neither current nor finished, an icon
 * and fill ring while it is the current target, and a finish mark once done. Its id arrives
 * through OnOccupyTargetPoint, which also registers for point-change events; until then m_targetId
 * stays 0. Update keeps the ring fill at the play model's occupy rate while this point is current.
 * SetMaxRate places a small marker on a ring of radius 30 at a given percentage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class OccupyTargetPointRate : MonoBehaviour
{
	private Image m_imgIcon;
	private Image m_imgLock;
	private Image m_imgRateBg;
	private Image m_imgRate;
	private Image point_rate;
	private GameObject finishObj;
	private GameObject m_movepoint_num;
	private Text m_movepoint_txt;

	private int m_targetId;
	private OwPlayModel playModel;
	private float m_TargetRate;


	// Use this for initialization
	void Start ()
	{
		m_imgIcon = transform.Find("Icon").GetComponent<Image >();
		m_imgLock=transform.Find("Lock").GetComponent<Image >();
		m_imgRateBg=transform.Find("OccupyRateBg").GetComponent<Image >();
		m_imgRate=transform.Find("OccupyRate").GetComponent<Image>();
		point_rate=transform.Find("OccupyRate/rateS").GetComponent<Image>();
		finishObj=transform.Find("finish").gameObject;
		m_movepoint_num=transform.Find("MyNum").gameObject;
		m_movepoint_txt = transform.Find("MyNum/Text").GetComponent<Text>();
		playModel = global::졶.WorldManager.singleton.GetPlayModel() as OwPlayModel;

	}
	void OnOccupyTargetPoint(int id )
	{
		// Listeners are added only here, so a widget whose id is never set never reacts to point
		// changes.
		m_targetId = id;
		AddEvent ();
	}
	protected  void AddEvent()
	{
		GameDispatcher.AddEventListener<int>(GameEvents.occupy_point_change, OnOccupyPointChange);
		GameDispatcher.AddEventListener(GameEvents.occupy_state_change, OnOccupyStateChange);
	}
	protected  void RemoveEvent()
	{
		GameDispatcher.RemoveEventListener<int>(GameEvents.occupy_point_change, OnOccupyPointChange);
		GameDispatcher.RemoveEventListener(GameEvents.occupy_state_change, OnOccupyStateChange);
	}

	private void OnOccupyPointChange(int id)
	{
		// A target id of 0 means there is no current target, so every widget shows its lock.
		if (playModel.targetId == 0) 
		{
			ExtendFuncHelper.TrySetActive (m_imgLock.gameObject, true);
			ExtendFuncHelper.TrySetActive (m_imgIcon.gameObject, false);
			ExtendFuncHelper.TrySetActive (m_imgRateBg.gameObject, false);
			ExtendFuncHelper.TrySetActive (m_imgRate.gameObject, false);
			return;
		}
		if (playModel.targetId == m_targetId) 
		{
			// The ring is shown only once occupation of this point has started.
			if (playModel.occupyRate > 0) 
			{
				ExtendFuncHelper.TrySetActive (m_imgRateBg.gameObject, true);
				ExtendFuncHelper.TrySetActive (m_imgRate.gameObject, true);

			} 
			else 
			{
				ExtendFuncHelper.TrySetActive (m_imgRateBg.gameObject, false);
				ExtendFuncHelper.TrySetActive (m_imgRate.gameObject, false);
			}
			ExtendFuncHelper.TrySetActive (m_imgLock.gameObject, false);
			ExtendFuncHelper.TrySetActive (m_imgIcon.gameObject, true);

			// The count badge shows leftTeamNum only when the local team attacks and the count is
			// positive.
			if (playModel.IsMyTeamAttack && playModel.leftTeamNum > 0) 
			{
				ExtendFuncHelper.TrySetActive (m_movepoint_num, true);
				m_movepoint_txt.text = playModel.leftTeamNum.ToString ();
			} 
			else 
			{
				ExtendFuncHelper.TrySetActive (m_movepoint_num, false);
			}
		}
		else if (playModel.IsTargetFinished (m_targetId)) 
		{
			// A finished point drops the ring and clears its fill to 0, so it starts empty if
			// shown again.
			ExtendFuncHelper.TrySetActive (m_imgRateBg.gameObject, false);
			ExtendFuncHelper.TrySetActive (m_imgRate.gameObject, false);
			m_imgRate.fillAmount = 0;
			ExtendFuncHelper.TrySetActive (m_imgLock.gameObject, false);
			ExtendFuncHelper.TrySetActive (m_imgIcon.gameObject, false);
			ExtendFuncHelper.TrySetActive (finishObj, true);
			ExtendFuncHelper.TrySetActive (m_movepoint_num, false);

		}
		else 
		{
			ExtendFuncHelper.TrySetActive (m_imgLock.gameObject, true);
			ExtendFuncHelper.TrySetActive (m_imgIcon.gameObject, false);
			ExtendFuncHelper.TrySetActive (m_imgRateBg.gameObject, false);
			ExtendFuncHelper.TrySetActive (m_imgRate.gameObject, false);
		}
	}

	public void SetMaxRate(int type, float rate)
	{
		// Angle in radians, starting at 90 degrees and going clockwise by rate percent of a full
		// turn. Rate 0 gives about 1.57, so x = 0 and y = 30; rate 25 gives 0, so x = 30 and y =
		// 0. For rates from 0 to 100, the value stays between about -4.71 and 1.57, so the
		// cosine-for-x branch applies.
		double _Reference = (90 - 360 * rate / 100) * Math.PI / 180;
		float _x = 30f * (float)((_Reference > 180) ? Math.Sin(_Reference) : Math.Cos(_Reference));
		float _y = 30f * (float)((_Reference > 180) ? Math.Cos(_Reference) : Math.Sin(_Reference));
		ExtendFuncHelper.TrySetActive (point_rate.gameObject, true);
		// Rotation is 270 - 3.6 * rate degrees, so rate 0 gives 270 and rate 25 gives 180.
		point_rate.transform.localEulerAngles = new Vector3 (0, 0, 270 - 360 * rate / 100);
		point_rate.transform.localPosition = new Vector3 (_x, _y, 0);
	}

	//事件处理
	private void OnOccupyStateChange()
	{

	}

	private void OnDestroy()
	{
		RemoveEvent ();
	}

	void Update () 
	{
		// Only the widget for the current target follows the live rate.
		if (m_targetId == playModel.targetId)
			m_imgRate.fillAmount = playModel.occupyRate / 100f;
	}
}
