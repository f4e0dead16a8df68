/*
 * A timed effect that adds a ParticleScaler to its instance and refreshes the particle scale
 * before every play.
 */
using UnityEngine;

public class SEffectTimeAndScale : SEffectTimeout
{
	protected ParticleScaler m_ps;

	public override void SetGO(GameObject go, bool isMountEffect = false)
	{
		base.SetGO(go, false);
		if (null == go)
		{
			return;
		}
		m_ps = go.AddMissingComponent<ParticleScaler>();
	}

	/// <summary>
	/// m_playing is set before the null check, so a Play issued before loading is applied by
	/// TryToPlay once the prefab arrives.
	/// </summary>
	public override void Play()
	{
		m_playing = true;
		if (null == gameObject)
		{
			return;
		}
		m_ps.UpdateScale();
		base.Play();
	}
}
