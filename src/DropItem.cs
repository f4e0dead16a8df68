/*
 * Represents one pickup lying in the battle scene, reused across `Init`/`Release` cycles. `Init`
 * stores the config and lifetime. On first use it loads the model asynchronously. On reuse it
 * re-arms the existing `GameObject`. Either way it then adds a trigger sphere, places and rotates
 * the model, starts its effect and dispatches "dropsys_add_drop" with the `uID`. `Update` counts
 * the lifetime down and shows the through-wall logo once. `Release` hides the object, reclaims the
 * effect and disables `DropItemEvent` without destroying anything, while `Destory` also destroys
 * the `GameObject` and logo UI.
 */
using UnityEngine;
using GameLogic;

public class DropItem
{
	private GameObject m_gameObject;

	private Transform m_transform;

	private Transform m_rootTransform;

	private SphereCollider m_collider;

	/// <summary>
	/// Taken from `SEffectManager`; `ReclaimEffect` hands it back and clears it, so at most one
	/// effect is held.
	/// </summary>
	private SEffect m_effect;

	private ConfigDropItemLine m_config;

	private int m_uID;

	private int m_dropID;

	private Vector3 m_scenePos;

	private string m_modePath;

	/// <summary>
	/// Seconds left, set from `ValidTime` by `Init`; `Update` stops counting and `IsDeactive` turns
	/// true once it reaches zero or below.
	/// </summary>
	private float m_remainTime;

	private float m_lastLogoTime;

	/// <summary>
	/// Set when placement finishes and consumed by the next `Update`, so the logo is shown once per
	/// `Init`.
	/// </summary>
	private bool m_needShowLogo;

	/// <summary>
	/// Set before a load request; while it is set, `LoadModel` returns without starting another
	/// request.
	/// </summary>
	private bool m_loading;

	/// <summary>
	/// True from `Release` until the next `Init`; the load callback checks it in case the drop was
	/// released mid-load.
	/// </summary>
	private bool m_released;

	public bool isMoving;

	public bool isInited;

	private UIThroughTheWall m_throughWallUI;

	public int uID => m_uID;

	public int dropID => m_dropID;

	public ConfigDropItemLine dropItemConfigLine => m_config;

	public GameObject gameObject => m_gameObject;

	/// <summary>
	/// Only toggles the trigger collider; does nothing before the model has loaded.
	/// </summary>
	public bool enabled
	{
		set
		{
			if (m_collider != null)
			{
				m_collider.enabled = value;
			}
		}
	}

	public Vector3 scene_pos => m_scenePos;

	public bool released => m_released;

	public void Init(int uID, int dropID, Vector3 pos, string modePath, ConfigDropItemLine dropConfigLine)
	{
		m_uID = uID;
		m_dropID = dropID;
		m_scenePos = pos;
		m_modePath = modePath;
		m_config = dropConfigLine;
		m_remainTime = dropConfigLine.ValidTime;
		m_released = false;
		m_lastLogoTime = 0f;
		// No model yet, so collider, placement, effect and `OnInitDone` all happen in the load
		// callback instead.
		if (m_gameObject == null)
		{
			LoadModel();
			return;
		}
		// `Release` disabled this component; re-enabling it lets trigger events dispatch again.
		if (m_gameObject.GetComponent<DropItemEvent>() != null)
		{
			m_gameObject.GetComponent<DropItemEvent>().enabled = true;
		}
		// The collider is added once, so its radius comes from the config given at that time.
		if (m_collider == null)
		{
			m_collider = m_gameObject.AddComponent<SphereCollider>();
			m_collider.isTrigger = true;
			m_collider.radius = m_config.Radius;
		}
		if (m_collider != null)
		{
			m_collider.enabled = true;
		}
		PlaceAtScenePos();
		PlayEffect();
		OnInitDone();
		m_needShowLogo = true;
	}

	public void Destory()
	{
		// `Release` runs first so the effect is reclaimed and listeners removed before the objects
		// are destroyed.
		Release();
		Object.Destroy(m_gameObject);
		Object.Destroy(m_throughWallUI);
		m_throughWallUI = null;
		m_gameObject = null;
	}

	/// <summary>
	/// Keeps the `GameObject` for reuse; it is parked at the scene's hidden position instead.
	/// </summary>
	public void Release()
	{
		m_released = true;
		m_needShowLogo = false;
		isInited = false;
		ReclaimEffect();
		ShowLogo(false);
		ResetPosition();
		if (m_gameObject != null && m_gameObject.GetComponent<DropItemEvent>() != null)
		{
			m_gameObject.GetComponent<DropItemEvent>().enabled = false;
		}
		GameDispatcher.RemoveEventListener("mainplayer_init_done", OnMainPlayerAttachCamera);
		GameDispatcher.RemoveEventListener<int>("game_switch_camera_to_partner", OnSwitchCameraToPartner);
	}

	public void ReloadRes()
	{
		LoadModel();
	}

	private void LoadModel()
	{
		// Also skipped until the battle scene reports it is initialised; `ReloadRes` can request
		// again later.
		if (m_loading || !졶.SceneManager.singleton.m_isInitBattleScene || m_released)
		{
			return;
		}
		m_loading = true;
		ResourceManager.LoadBattlePrefab(m_modePath, delegate(GameObject go, uint _)
		{
			m_gameObject = go;
			m_transform = go.transform;
			if (m_released)
			{
				// Released while loading: the model is hidden and reset rather than set up.
				Release();
			}
			else
			{
				SphereCollider sphereCollider = m_gameObject.AddComponent<SphereCollider>();
				sphereCollider.isTrigger = true;
				sphereCollider.radius = m_config.Radius;
				sphereCollider.enabled = true;
				m_collider = sphereCollider;
				PlaceAtScenePos();
				PlayEffect();
				OnInitDone();
				m_needShowLogo = true;
			}
		}, EResType.Battle, false, false);
	}

