/*
 * A MonoBehaviour that mirrors a follow target's position and rotation with its own TrailRenderer,
 * copying the target's trail settings when it has them. SEffectManager.GetTrail sets followTarget
 * and calls Reset, and after five seconds Update clears the trail and hands it back through
 * ReclaimTrail.
 */
using UnityEngine;

public class Trail : MonoBehaviour
{
	public Transform followTarget;

	private TrailRenderer m_trailRenderer;

	private Transform m_trans;
	private float m_maxLifeTime = 5;
	private float m_startTime;

	private void Awake()
	{
		m_trans = transform;
		m_trans.SetParent(졶.젻.젮졌.졫());
		m_trailRenderer = gameObject.AddMissingComponent<TrailRenderer>();
		m_trailRenderer.receiveShadows = false;
		m_trailRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		m_trailRenderer.useLightProbes = false;
	}

	/// <summary>
	/// followTarget must be set before this call. Without a TrailRenderer on the target, fixed
	/// defaults are used and the material comes from its MeshRenderer. Restarting m_startTime gives
	/// each reuse a full lifetime.
	/// </summary>
	public void Reset()
	{
		TrailRenderer tr = followTarget.GetComponent<TrailRenderer>();
		if (null != tr)
		{
			m_trailRenderer.time = tr.time;
			m_trailRenderer.startWidth = tr.startWidth;
			m_trailRenderer.endWidth = tr.endWidth;
			m_trailRenderer.sharedMaterial = tr.sharedMaterial;
		}
		else
		{
			m_trailRenderer.time = 0.3f;
			m_trailRenderer.startWidth = 0.3f;
			m_trailRenderer.endWidth = 0.01f;
			m_trailRenderer.sharedMaterial = followTarget.GetComponent<MeshRenderer>().sharedMaterial;
		}
		m_trans.position = followTarget.position;
		m_trans.rotation = followTarget.rotation;
		m_startTime = Time.timeSinceLevelLoad;
	}

	private void Update()
	{
		if ((bool)followTarget)
		{
			// Following stops when the target is inactive or 10 or more units away (a squared
			// distance of 100), so a teleporting target does not drag a long streak. The trail
			// then stays in place until its lifetime ends.
			if (followTarget.gameObject.activeInHierarchy && ((followTarget.position - m_trans.position).sqrMagnitude < 100f))
			{
				m_trans.position = followTarget.position;
				m_trans.rotation = followTarget.rotation;
			}
			else
			{
				followTarget = null;
			}
		}
		// Reclaiming deactivates this object, which stops Update until GetTrail reuses it.
		if (Time.timeSinceLevelLoad - m_startTime > m_maxLifeTime)
		{
			followTarget = null;
			m_trailRenderer.Clear();
			SEffectManager.singleton.ReclaimTrail(this);
		}
	}
}
