/*
 * An effect that ends itself after a timeout. SetGO attaches an SEffectPlugin_Timeout to the
 * loaded instance and sets its lifetime, and Play starts the countdown. On expiry, OnEffectTimeout
 * stops the effect, returns it to the manager's pool and fires the completion callback once. The
 * Init overloads forward placement to SEffect.Init and record the timeout and, in some overloads,
 * a sound name.
 */
using UnityEngine;

public class SEffectTimeout : SEffect
{
	protected SEffectPlugin_Timeout m_kTimeout;
	private float m_particleLife;
	private float m_timeout;

	public void Init(Transform parent, Vector3 pos, Space space, int layer, float timeout, string soundName = "")
	{
		base.Init(parent, pos, space, layer);
		m_timeout = timeout;
		m_soundName = soundName;
	}

	public void Init(Transform parent, Vector3 pos, Vector3 face, Space space, int layer, float timeout, string soundName)
	{
		base.Init(parent, pos, face, space, layer);
		m_timeout = timeout;
		m_soundName = soundName;
	}

	/// <summary>
	/// Loads the prefab synchronously; m_isSync is set before base.Init because Load reads it.
	/// </summary>
	public void SyncInit(Transform parent, Vector3 pos, Vector3 face, Space space, int layer, float timeout)
	{
		m_isSync = true;
		base.Init(parent, pos, face, space, layer);
		m_timeout = timeout;
	}

	public void Init(Transform parent, Vector3 pos, Vector3 face, Space space, int layer, float timeout)
	{
		base.Init(parent, pos, face, space, layer);
		m_timeout = timeout;
	}

	public void Init(Transform parent, Vector3 pos, Quaternion rotation, Space space, int layer, float timeout)
	{
		base.Init(parent, pos, rotation, space, layer);
		m_timeout = timeout;
	}

	public void Init(Transform parent, Vector3 pos, Vector3 face, Vector3 scale, Space space, int layer, float timeout)
	{
		base.Init(parent, pos, face, scale, space, layer);
		m_timeout = timeout;
	}

	public override void Reset()
	{
		if (null != m_kTimeout)
		{
			m_kTimeout.Reset();
		}
	}

	public override void Play()
	{
		base.Play();
		if (null != m_kTimeout)
		{
			m_kTimeout.Play();
		}
	}

	/// <summary>
	/// A timeout of -1 or 0 means the particle lifetime is used. That value is computed on first
	/// use and then cached; GetParticleLife always returns at least 0.3, so the cached value is
	/// never recomputed.
	/// </summary>
	private void SetLifeTime(float lifeTime)
	{
		if (lifeTime == -1f || lifeTime == 0f)
		{
			if (m_particleLife <= 0f)
			{
				m_particleLife = GetParticleLife();
			}
			lifeTime = m_particleLife;
		}
		if (null != m_kTimeout)
		{
			m_kTimeout.lifeTime = lifeTime;
		}
	}

	public override void Stop(bool keepActive = false)
	{
		base.Stop(false);
		if (!m_playing)
		{
			return;
		}
		if (null != m_kTimeout)
		{
			m_kTimeout.Stop();
		}
	}

	public override void SetGO(GameObject go, bool isMountEffect = false)
	{
		base.SetGO(go, false);
		if (null == go)
		{
			return;
		}
		m_kTimeout = go.AddComponent<SEffectPlugin_Timeout>();
		m_kTimeout.SetTimeoutCallBack(OnEffectTimeout, m_name);
		SetLifeTime(m_timeout);
	}

	/// <summary>
	/// The callback and its parameter are cleared after the call, so a pooled effect never fires a
	/// previous user's callback.
	/// </summary>
	protected virtual void OnEffectTimeout(GameObject go, string ID)
	{
		Stop();
		SEffectManager.singleton.Reclaim(this);
		if (null != m_completeCallBack)
		{
			m_completeCallBack(m_completeParam);
			m_completeCallBack = null;
			m_completeParam = null;
		}
	}
}
