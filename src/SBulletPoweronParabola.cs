/*
 * A charged parabolic bullet. Fire turns the charge time in param.flyTime into extra launch speed
 * and flies a MotionParabola, which AddMotionComponent adds and ClearRes drops. OnHit plays hit
 * effects and sends tos_fight_bowfire. In first-person view, a hit on an enemy player is resolved
 * to a hero or servant ID and a body part, and the main hero sends it as one hit entry. Other hits
 * send an empty hit list.
 */
using UnityEngine;

internal class SBulletPoweronParabola : SBulletBase
{
	private ConfigMotionParabolaLine m_motionCfg;

	private MotionParabola m_motion;

	public override void Init(SBulletManager bulletMgr, ConfigBulletLine bulletCfg)
	{
		base.Init(bulletMgr, bulletCfg);
		// Motion settings come from the parabola config row named by the bullet's MotionID.
		m_motionCfg = SGlobalConfig.motionParabola.GetLine(bulletCfg.MotionID);
	}

	protected override void AddMotionComponent()
	{
		base.AddMotionComponent();
		m_motion = gameObject.AddComponent<MotionParabola>();
	}

	protected override void ClearRes()
	{
		base.ClearRes();
		m_motion = null;
	}

	protected override void OnHit(SMotionParam contactInfo)
	{
		Vector3 vector = default(Vector3);
		// A terrain hit reports the bullet's own position and plays a plain effect at each point
		// from GetColliderPos; other hits report contactInfo.targetPos.
		if (contactInfo.isTerrain)
		{
			vector = m_tran.position;
			foreach (Vector3 colliderPo in GetColliderPos())
			{
				PlayHitEffect(colliderPo, 0, default(Vector3));
			}
		}
		else
		{
			vector = contactInfo.targetPos;
			// A collision plays the material effect at its first contact point and normal.
			// Otherwise a terrain contact plays it at targetPos with the explode sound, but for
			// entity bullets only on the default or building layer.
			if (contactInfo.collision != null)
			{
				PlayHitEffect(contactInfo.collision.contacts[0].point, global::졶.SceneManager.GetMaterialEffect(contactInfo.collision.gameObject), contactInfo.collision.contacts[0].normal);
			}
			else if (contactInfo.terrain != null && (!contactInfo.isEntityBullet || contactInfo.terrain.gameObject.layer == SGameSetting.LAYER_VALUE_DEFAULT || contactInfo.terrain.gameObject.layer == SGameSetting.LAYER_VALUE_BUILDING))
			{
				PlayHitEffect(contactInfo.targetPos, global::졶.SceneManager.GetMaterialEffect(contactInfo.terrain.gameObject), m_tran.forward, bulletCfg.ExplodeSound, -1f);
			}
		}
		// The struck collider comes from the collision when there is one, else from the terrain
		// contact.
		Collider hitFlag = ((contactInfo.collision != null) ? contactInfo.collision.collider : contactInfo.terrain);
		if (m_bulletMgr.hero.isFV && contactInfo.secondaryLayer == 1 && hitFlag != null)
		{
			GameObject gameObject = hitFlag.transform.root.gameObject;
			if (gameObject.layer == SGameSetting.LAYER_VALUE_OTHER_PLAYER_ENEMY)
			{
				// The hero is found by the hash code of the struck collider's root object; an
				// unknown root ends OnHit without sending anything.
				HeroBase byWeaponUnitHashCode = global::졶.WorldManager.singleton.GetHeroByHash(gameObject.GetHashCode());
				if (byWeaponUnitHashCode == null)
				{
					return;
				}
				int spId = byWeaponUnitHashCode.id;
				int bodyPartID = HeroBase.GetBodyPartID(hitFlag.name);
				// Body part 4 is redirected to a servant, and the reported part becomes 2. A
				// "quantumShield" collider maps to the last ServantZarya found; any other collider
				// maps to servant 0 if there is one.
				if (bodyPartID == 4)
				{
					if (hitFlag.name.Equals("quantumShield"))
					{
						foreach (Servant value in byWeaponUnitHashCode.servants.Values)
						{
							if (value is ServantZarya)
							{
								spId = value.id;
							}
						}
					}
					else if (byWeaponUnitHashCode.GetServant(0) != null)
					{
						spId = byWeaponUnitHashCode.GetServant(0).id;
					}
					bodyPartID = 2;
				}
				// Only the main hero sends the hit, but hit tips and sound play for whichever hero
				// owns this manager.
				if (isHeroMain)
				{
					p_bowhit_info_toc[] hitList = new p_bowhit_info_toc[1]
					{
						new p_bowhit_info_toc
						{
							id = spId,
							pos = byWeaponUnitHashCode.position,
							bodyPart = bodyPartID
						}
					};
					NetLayer.Send(new tos_fight_bowfire
					{
						fromPos = vector,
						hitList = hitList,
						bullet_id = bulletCfg.ID,
						firePos = m_firePos
					});
				}
				// The distance from the bullet to the struck hero, together with the shot's
				// flyTime, feeds the hit tip.
				float meters = Vector3.Distance(position, byWeaponUnitHashCode.position);
				GameUtil.ShowHitTipsAndSound(bulletMgr.hero, bodyPartID, bulletCfg.ID, meters, m_fireParam.flyTime);
			}
			else
			{
				// A first-person hit whose root is not an enemy player sends an empty hit list;
				// this branch does not check isHeroMain.
				p_bowhit_info_toc[] hitList2 = new p_bowhit_info_toc[0];
				NetLayer.Send(new tos_fight_bowfire
				{
					fromPos = vector,
					hitList = hitList2,
					firePos = m_firePos,
					bullet_id = bulletCfg.ID
				});
			}
		}
		else if (isHeroMain)
		{
			p_bowhit_info_toc[] hitList3 = new p_bowhit_info_toc[0];
			NetLayer.Send(new tos_fight_bowfire
			{
				fromPos = vector,
				hitList = hitList3,
				firePos = m_firePos,
				bullet_id = bulletCfg.ID
			});
		}
	}

	public override void Fire(SBulletManager.BulletFireParam param)
	{
		base.Fire(param);
		if (m_motion != null)
		{
			// The charge fraction is flyTime minus MinPowerOnTime, clamped to the charge window
			// and divided by its length. For example, min 0.2, max 1.2 and flyTime 0.7 give t =
			// 0.5, so addSpeed is halfway between MinSpeedAdd and MaxSpeedAdd.
			float num = bulletCfg.MaxPowerOnTime - bulletCfg.MinPowerOnTime;
			float t = Mathf.Clamp(param.flyTime - bulletCfg.MinPowerOnTime, 0f, num) / num;
			float addSpeed = Mathf.Lerp(m_motionCfg.MinSpeedAdd, m_motionCfg.MaxSpeedAdd, t);
			MotionParabolaInitParam motionParabolaInitParam = new MotionParabolaInitParam
			{
				cfg = m_motionCfg,
				startPos = param.firePos,
				flyDir = param.fireDir,
				speedDir = param.speedDir,
				callBack = OnMotionComplete,
				hero = m_bulletMgr.hero,
				addSpeed = addSpeed
			};
			m_motion.Init(motionParabolaInitParam);
			m_motion.Fly();
			// If the bullet has a "trailSlot" child, it gets a trail from SEffectManager.
			Transform transform = gameObject.transform.Find("trailSlot");
			if ((bool)transform)
			{
				SEffectManager.singleton.GetTrail(transform);
			}
		}
	}
}
