/*
 * Straight-flight bullet: Init fetches the motion-line config by MotionID, AddMotionComponent
 * attaches a MotionLine variant when the model loads, and Fire initializes and starts that
 * component with OnMotionComplete as its callback.
 */
using UnityEngine;

public class SBulletLine : SBulletBase
{
	private ConfigMotionLineLine m_motionCfg;

	private MotionLine m_motionLine;

	/// <summary>
	/// Set when Fire ran before the motion component existed.
	/// </summary>
	private bool m_isLoaded;

	public override void Init(SBulletManager bulletMgr, ConfigBulletLine bulletCfg)
	{
		base.Init(bulletMgr, bulletCfg);
		m_motionCfg = SGlobalConfig.motionLine.GetLine(bulletCfg.MotionID);
	}

	protected override void SetGO(GameObject go)
	{
		base.SetGO(go);
		// The stored param is fired again now that the component is attached.
		if (m_isLoaded)
		{
			m_isLoaded = false;
			Fire(m_fireParam);
		}
	}

	protected override void ClearRes()
	{
		base.ClearRes();
		m_motionLine = null;
	}

	public override void Release()
	{
		base.Release();
		m_isLoaded = false;
	}

	protected override void AddMotionComponent()
	{
		base.AddMotionComponent();
		// Motion IDs 604, 606/607 and 608 choose the dragon variants; any other ID uses plain
		// MotionLine.
		if (m_motionCfg.ID == 604)
		{
			m_motionLine = gameObject.AddComponent<MotionDragon>();
		}
		else if (m_motionCfg.ID == 607 || m_motionCfg.ID == 606)
		{
			m_motionLine = gameObject.AddComponent<MotionDragonBoom>();
		}
		else if (m_motionCfg.ID == 608)
		{
			m_motionLine = gameObject.AddComponent<MotionDragonArrow>();
		}
		else
		{
			m_motionLine = gameObject.AddComponent<MotionLine>();
		}
	}

	public override void Fire(SBulletManager.BulletFireParam param)
	{
		base.Fire(param);
		if (m_motionLine != null)
		{
			MotionLineInitParam param2 = new MotionLineInitParam
			{
				cfg = m_motionCfg,
				startPos = m_firePos,
				flyDir = m_fireDir,
				noPhysics = false,
				callBack = OnMotionComplete,
				hero = m_bulletMgr.hero
			};
			m_motionLine.Init(param2);
			m_motionLine.Fly();
			// A child named trailSlot, if present, receives a trail effect.
			Transform transform = gameObject.transform.Find("trailSlot");
			if ((bool)transform)
			{
				SEffectManager.singleton.GetTrail(transform);
			}
		}
		else
		{
			m_isLoaded = true;
		}
	}
}
