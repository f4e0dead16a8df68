/*
 * Drives a horizontal progress bar for car-type points. Awake caches the child UI elements;
 * OnEnable rebuilds the bar with InitBar and subscribes to dispatcher events; OnDisable
 * unsubscribes. Each frame, Update computes a target fill from the distance already passed plus
 * the occupied share of the current point's segment, then slides the fill and the car marker
 * toward it at a fixed speed, showing a forward or back marker for the direction. InitBar places a
 * checkpoint image at the end of each car point's segment. When the last round reached a car
 * point, it also shows an end marker and spawns a world effect there. Point-change and
 * point-finish events recolour finished checkpoints in the attacking side's colour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class ADCarOccupy : MonoBehaviour
{
	/// <summary>
	/// Bar width in local units. With Rate_real_left at -219 the bar spans x = -219 to +219, so a
	/// fill f maps to x = -219 + 438 * f; for example, f = 0.5 gives 0.
	/// </summary>
	private readonly float Rate_Right = 438f;
	private readonly float Rate_real_left = -219;
	private readonly float Rate_right = 219;


	private Image m_imgBackgound;
	private Image m_Mask;
	private GameObject m_movepoint;
	private GameObject m_movepoint_back;
	private GameObject m_movepoint_forward;
	private Text m_movepoint_txt;

	private Image m_movepoint_p;
	private Image m_endPoint;

	private Image m_startPoint;
	/// <summary>
	/// Checkpoint images under checkPointObjs, matched by index to m_realPoints. InitBar indexes
	/// this list up to m_realPoints.Count, so the prefab needs at least that many children.
	/// </summary>
	private List<Image> m_points=new List<Image>();

	//内部参数
	private float m_real_left;
	private OwPlayModel m_playModel;
	/// <summary>
	/// Car-type points in the order of the scene's point list; rebuilt on every InitBar.
	/// </summary>
	private List<PointData> m_realPoints = new List<PointData>();
	private PointData m_PointData;
	private float m_TargetRate;

	private GameObject m_movePoint1;
	private GameObject m_movePoint2;
	private GameObject m_movepoint_num;

	void Awake()
	{
		m_points = new List<Image>();
	
		m_imgBackgound=transform.Find("bar_bg").GetComponent<Image>();
		m_Mask=transform.Find("bar").GetComponent<Image >();
		m_movepoint=transform.Find("carPoint").gameObject;
		m_movepoint_back=transform.Find("carPoint/backObj").gameObject;
		m_movepoint_forward=transform.Find("carPoint/forwardObj").gameObject;
		m_movepoint_txt = transform.Find("carPoint/forwardObj/MyNum/Text").GetComponent<Text>();
		m_movePoint1 = transform.Find("carPoint/forwardObj/Image1").gameObject;
		m_movePoint2 = transform.Find("carPoint/forwardObj/Image2").gameObject;
		m_movepoint_num = transform.Find("carPoint/forwardObj/MyNum").gameObject;


		m_movepoint_p=transform.Find("carPoint/p_img").GetComponent<Image>();
		m_endPoint=transform.Find("endCheckPoint").GetComponent<Image>();

		m_startPoint=transform.Find("startCheckPoint").GetComponent<Image>();


		Transform parent=transform.Find("checkPointObjs");
		// The cast yields null when the play model is not an OwPlayModel. Update checks for null,
		// but InitBar and the event handlers use the model directly.
		m_playModel = global::졶.WorldManager.singleton.GetPlayModel() as OwPlayModel;
		// Child order decides which image stands for which car point.
		for (int i = 0; i < parent.childCount; i++) {
			m_points.Add (parent.GetChild (i).GetComponent<Image > ());
		}
	}

	void OnEnable()
	{
		// InitBar runs before the listeners are added, so the bar is reset to empty on every
		// enable.
		InitBar ();
		AddEvent ();
	}
	void OnDisable()
	{
		RemoveEvent ();
	}
	void Start ()
	{
	}
	void Update ()
	{
		// Runs only while the current target is a car point and the game state is before Done.
		if (m_playModel != null && m_Mask != null  && m_playModel.GetCurPointType()==ADPointType.car && BattleDataCenter.singleton.gameState < GameState.Done) {
			m_PointData = global::졶.SceneManager.singleton.m_pointDic [m_playModel.targetId];
			// Target fill is the distance passed before this point over the whole path, plus the
			// occupied fraction of this point's segment over the whole path. Example: passed 200,
			// segment 100, total 1000 and occupyRate 50 give 0.2 + 0.5 * 0.1 = 0.25.
			m_TargetRate = m_PointData.passedMails /global::졶.SceneManager.singleton.m_raceZonePathDis + (m_playModel.occupyRate / 100f) * (m_PointData.countDistance / global::졶.SceneManager.singleton.m_raceZonePathDis);
			// The exact float comparison is reachable because both branches below clamp to the
			// target.
			if (m_Mask.fillAmount != m_TargetRate) 
			{
				float _cout = 0f;
				if (m_Mask.fillAmount < m_TargetRate) 
				{
					// Steps by speed times deltaTime and clamps at the target so it never
					// overshoots. With speed 1 and deltaTime 0.02, the fill rises by 0.02 per
					// frame.
					_cout = m_Mask.fillAmount + GetMoveSpeed() * Time.deltaTime;
					if (_cout > m_TargetRate)
						_cout = m_TargetRate;
					ExtendFuncHelper.TrySetActive (m_movepoint_forward, true);
					ExtendFuncHelper.TrySetActive (m_movepoint_back, false);
				}
				else 
				{
					_cout = m_Mask.fillAmount - GetMoveSpeed() * Time.deltaTime;
					if (_cout < m_TargetRate)
						_cout = m_TargetRate;
					ExtendFuncHelper.TrySetActive (m_movepoint_forward, false);
					ExtendFuncHelper.TrySetActive (m_movepoint_back, true);

				}
				m_Mask.fillAmount = _cout;
				// The marker follows the fill; at fill 0.25, x = -219 + 438 * 0.25 = -109.5.
				m_movepoint.transform.localPosition= new Vector3(Rate_real_left + Rate_Right*_cout,m_movepoint.transform.localPosition.y,m_movepoint.transform.localPosition.z);
			}
			else
			{
				// Once the fill sits at the target, both direction markers are hidden.
				ExtendFuncHelper.TrySetActive (m_movepoint_forward, false);
				ExtendFuncHelper.TrySetActive (m_movepoint_back, false);
			}
			m_movepoint_txt.text = m_playModel.atackTeamNum.ToString ();
			// The arrow layout is refreshed only for a positive attacker count; at zero, the
			// arrows keep their last state.
			if (m_playModel.atackTeamNum > 0) 
			{
				UpdateAttckArrow ();
			}
		}
	}


	/// <summary>
	/// Shows one extra arrow per attacker beyond the first, up to two. The count label shifts right
	/// 9 units per arrow shown: 18 for one attacker, 27 for two, 36 for three or more.
	/// </summary>
	public void UpdateAttckArrow()
	{
		if (m_playModel.atackTeamNum == 1) 
		{
			ExtendFuncHelper.TrySetActive (m_movePoint1, false);
			ExtendFuncHelper.TrySetActive (m_movePoint2, false);
			m_movepoint_num.transform.localPosition = new Vector3 (18f, 0, 0);
		} 
		else if (m_playModel.atackTeamNum == 2) 
		{
			ExtendFuncHelper.TrySetActive (m_movePoint1, true);
			ExtendFuncHelper.TrySetActive (m_movePoint2, false);
			m_movepoint_num.transform.localPosition = new Vector3 (27f, 0, 0);
		} 
		else if (m_playModel.atackTeamNum >= 3) 
		{
			ExtendFuncHelper.TrySetActive (m_movePoint1, true);
			ExtendFuncHelper.TrySetActive (m_movePoint2, true);
			m_movepoint_num.transform.localPosition = new Vector3 (36f, 0, 0);
		}
	}

	/// <summary>
	/// Fill units per second, so 1 moves across the whole bar in one second.
	/// </summary>
	public float GetMoveSpeed()
	{
		return 1;
	}


	/// <summary>
	/// Resets the bar to empty and reloads its colours, the end marker and the checkpoints; also
	/// runs on game_battle_round_start. When the local team attacks, the fill is red and the
	/// background blue; otherwise the reverse.
	/// </summary>
	public  void InitBar()
	{
		m_realPoints = new List<PointData>();

		// Must run before the checkpoint loop below, which sizes itself from m_realPoints.
		this.InitLeftPoint ();
		m_Mask.fillAmount=0f;
		m_movepoint.transform.localPosition= new Vector3(Rate_real_left,m_movepoint.transform.localPosition.y,m_movepoint.transform.localPosition.z);
		if (m_playModel.IsMyTeamAttack) 
		{
			ExtendFuncHelper.SetSprite (m_Mask, ResourceManager.LoadSprite ("Occupy", "car_rate__red_bar"));
			ExtendFuncHelper.SetSprite (m_imgBackgound,  ResourceManager.LoadSprite ("Occupy", "car_rate__blue_bar_bg"));
			ExtendFuncHelper.SetSprite (m_movepoint_p,  ResourceManager.LoadSprite ("Occupy", "red_car_point"));
		}
		else 
		{
			ExtendFuncHelper.SetSprite (m_Mask,  ResourceManager.LoadSprite ("Occupy", "car_rate__blue_bar"));
			ExtendFuncHelper.SetSprite (m_imgBackgound,  ResourceManager.LoadSprite ("Occupy", "car_rate__red_bar_bg"));
			ExtendFuncHelper.SetSprite (m_movepoint_p,  ResourceManager.LoadSprite ("Occupy", "blue_car_point"));
		}
		// The last-round id and rate record how far the previous round got. The end marker appears
		// only when that id exists and is a car point.
		if (BattleDataCenter.singleton.lastRoundMaxTargertId>0 && IsCarPoint()) {
			ExtendFuncHelper.TrySetActive (m_endPoint.gameObject, true);
			// The stored rate is a percentage, hence the division by 100 to get the segment
			// fraction.
			m_endPoint.transform.localPosition = new Vector3 (GetTargetPointX (BattleDataCenter.singleton.lastRoundMaxTargertId, BattleDataCenter.singleton.lastRoundMaxTargertRate / 100f), m_endPoint.transform.localPosition.y, m_endPoint.transform.localPosition.z);

			var _eff = SEffectManager.singleton.GetEffect<SEffect> ("yunzaimubiaodian_tingchewei");
			// The same id and fraction give the world position and direction at which the effect
			// is placed.
			RoutePoint _rp = RoadDataManager.singleton.GetRoutePoint (BattleDataCenter.singleton.lastRoundMaxTargertRate / 100f, BattleDataCenter.singleton.lastRoundMaxTargertId);
			_eff.Init (null, _rp.position, _rp.direction, Space.World, SGameSetting.LAYER_VALUE_DEFAULT);
		} else 
		{
			ExtendFuncHelper.TrySetActive (m_endPoint.gameObject, false);
		}
		// Hides every image first so that images beyond the car-point count stay hidden.
		foreach(Image _image in m_points)
		{
			ExtendFuncHelper.TrySetActive (_image.gameObject, false);
		}
		int i = 0;
		int _dataCount = m_realPoints.Count;
		// Checkpoints appear only with two or more car points; with one or none, all stay hidden.
		if (_dataCount > 1) 
		{
			for (i = 0; i < _dataCount; i++) 
			{
				ExtendFuncHelper.TrySetActive (m_points[i].gameObject, true);
				ExtendFuncHelper.SetSprite (m_points[i], ResourceManager.LoadSprite ("Occupy", "white_check_point"));
				m_points [i].SetNativeSize ();
				// A fraction of 1 puts each checkpoint at the end of its point's segment.
				m_points [i].transform.localPosition = new Vector3 (GetTargetPointX (m_realPoints [i].targetId, 1f), m_points [i].transform.localPosition.y, m_points [i].transform.localPosition.z);

			}
		}
	}


	public bool IsCarPoint()
	{
		// Checking ContainsKey first keeps the indexer from throwing when the last-round id is not
		// in the dictionary.
		if (global::졶.SceneManager.singleton.m_pointDic.ContainsKey (BattleDataCenter.singleton.lastRoundMaxTargertId)
			&& global::졶.SceneManager.singleton.m_pointDic [BattleDataCenter.singleton.lastRoundMaxTargertId].pointType == ADPointType.car)
			return true;
		return false;
	}

	private int InitData()
	{
		int _count = 0;
		foreach (PointData pd in global::졶.SceneManager.singleton.m_pointList) 
		{
			if (pd.pointType == ADPointType.car) {
				_count++;
			}
		}
		return _count;
	}

	private void InitLeftPoint()
	{
		m_realPoints.Clear ();
		foreach (PointData pd in global::졶.SceneManager.singleton.m_pointList) 
		{
			if (pd.pointType == ADPointType.car) {
				m_realPoints.Add (pd);
			}
		}
	}



	//得到检查点位置
	private float GetTargetPointX(int targetId, float pro)
	{
		// Maps a point id and a fraction of its segment to a bar x. Example: passed 200, segment
		// 100, total 1000 and pro 1 give -219 + 438 * 0.3 = -87.6. The dictionary indexer throws
		// for an unknown id.
		PointData _pd= global::졶.SceneManager.singleton.m_pointDic[targetId];
		// Points of type none return 0, which is the bar's centre.
		if (_pd.pointType == ADPointType.none) 
		{
			Logger.Log ("This point not a car ---------------------------------");
			return 0;
		}
		return Rate_real_left + (Rate_Right* (_pd.passedMails /global::졶.SceneManager.singleton.m_raceZonePathDis + _pd.countDistance *pro / global::졶.SceneManager.singleton.m_raceZonePathDis)) ;
	}



	//事件注册相关
	protected void AddEvent()
	{
		// Each listener has a matching removal in RemoveEvent; keep the two lists in step so that
		// no handler stays registered after disable.
		GameDispatcher.AddEventListener<int>(GameEvents.occupy_point_change, OnOccupyPointChange);
		GameDispatcher.AddEventListener(GameEvents.occupy_point_finished, OnOccupyPointFinish);
		GameDispatcher.AddEventListener(GameEvents.occupy_state_change, OnOccupyStateChange);
		GameDispatcher.AddEventListener(GameEvents.ow_gamestate_change, ReInitBar);
		GameDispatcher.AddEventListener(GameEvents.game_battle_round_start, InitBar);
	}
	protected void RemoveEvent()
	{
		GameDispatcher.RemoveEventListener<int>(GameEvents.occupy_point_change, OnOccupyPointChange);
		GameDispatcher.RemoveEventListener(GameEvents.occupy_point_finished, OnOccupyPointFinish);
		GameDispatcher.RemoveEventListener(GameEvents.occupy_state_change, OnOccupyStateChange);
		GameDispatcher.RemoveEventListener(GameEvents.ow_gamestate_change, ReInitBar);
		GameDispatcher.RemoveEventListener(GameEvents.game_battle_round_start, InitBar);
	}

	private void OnOccupyPointChange(int id)
	{
		m_PointData = global::졶.SceneManager.singleton.m_pointDic [id];
		// Recolours every finished car point, using index i to link the data to the image at the
		// same position. SetNativeSize resizes the image to its new sprite.
		for(int i = 0; i < m_realPoints.Count; i++)
		{
			if (m_playModel.IsTargetFinished(m_realPoints[i].targetId)) 
			{
				if (m_playModel.IsMyTeamAttack) 
				{
					ExtendFuncHelper.SetSprite (m_points[i], ResourceManager.LoadSprite ("Occupy", "red_check_point") );
					m_points [i].SetNativeSize ();
				}
				else 
				{
					ExtendFuncHelper.SetSprite (m_points[i], ResourceManager.LoadSprite ("Occupy", "blue_check_point"));
					m_points [i].SetNativeSize ();
				}
			}
		}

	}

	private void OnOccupyPointFinish()
	{
		// Same recolouring as OnOccupyPointChange, but without resizing the images.
		for(int i = 0; i < m_realPoints.Count; i++)
		{
			if (m_playModel.IsTargetFinished(m_realPoints[i].targetId)) 
			{
				if (m_playModel.IsMyTeamAttack) 
				{
					ExtendFuncHelper.SetSprite (m_points[i], ResourceManager.LoadSprite ("Occupy", "red_check_point"));
				}
				else 
				{
					ExtendFuncHelper.SetSprite (m_points[i], ResourceManager.LoadSprite ("Occupy", "blue_check_point"));
				}
			}
		}
	}

	private void OnOccupyStateChange()
	{}


	private void ReInitBar()
	{}

	public float GetPassRate()
	{
		return 0;
	}

	private void OnDestory()
	{
		RemoveEvent ();
	}
}
