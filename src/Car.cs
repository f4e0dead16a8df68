/*
 * Represents a battle-scene car that loads its model, places it on the ground and follows
 * RoadDataManager's current route point whenever Update is called. Init records the spawn state
 * and either loads the model or, if one is already held, runs OnInit. LoadRes starts one load,
 * guarded by m_startLoad and m_released. OnResLoaded then places the model, sets its layers and
 * attaches a CarTrigger. Release stops updates and removes the scene-loaded listener; Destory also
 * destroys the model and clears m_startLoad so a later load can run.
 */
using UnityEngine;

public class Car : EventDispatcher
{
	protected GameObject m_go;

	public Transform m_transform;

	public float serverMeters;

	public Vector3 m_Pos;

	public Vector3 m_forward;

	public float movedMeters;

	public float m_rate;

	protected string m_modelPath;

	protected bool m_startLoad;

	protected bool m_released;

	protected bool isInited;

	protected bool m_update;

	protected int m_uid;

	public float m_speed = 1f;

	protected int m_itemId;

	protected float m_cd;

	public bool hasUpdate;

	private bool m_active = true;

	private Vector3 m_startPos;

	private Vector3 m_nextPoint;

	private Vector3 m_targetPos;

	private Vector3 m_targetDir;

	private float m_speedScale = 1f;

	private RoutePoint m_routePoint;

	private Vector3 m_lastPos;

	/// <summary>
	/// Built once on the first SetGoLayer call and shared by every car, so later layer walks reuse
	/// the same delegate.
	/// </summary>
	private static System.Action<GameObject> s_setLayerAction;

	public virtual void ReloadRes()
	{
		LoadRes();
	}

	public virtual void Init(int uid, Vector3 pos, Vector3 forward, Vector3 nextPoint)
	{
		// Clearing m_released here lets a car that was released be initialised again.
		m_released = false;
		m_uid = uid;
		m_Pos = pos;
		m_forward = forward;
		m_startPos = pos;
		m_nextPoint = nextPoint;
		m_modelPath = PathHelper.GetRolePrefabPath("car");
		movedMeters = 0f;
		// A car that already holds a model skips loading and reruns OnInit; otherwise OnInit runs
		// later from OnResLoaded.
		if (m_go == null)
		{
			LoadRes();
		}
		else
		{
			OnInit();
		}
		InitEvent();
	}

	public void InitEvent()
	{
		// Lets a car created before the battle scene loads get its model once the scene is ready;
		// LoadRes returns at once if a load already started.
		AddEventListener("game_battle_scene_loaded", LoadRes);
		AddEventListener("game_battle_scene_loaded", LoadRes);
	}

	public void DestroyEvent()
	{
		RemoveEventListener("game_battle_scene_loaded", LoadRes);
		RemoveEventListener("game_battle_scene_loaded", LoadRes);
	}

	private void OnSceneLoaded(float value)
	{
	}

	public Transform transform
	{
		get
		{
			return m_transform;
		}
	}

	public virtual void Update()
	{
		// Does nothing until the model has loaded and set m_transform.
		if (!(m_transform == null))
		{
			m_routePoint = RoadDataManager.singleton.GetCurRoutePoint();
			// A zero route position is taken as no route point yet, and the car stays where it is.
			if (!(m_routePoint.position == Vector3.zero))
			{
				m_targetPos = m_routePoint.position;
				m_targetDir = m_routePoint.direction;
				if (m_transform.position != m_targetPos)
				{
					// A gap over one unit snaps straight to the target and sets hasUpdate; a
					// smaller gap advances at the route point's speed, e.g. speed 10 and deltaTime
					// 0.02 move at most 0.2 units.
					if (Vector3.Distance(m_transform.position, m_targetPos) > 1f)
					{
						m_transform.position = m_targetPos;
						hasUpdate = true;
					}
					else
					{
						m_transform.position = Vector3.MoveTowards(m_transform.position, m_targetPos, m_routePoint.speed * Time.deltaTime);
					}
					// Listeners get the displacement since the last move; InitPos and SetPos reset
					// m_lastPos, so their jumps are not reported.
					GameDispatcher.Dispatch("car_move_position", m_transform.position - m_lastPos);
					m_lastPos = m_transform.position;
				}
				if (m_transform.forward != m_targetDir)
				{
					m_transform.forward = m_targetDir;
				}
			}
		}
	}

