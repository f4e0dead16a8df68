/*
 * Wraps one pooled visual effect prefab. It stores placement settings and loads the prefab either
 * synchronously or asynchronously. Once the instance arrives, it caches the instance's particle
 * systems, trails, animators, animations and renderers so that Play and Stop can drive them
 * together. The usual order is Init(name) from SEffectManager.GetEffect, then a positional Init
 * that records parent, position, space and layer and calls Load, then Play or Stop, either of
 * which may run before the load finishes. m_playing carries the requested state across the load,
 * and OnLoadComplete applies it by calling SetGO and then TryToPlay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SEffect
{
	public const string EFFECT_TYPE_GUN_FIRE = "effect_type_gun_fire";
	public const string EFFECT_TYPE_TIMEOUT = "effet_type_timeout";
	
	public const string MAT_EFFECT_KNIFE = "mat_effect_knife";
	public const string MAT_EFFECT_EXP = "mat_effect_exp";
	public const string MAT_EFFECT_GUN = "mat_effect_gun";

	public GameObject m_go;
	protected Transform m_trans;
	protected object m_completeParam;
	protected Action<object> m_completeCallBack;
	protected Action<object> m_callback;

	public const float PARTICLE_LIFE_OFFSET = 0.3f;

	/// <summary>
	/// Desired active state, applied to the instance in SetGO; Stop clears it unless keepActive is
	/// true.
	/// </summary>
	protected bool m_active = true;
	/// <summary>
	/// Requested play state. Play sets it even before the prefab is loaded, so TryToPlay can honour
	/// it afterwards.
	/// </summary>
	protected bool m_playing = false;
	private bool m_released = false;

	protected string m_name;
	protected int m_layer;
	protected Transform m_parent;
	protected Vector3 m_pos;
	/// <summary>
	/// Zero vectors and the identity rotation mean unset, and SetParent skips applying them.
	/// </summary>
	protected Vector3 m_face;
	protected Vector3 m_scale;
	protected Space m_space;
	protected Quaternion m_rotation;
	protected string m_soundName;

	protected List<ParticleSystem> m_listPS = new List<ParticleSystem>();
	protected List<TrailRenderer> m_listTR = new List<TrailRenderer>();
	protected List<Animator> m_listAnitor = new List<Animator>();
	protected List<Animation> m_listAni = new List<Animation>();
	protected List<Renderer> m_listRenderer = new List<Renderer>();
	/// <summary>
	/// When true, Load uses the synchronous loader; Stop resets it to false.
	/// </summary>
	protected bool m_isSync = false;

	/// <summary>
	/// The released check makes repeated calls do nothing. After the resources are freed, the
	/// effect is dropped from the manager's lists.
	/// </summary>
	public virtual void Release()
	{
		if (!released)
		{
			ReleaseRes();
			SEffectManager.singleton.RemoveEffect(this);
		}
	}

	/// <summary>
	/// Drops references, clears the cached component lists and destroys the instance, but leaves
	/// the manager's lists untouched; SEffectManager.ReleaseAllRes calls this directly. Setting
	/// m_released also makes a pending async load destroy its result in OnLoadComplete.
	/// </summary>
	public void ReleaseRes()
	{
		if (!released)
		{
			m_playing = false;
			m_released = true;
			m_trans = null;
			m_parent = null;
			m_completeCallBack = null;
			m_callback = null;
			m_listPS.Clear();
			m_listTR.Clear();
			m_listAnitor.Clear();
			m_listAni.Clear();
			m_listRenderer.Clear();
			ResourceManager.Destroy(m_go);
		}
	}

	/// <summary>
	/// With an instance, this stops it without keeping it active and moves it to the local position
	/// returned by 졶.젻.젮졌.졍(). Without an instance, only the play flag is cleared.
	/// </summary>
	public virtual void Reset()
	{
		m_playing = false;
		if (null != m_go)
		{
			Stop(false);
			m_trans.localPosition = 졶.젻.젮졌.졍();
		}
	}

	/// <summary>
	/// The name must already have been set by Init(string); otherwise this logs and loads nothing.
	/// The other positional overloads store face, rotation or scale before calling this one, so
	/// those values are in place before SetParent runs.
	/// </summary>
	public virtual void Init(Transform parent, Vector3 pos, Space space, int layer = 0)
	{
		if (ExtendFuncHelper.IsNullOrEmpty(m_name))
		{
			Logger.Error("Effect init : name is null " + name);
			return;
		}
		m_layer = layer;
		m_parent = parent;
		m_pos = pos;
		m_space = space;
		Load(m_name);
	}

	public virtual void Init(Transform parent, Vector3 pos, Vector3 face, Space space, int layer)
	{
		m_face = face;
		Init(parent, pos, space, layer);
	}

	public virtual void Init(Transform parent, Vector3 pos, Quaternion rotation, Space space, int layer)
	{
		m_rotation = rotation;
		Init(parent, pos, space, layer);
	}

	public virtual void Init(Transform parent, Vector3 pos, Vector3 face, Vector3 scale, Space space, int layer)
	{
		m_scale = scale;
		m_face = face;
		Init(parent, pos, space, layer);
	}

	public void Init(string name)
	{
		m_name = name;
	}

	/// <summary>
	/// A GMPanel instance with EnableSEffect off suppresses loading entirely. When an instance
	/// already exists, as for an effect reused from the pool, only placement, layer, sound and the
	/// one-shot callback are reapplied; otherwise the prefab is loaded and OnLoadComplete receives
	/// it.
	/// </summary>
	private void Load(string effectname)
	{
		if (null != GMPanel.singleton && !GMPanel.singleton.EnableSEffect)
		{
			return;
		}
		if (null != gameObject)
		{
			SetParent(m_parent, m_pos, m_space);
			SetLayer(m_layer);
			if (!string.IsNullOrEmpty(m_soundName))
			{
				SoundManager.Instance.PlaySoundFxAtPos(gameObject.transform.position, m_soundName);
			}
			if (null != m_callback)
			{
				m_callback(gameObject);
				// Cleared after one call, so the callback fires once per assignment.
				m_callback = null;
			}
			return;
		}
		string effectPrefabPath = PathHelper.GetEffectPrefabPath(effectname);
		Action<GameObject, uint> callBack = OnLoadComplete;
		if (m_isSync)
		{
			ResourceManager.LoadBattlePrefabSync(effectPrefabPath, callBack, EResType.Battle);
		}
		else
		{
			ResourceManager.LoadBattlePrefab(effectPrefabPath, callBack, EResType.Battle);
		}
	}

	/// <summary>
	/// A mount effect wraps an existing object that must stay where it is, so it is neither placed
	/// nor given the callback. Children are searched including inactive ones, so components on
	/// disabled children are driven too. Root motion is turned off so animators cannot move the
	/// placed effect, and legacy animations stop auto-playing because Play starts them explicitly.
	/// </summary>
	public virtual void SetGO(GameObject go, bool isMountEffect = false)
	{
		if (null == go)
		{
			return;
		}
		m_go = go;
		ExtendFuncHelper.TrySetActive(m_go, m_active);
		m_trans = go.transform;
		if (!isMountEffect)
		{
			SetParent(m_parent, m_pos, m_space);
			SetLayer(m_layer);
			if (null != m_callback)
			{
				m_callback(go);
				m_callback = null;
			}
		}
		//cache component
		m_trans.GetComponentsInChildren(true, m_listPS);
		m_trans.GetComponentsInChildren(true, m_listTR);
		m_trans.GetComponentsInChildren(true, m_listAnitor);
		m_trans.GetComponentsInChildren(true, m_listAni);
		m_trans.GetComponentsInChildren(true, m_listRenderer);
		for (int i = 0; i < m_listAnitor.Count; ++i)
		{
			m_listAnitor[i].applyRootMotion = false;
		}
		for (int i = 0; i < m_listAni.Count; ++i)
		{
			m_listAni[i].cullingType = AnimationCullingType.BasedOnRenderers;
			m_listAni[i].playAutomatically = false;
		}
	}

	/// <summary>
	/// Applies the play state that was requested before the load completed.
	/// </summary>
	public void TryToPlay()
	{
		if (m_playing)
		{
			Play();
		}
		else
		{
			Stop();
		}
	}

	/// <summary>
	/// Deactivating and then reactivating restarts the hierarchy, which restarts particle systems
	/// set to play on awake; the others are started explicitly. Renderers are enabled when no
	/// GMPanel exists or when it allows effect renderers. Without an instance, only the play flag
	/// is recorded.
	/// </summary>
	public virtual void Play()
	{
		m_playing = true;
		if (null == gameObject)
		{
			return;
		}
		ExtendFuncHelper.TrySetActive(gameObject, false);
		ExtendFuncHelper.TrySetActive(gameObject, true);
		for (int i = 0; i < m_listPS.Count; ++i)
		{
			if (!m_listPS[i].playOnAwake)
			{
				m_listPS[i].Play();
			}
		}
		for (int i = 0; i < m_listTR.Count; ++i)
		{
			m_listTR[i].enabled = true;
		}
		for (int i = 0; i < m_listAnitor.Count; ++i)
		{
			m_listAnitor[i].enabled = true;
		}
		for (int i = 0; i < m_listAni.Count; ++i)
		{
			m_listAni[i].enabled = true;
			if (!m_listAni[i].playAutomatically)
			{
				m_listAni[i].Play();
			}
		}
		for (int i = 0; i < m_listRenderer.Count; ++i)
		{
			m_listRenderer[i].enabled = ((null != GMPanel.singleton && GMPanel.singleton.EnableSEffectRenderers) || null == GMPanel.singleton);
		}
	}

	/// <summary>
	/// Returns early when the effect was not playing or has no instance, so the object is only
	/// deactivated on a playing-to-stopped change. m_active is still cleared, so a later SetGO
	/// spawns the instance inactive.
	/// </summary>
	public virtual void Stop(bool keepActive = false)
	{
		m_isSync = false;
		if (!keepActive)
		{
			m_active = false;
		}
		bool wasPlaying = m_playing;
		m_playing = false;
		if (null == gameObject || !wasPlaying)
		{
			return;
		}
		if (!keepActive)
		{
			ExtendFuncHelper.TrySetActive(gameObject, false);
		}
	}

	/// <summary>
	/// Returns the longest duration among the cached particle systems plus PARTICLE_LIFE_OFFSET.
	/// For example, durations 1.0 and 2.5 give 2.8, and with no particle systems the result is 0.3.
	/// </summary>
	protected float GetParticleLife()
	{
		float particleTime = 0f;
		for (int i = 0; i < m_listPS.Count; ++i)
		{
			ParticleSystem ps = m_listPS[i];
			float lifeTime = ps.duration;
			if (lifeTime > particleTime)
			{
				particleTime = lifeTime;
			}
		}
		return particleTime + PARTICLE_LIFE_OFFSET;
	}

	public virtual void SetCompleteCallBack(object param, Action<object> cb)
	{
		m_completeParam = param;
		m_completeCallBack = cb;
	}

	public virtual void SetCallBack(Action<object> cb)
	{
		m_callback = cb;
	}

	/// <summary>
	/// A null parent is replaced with the transform from 졶.젻.젮졌.졫(). Position is local for
	/// Space.Self and world otherwise. Rotation is applied before facing, so a non-zero face
	/// overrides the forward direction the rotation set.
	/// </summary>
	public void SetParent(Transform parent, Vector3 pos, Space space)
	{
		if (null == parent)
		{
			parent = 졶.젻.젮졌.졫();
		}
		m_parent = parent;
		m_pos = pos;
		m_space = space;
		if (null != transform)
		{
			transform.SetParent(parent);
			if (m_space == Space.Self)
			{
				transform.localPosition = pos;
			}
			else
			{
				transform.position = pos;
			}
			if (m_rotation != Quaternion.Euler(0f, 0f, 0f))
			{
				transform.localRotation = m_rotation;
			}
			if (m_face != Vector3.zero)
			{
				m_trans.forward = m_face;
			}
			if (m_scale != Vector3.zero)
			{
				transform.localScale = m_scale;
			}
		}
	}

	/// <summary>
	/// The layer is always stored so that a later load applies it; ApplyLayer runs only when the
	/// value differs from the instance's current layer.
	/// </summary>
	public void SetLayer(int layer)
	{
		m_layer = layer;
		if (null != gameObject && gameObject.layer != layer)
		{
			ExtendFuncHelper.ApplyLayer(gameObject, layer);
		}
	}

	/// <summary>
	/// The stored position is reused by SetParent when the prefab loads or the effect is reused.
	/// </summary>
	public void SetPostion(Vector3 pos, Vector3 face)
	{
		m_pos = pos;
		if (null != transform)
		{
			transform.position = pos;
			transform.forward = face;
		}
	}

	public void SetPostion(Vector3 pos)
	{
		m_pos = pos;
		if (null != transform)
		{
			transform.position = pos;
		}
	}

	protected GameObject gameObject
	{
		get
		{
			return m_go;
		}
	}

	public Transform transform
	{
		get
		{
			return m_trans;
		}
	}

	public string name
	{
		get
		{
			return m_name;
		}
	}

	public bool released
	{
		get
		{
			return m_released;
		}
	}

	/// <summary>
	/// If the effect was released while loading, the loaded object is destroyed instead of adopted.
	/// The sound plays only when the effect is still meant to be active.
	/// </summary>
	private void OnLoadComplete(GameObject go, uint resultType_)
	{
		if (released)
		{
			UnityEngine.Object.Destroy(go);
		}
		else
		{
			SetGO(go);
			TryToPlay();
			if (null != go && m_active && !string.IsNullOrEmpty(m_soundName))
			{
				SoundManager.Instance.PlaySoundFxAtPos(go.transform.position, m_soundName);
			}
		}
	}
}
