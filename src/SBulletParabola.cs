/*
 * Arc-flight bullet: Init fetches the parabola config by MotionID, and when the model loads,
 * AddMotionComponent attaches MotionParabola. Fire tilts the fire direction by the config's
 * ThrowAngle and starts that motion with OnMotionComplete as its callback.
 */
using UnityEngine;

public class SBulletParabola : SBulletBase
{
	private ConfigMotionParabolaLine m_motionCfg;

	private MotionParabola m_motionPar;

	private GrimReaperBulletPos grimReaperBulletPos;

	private GrimReaperBulletPointCrossWall wallUI;

	public override void Init(SBulletManager bulletMgr, ConfigBulletLine bulletCfg)
	{
		base.Init(bulletMgr, bulletCfg);
		m_motionCfg = SGlobalConfig.motionParabola.GetLine(bulletCfg.MotionID);
	}

	public override void Release()
	{
		base.Release();
	}

	protected override void AddMotionComponent()
	{
		base.AddMotionComponent();
		m_motionPar = gameObject.AddComponent<MotionParabola>();
		// The position marker and wall-crossing UI are created only for the main hero's
		// ShadowStepSkill bullet, and only once per instance.
		if (!bulletMgr.hero.isHeroMain || m_motionCfg.ID != ShadowStepSkill.m_bulletId)
		{
			return;
		}
		if (grimReaperBulletPos == null)
		{
			grimReaperBulletPos = GrimReaperBulletPos.CreateGrimReaperBulletPos(m_tran, new Vector3(0f, 1f, 0f));
			grimReaperBulletPos.SetBulletMotion(m_motionPar);
		}
		if (wallUI == null)
		{
			wallUI = GrimReaperBulletPointCrossWall.CreatePointWallUI(m_tran, new Vector3(0f, 0.5f, 0f));
		}
	}

	public override void Fire(SBulletManager.BulletFireParam param)
	{
		base.Fire(param);
		if (!(m_motionPar != null))
		{
			return;
		}
		// Unlike the base, the untilted param.fireDir is used, rotated by -ThrowAngle degrees
		// about param.rotateAxis when ThrowAngle is non-zero.
		Vector3 flyDir = param.fireDir;
		if (m_motionCfg.ThrowAngle != 0f)
		{
			flyDir = Quaternion.AngleAxis(m_motionCfg.ThrowAngle * -1f, param.rotateAxis) * flyDir;
		}
		MotionParabolaInitParam param2 = new MotionParabolaInitParam
		{
			cfg = m_motionCfg,
			startPos = param.firePos,
			flyDir = flyDir,
			speedDir = param.speedDir,
			callBack = OnMotionComplete,
			hero = m_bulletMgr.hero,
			addSpeed = 0f
		};
		m_motionPar.Init(param2);
		m_motionPar.Fly();
		Transform transform = gameObject.transform.Find("trailSlot");
		if ((bool)transform)
		{
			SEffectManager.singleton.GetTrail(transform);
		}
	}
}
