/*
 * An effect that flies along a MotionLine added to its instance, optionally delaying when it
 * becomes visible. The motion parameters are stored so that Play, when TryToPlay calls it again
 * after the prefab loads, can start the flight. Reaching the end stops the effect and returns it
 * to the manager's pool.
 */
using UnityEngine;

public class SEffectMove : SEffect
{
	private MotionLine m_motionLine;

	// initial param, used by delayed playing
	private MotionLineInitParam m_initParam;
	private float m_delayShowTime;

	public override void SetGO(GameObject go, bool isMountEffect = false)
	{
		base.SetGO(go, false);
		m_motionLine = go.AddMissingComponent<MotionLine>();
	}

	public void Play(MotionLineInitParam param)
	{
		// Wiring the completion here means every flight ends in OnMoveComplete, which reclaims the
		// effect.
		param.callBack = OnMoveComplete;
		m_initParam = param;
		m_delayShowTime = 0f;
		Play();
	}

	public void PlayWithDaleyShow(MotionLineInitParam param, float daleyShowTime)
	{
		m_delayShowTime = daleyShowTime;
		param.callBack = OnMoveComplete;
		m_initParam = param;
		Play();
	}

	/// <summary>
	/// With a delay, the object is activated and one timer is started per play, but the base Play
	/// restart waits for OnDelayShow. The flight itself starts immediately in both cases.
	/// </summary>
	public override void Play()
	{
		if (m_delayShowTime == 0f)
		{
			base.Play();
		}
		else
		{
			if (null != gameObject)
			{
				ExtendFuncHelper.TrySetActive(gameObject, true);
			}
			if (!m_playing)
			{
				m_playing = true;
				TimerManager.SetTimeOut(m_delayShowTime, OnDelayShow, false);
			}
		}
		if (null == gameObject)
		{
			return;
		}
		m_motionLine.Init(m_initParam);
		m_motionLine.Fly();
	}

	/// <summary>
	/// Skips showing if the effect was stopped during the delay, and clears the delay so the next
	/// Play shows at once.
	/// </summary>
	private void OnDelayShow()
	{
		if (m_playing)
		{
			base.Play();
		}
		m_delayShowTime = 0f;
	}

	private void OnMoveComplete(SMotionParam kParam)
	{
		Stop(false);
		SEffectManager.singleton.Reclaim(this);
	}
}