	public void Move(Vector3 pos, Vector3 dir, float m_speed = 1f)
	{
		Vector3.MoveTowards(m_transform.position, pos, m_speed);
		Vector3.RotateTowards(m_transform.forward, dir, m_speed, 0f);
	}

	protected virtual void OnInit()
	{
		isInited = true;
	}

	private void LoadRes()
	{
		// Loads at most once per cycle, only while the world is in battle and never after Release;
		// only Destory clears m_startLoad.
		if (m_startLoad || !global::졶.WorldManager.singleton.IsInBattle() || m_released)
		{
			return;
		}
		m_startLoad = true;
		// With no model path, an empty GameObject named "car" is used at once, with no
		// asynchronous load.
		if (ExtendFuncHelper.IsNullOrEmpty(m_modelPath))
		{
			OnResLoaded(new GameObject("car"), 0u);
		}
		else
		{
			ResourceManager.LoadBattlePrefab(m_modelPath, OnResLoaded);
		}
	}

	private void OnResLoaded(GameObject go, uint _uID)
	{
		// A failed load leaves m_startLoad set, so LoadRes will not try again until Destory clears
		// it.
		if (go == null)
		{
			Logger.Warning("Car LoadRes go is null, " + m_modelPath);
			return;
		}
		m_go = go;
		m_transform = go.transform;
		// If Release ran while the load was in flight, the model that arrives late is destroyed
		// instead of set up.
		if (m_released)
		{
			Destory();
		}
		else
		{
			InitPos();
			InitForward();
			InitModel();
			OnInit();
			SetGoLayer();
			m_update = true;
			m_transform.gameObject.AddComponent<CarTrigger>();
		}
	}

	protected void SetGoLayer()
	{
		Transform transform = this.transform;
		if (s_setLayerAction == null)
		{
			s_setLayerAction = SetObstacleLayer;
		}
		ExtendFuncHelper.VisitChild(transform, s_setLayerAction);
	}

	public void InitPos()
	{
		if (m_transform != null)
		{
			hasUpdate = false;
			// Drops the spawn position onto the ground and resets m_lastPos, so the next Update
			// reports movement from here.
			m_transform.position = global::졶.SceneManager.GetGround(m_Pos);
			m_lastPos = m_transform.position;
		}
	}

	public void InitForward()
	{
		if (m_transform != null)
		{
			m_transform.forward = m_forward;
		}
	}

	public void SetPos(Vector3 pos)
	{
		if (m_transform != null)
		{
			hasUpdate = false;
			m_transform.position = global::졶.SceneManager.GetGround(pos);
			m_lastPos = m_transform.position;
		}
	}

	public void SetForward(Vector3 forward)
	{
		if (m_transform != null)
		{
			m_transform.forward = forward;
		}
	}

	private void InitModel()
	{
	}

	public virtual void Release()
	{
		// Set first so that a load still in flight destroys its model in OnResLoaded.
		m_released = true;
		m_update = false;
		isInited = false;
		DestroyEvent();
	}

	public virtual void Destory()
	{
		Release();
		// Clearing m_startLoad after destroying the model lets LoadRes run again after a later
		// Init.
		Object.Destroy(m_go);
		m_go = null;
		m_startLoad = false;
	}

	private static void SetObstacleLayer(GameObject go)
	{
		go.layer = SGameSetting.LAYER_VALUE_BUILDING;
	}
}
