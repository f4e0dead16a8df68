/*
 * Component that counts frame time while running and, once lifeTime is reached, invokes a callback
 * with its GameObject and an effect ID. SetTimeoutCallBack leaves it disabled until Play resets
 * the counter and enables it. A lifeTime of 0 never expires.
 */
using System;
using UnityEngine;

public class SEffectPlugin_Timeout : MonoBehaviour
{
	public float lifeTime = 2f;

	private Action<GameObject, string> m_timeoutCallBack;
	private string m_effectID;
	private float m_tickTime = 0f;
	private bool m_running = false;

	public void Reset()
	{
		m_running = false;
	}

	public float tickTime { get { return m_tickTime; }}
	
	public void Play()
	{
		m_running = true;
		m_tickTime = 0f;
		enabled = true;
	}

	public void Stop()
	{
		m_running = false;
		enabled = false;
	}

	public void SetTimeoutCallBack(Action<GameObject, string> callBack, string effectID = "")
	{
		m_timeoutCallBack = callBack;
		m_effectID = effectID;
		enabled = false;
	}

	/// <summary>
	/// The running flag is cleared after the callback, so it fires once per Play even though the
	/// component stays enabled.
	/// </summary>
	private void OnTimeout()
	{
		if (null != m_timeoutCallBack)
		{
			m_timeoutCallBack(gameObject, m_effectID);
		}
		m_running = false;
	}

	private void Update()
	{
		if (m_running && lifeTime != 0f)
		{
			m_tickTime += Time.deltaTime;
			if (m_tickTime >= lifeTime)
			{
				OnTimeout();
			}
		}
	}
}