	/// <summary>
	/// Detaching first makes the position world-space; e.g. `scenePos` (10,0,5) with `Height` 0.5
	/// ends at (10,0.5,5). Rotation applies only with at least three angles.
	/// </summary>
	private void PlaceAtScenePos()
	{
		m_transform.parent = null;
		m_transform.position = m_scenePos;
		m_transform.localPosition += new Vector3(0f, m_config.Height, 0f);
		if (m_config.EulerAngles.Length >= 3)
		{
			m_transform.eulerAngles = new Vector3(m_config.EulerAngles[0], m_config.EulerAngles[1], m_config.EulerAngles[2]);
		}
	}

	private void OnInitDone()
	{
		isInited = true;
		GameDispatcher.Dispatch("dropsys_add_drop", uID);
	}

	/// <summary>
	/// Linear scan of `Camps`; an empty list means nobody can pick it up.
	/// </summary>
	public bool canPickup(int camp)
	{
		bool result = false;
		for (int i = 0; i < m_config.Camps.Length; i++)
		{
			if (m_config.Camps[i] == camp)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// The effect is chosen by the index of `m_modePath` in `ModePath`. E.g. `ModePath` ["a","b"],
	/// `Effect` ["fx"], path "b" gives index 1, `Effect` is too short, so nothing plays. An empty
	/// name keeps any current effect.
	/// </summary>
	private void PlayEffect()
	{
		int pathIndex = -1;
		for (int i = 0; i < dropItemConfigLine.ModePath.Length; i++)
		{
			if (m_modePath == dropItemConfigLine.ModePath[i])
			{
				pathIndex = i;
				break;
			}
		}
		if (pathIndex < 0 || dropItemConfigLine.Effect.Length < pathIndex + 1)
		{
			return;
		}
		string effectName = dropItemConfigLine.Effect[pathIndex];
		if (!ExtendFuncHelper.IsNullOrEmpty(effectName))
		{
			ReclaimEffect();
			SEffect effect = SEffectManager.singleton.GetEffect<SEffect>(effectName);
			m_effect = effect;
			effect.Init(m_transform, Vector3.zero, Space.Self, 0);
			effect.Play();
		}
	}

	/// <summary>
	/// Unsubscribes itself on the first call while not released, then replays the effect.
	/// </summary>
	private void OnMainPlayerAttachCamera()
	{
		if (!m_released)
		{
			GameDispatcher.RemoveEventListener("mainplayer_attach_scene_camera", OnMainPlayerAttachCamera);
			PlayEffect();
		}
	}

	private void OnSwitchCameraToPartner(int partnerID)
	{
		if (!m_released)
		{
			GameDispatcher.RemoveEventListener<int>("game_switch_camera_to_partner", OnSwitchCameraToPartner);
			PlayEffect();
		}
	}

	private void ReclaimEffect()
	{
		if (m_effect != null)
		{
			SEffectManager.singleton.Reclaim(m_effect);
			m_effect = null;
		}
	}

	private void ResetPosition()
	{
		if (m_gameObject != null && 졶.SceneManager.singleton != null)
		{
			// Setting `localPosition` moves the object in world space because `PlaceAtScenePos`
			// cleared the parent.
			m_transform.localPosition = 졶.SceneManager.singleton.m_bornAreaHiddenPos;
		}
	}

	public void Update()
	{
		// Once time is up nothing runs, including showing the logo.
		if (!(m_remainTime <= 0f))
		{
			m_remainTime -= Time.deltaTime;
			if (m_needShowLogo && m_config != null)
			{
				m_needShowLogo = false;
				ShowLogo(true);
			}
			if (!(m_throughWallUI == null) && Time.time - m_lastLogoTime >= 3f)
			{
				m_lastLogoTime = Time.time;
			}
		}
	}

	/// <summary>
	/// Reuses one through-wall UI. Zero `LogoScale` becomes one, zero `LogoOffSet` becomes
	/// (0,1.2,0), and a non-positive visible range means unlimited distance.
	/// </summary>
	private void ShowLogo(bool show)
	{
		if (show)
		{
			string logoName = m_config.LogoName;
			if (m_throughWallUI == null)
			{
				m_throughWallUI = UIThroughTheWall.createUI();
			}
			ThroughTheWallProp prop = new ThroughTheWallProp
			{
				imgProp = new RectTransformProp
				{
					scale = ((m_config.LogoScale != Vector3.zero) ? m_config.LogoScale : Vector3.one)
				},
				starLevel = m_config.LogoStarLevel,
				starPos = new Vector2(0f, -22f),
				distance = ((SGlobalConfig.gameSetting.MapIconVisibleRange <= 0f) ? float.MaxValue : SGlobalConfig.gameSetting.MapIconVisibleRange)
			};
			m_throughWallUI.play("Battle", logoName, m_gameObject.transform, (m_config.LogoOffSet != Vector3.zero) ? m_config.LogoOffSet : new Vector3(0f, 1.2f, 0f), prop);
		}
		else if (m_throughWallUI != null)
		{
			m_throughWallUI.stop();
		}
	}

	public bool IsDeactive()
	{
		// Stays true until `Init` resets the time.
		if (m_remainTime <= 0f)
		{
			return true;
		}
		return false;
	}
}
