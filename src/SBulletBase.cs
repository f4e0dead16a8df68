/*
 * Pooled projectile base: Init stores the manager and config, looks up camera configs and starts
 * an async model load, and SetGO finishes setup once the model arrives. SetGO parents the model,
 * lets the subclass add its motion component, puts every child on the bullet's layer and collects
 * its colliders, and replays Fire if Fire was called before loading ended. Fire records position,
 * direction and skill and starts camera effects. The subclass's motion component calls
 * OnMotionComplete, which routes to OnExplode or OnHit; these play hit effects and, for the main
 * hero, send hit reports. Release sets a flag so that a model arriving later is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class SBulletBase
{
	/// <summary>
	/// Counter shared by every bullet instance, advanced only by GetMissleIndex.
	/// </summary>
	private static int s_missleIndex;

	protected SBulletManager m_bulletMgr;

	private ConfigBulletLine m_bulletCfg;

	private GameObject m_goScene;

	protected Transform m_tran;

	private Rigidbody m_rigidbody;

	/// <summary>
	/// Filled from the model's children in HandleGOChild and emptied in ClearRes; terrain hits
	/// place one effect per collider.
	/// </summary>
	private List<Collider> m_colliders;

	private bool m_isHeroMain;

	/// <summary>
	/// Set by Release; afterwards Fire does nothing and a model that arrives late is destroyed
	/// instead of kept.
	/// </summary>
	private bool m_destoryed;

	/// <summary>
	/// Remembers the requested active state so that a model loading after SetActive is switched to
	/// match it.
	/// </summary>
	private bool m_actived;

	/// <summary>
	/// Set by Fire and cleared by Reset; tells SetGO to replay Fire with m_fireParam when the model
	/// arrives after firing.
	/// </summary>
	protected bool m_needFire;

	protected SBulletManager.BulletFireParam m_fireParam;

	protected Vector3 m_firePos;

	protected Vector3 m_fireDir;

	protected int m_missleIndex;

	protected int m_skillId;

	public bool isLoaded;

	public ConfigCameraShakeLine m_cameraShakeCfg;

	public ConfigCameraTweenLine m_cameraTweenCfg;

	protected GameObject gameObject => m_goScene;

	/// <summary>
	/// DamageTarget 2 gives OTHER_PLAYER for both camps, 1 gives the opposite camp's layer, and any
	/// other value or a missing config gives the own camp's layer; e.g. a friendly bullet with
	/// DamageTarget 1 gets LAYER_VALUE_OTHER_PLAYER_ENEMY.
	/// </summary>
	protected int layer
	{
		get
		{
			if (bulletCfg == null)
			{
				if (!isEnemy)
				{
					return SGameSetting.LAYER_VALUE_OTHER_PLAYER_FRIEND;
				}
				return SGameSetting.LAYER_VALUE_OTHER_PLAYER_ENEMY;
			}
			if (bulletCfg.DamageTarget == 2)
			{
				return SGameSetting.LAYER_VALUE_OTHER_PLAYER;
			}
			if (bulletCfg.DamageTarget == 1)
			{
				if (!isEnemy)
				{
					return SGameSetting.LAYER_VALUE_OTHER_PLAYER_ENEMY;
				}
				return SGameSetting.LAYER_VALUE_OTHER_PLAYER_FRIEND;
			}
			if (!isEnemy)
			{
				return SGameSetting.LAYER_VALUE_OTHER_PLAYER_FRIEND;
			}
			return SGameSetting.LAYER_VALUE_OTHER_PLAYER_ENEMY;
		}
	}

	public string modelBullet => SEffectManager.GetEffectName(bulletCfg.Model, isEnemy);

	private string effHit => SEffectManager.GetEffectName(bulletCfg.HitEffect, isEnemy);

	public int bulletID => m_bulletCfg.ID;

	public string className => m_bulletCfg.Class;

	public int motionID => bulletCfg.MotionID;

	protected SBulletManager bulletMgr => m_bulletMgr;

	protected ConfigBulletLine bulletCfg => m_bulletCfg;

	protected bool isHeroMain => m_isHeroMain;

	protected bool actived => m_actived;

	protected bool isEnemy => m_bulletMgr.hero.isEnemy;

	protected virtual float fireAngle => 0f;

	/// <summary>
	/// Zero until a model is loaded.
	/// </summary>
	public virtual Vector3 position
	{
		get
		{
			if (!(m_goScene != null))
			{
				return Vector3.zero;
			}
			return m_goScene.transform.position;
		}
	}

	/// <summary>
	/// bulletCfg must be stored before LoadRes, because the model name is read from it; both shake
	/// and tween configs are looked up by CameraShakeID.
	/// </summary>
	public virtual void Init(SBulletManager bulletMgr, ConfigBulletLine bulletCfg)
	{
		m_bulletMgr = bulletMgr;
		m_bulletCfg = bulletCfg;
		m_isHeroMain = bulletMgr.hero.isHeroMain;
		m_colliders = new List<Collider>();
		if (m_bulletCfg != null)
		{
			m_cameraShakeCfg = SGlobalConfig.camerShake.GetLine(m_bulletCfg.CameraShakeID);
			m_cameraTweenCfg = SGlobalConfig.cameraTween.GetLine(m_bulletCfg.CameraShakeID);
		}
		LoadRes();
	}

	/// <summary>
	/// Skipped when the GM panel turns effects off or the model name is empty; otherwise OnLoad
	/// receives the model later, possibly after Fire or Release.
	/// </summary>
	private void LoadRes()
	{
		if (GMPanel.singleton != null && !GMPanel.singleton.EnableSEffect)
		{
			return;
		}
		if (string.IsNullOrEmpty(modelBullet))
		{
			return;
		}
		string effectPrefabPath = PathHelper.GetEffectPrefabPath(modelBullet);
		ResourceManager.LoadBattlePrefab(effectPrefabPath, OnLoad, EResType.Battle);
	}

	private void OnLoad(GameObject go, uint nid)
	{
		SetGO(go);
	}

	/// <summary>
	/// The order matters: the motion component must exist before children are visited and before
	/// Fire is replayed, since subclass Fire starts that component.
	/// </summary>
	protected virtual void SetGO(GameObject go)
	{
		if (m_destoryed)
		{
			UnityEngine.Object.Destroy(go);
			return;
		}
		if (go == null)
		{
			Logger.Warning("Bullet LoadRes model is null, " + modelBullet);
			return;
		}
		isLoaded = true;
		m_goScene = go;
		// Applies any SetActive made while the load was pending.
		ExtendFuncHelper.TrySetActive(m_goScene, m_actived);
		m_tran = go.transform;
		m_tran.SetParent(global::졶.SceneManager.singleton.m_effectsParent);
		AddMotionComponent();
		ExtendFuncHelper.VisitChild(m_tran, HandleGOChild, true);
		m_rigidbody = go.GetComponent<Rigidbody>();
		// Fire ran before the model existed, so it is replayed now with the stored param.
		if (m_needFire)
		{
			Fire(m_fireParam);
		}
	}

	protected virtual void HandleGOChild(GameObject child)
	{
		child.layer = layer;
		Collider component = child.GetComponent<Collider>();
		if (component != null)
		{
			m_colliders.Add(component);
		}
	}

	protected virtual void AddMotionComponent()
	{
	}

	/// <summary>
	/// The flag stays set, so a load still in flight is discarded in SetGO.
	/// </summary>
	public virtual void Release()
	{
		m_destoryed = true;
		if (m_goScene != null)
		{
			UnityEngine.Object.Destroy(m_goScene);
		}
		isLoaded = false;
	}

	/// <summary>
	/// Deactivates first, which also makes the rigidbody kinematic, before handing the bullet back
	/// to the manager.
	/// </summary>
	public void Reclaim()
	{
		SetActive(val: false);
		if (m_bulletMgr != null)
		{
			m_bulletMgr.Reclaim(this);
		}
	}

	/// <summary>
	/// Drops a pending fire; when the loaded object's name no longer matches the model name, the
	/// model is destroyed and loaded again.
	/// </summary>
	public virtual void Reset()
	{
		m_needFire = false;
		if (m_goScene != null && m_goScene.name != modelBullet)
		{
			ClearRes();
			LoadRes();
		}
	}

	protected virtual void ClearRes()
	{
		UnityEngine.Object.Destroy(m_goScene);
		m_colliders.Clear();
		m_goScene = null;
		m_tran = null;
		m_rigidbody = null;
	}

	/// <summary>
	/// An inactive bullet's rigidbody is made kinematic so physics stops moving it.
	/// </summary>
	public virtual void SetActive(bool val)
	{
		m_actived = val;
		if (m_goScene != null)
		{
			ExtendFuncHelper.TrySetActive(m_goScene, val);
		}
		if (m_rigidbody != null)
		{
			m_rigidbody.isKinematic = !val;
		}
	}

	/// <summary>
	/// The direction is tilted by fireAngle and normalized. Camera shake and tween run only for a
	/// first-view hero, and the weapon unit's data is preferred over the bullet's own config.
	/// </summary>
	public virtual void Fire(SBulletManager.BulletFireParam param)
	{
		if (m_destoryed)
		{
			return;
		}
		SetActive(val: true);
		m_needFire = true;
		m_fireParam = param;
		m_missleIndex = m_fireParam.missleIndex;
		m_firePos = m_fireParam.firePos;
		m_fireDir = FireAngle(m_fireParam.fireDir);
		m_fireDir.Normalize();
		m_skillId = m_fireParam.skillId;
		if (bulletMgr.hero.isFV)
		{
			if (bulletMgr.weaponUnit != null && CameraManager.singleton != null)
			{
				if (bulletMgr.weaponUnit.GetCameraShakeData() != null)
				{
					CameraManager.singleton.cameraCtrl.CameraShake(bulletMgr.weaponUnit.GetCameraShakeData());
				}
				if (bulletMgr.weaponUnit.GetCameraTweenData() != null)
				{
					CameraManager.singleton.cameraCtrl.CameraTween(bulletMgr.weaponUnit.GetCameraTweenData(), 1f);
				}
			}
			else
			{
				if (m_cameraShakeCfg != null)
				{
					CameraManager.singleton.cameraCtrl.CameraShake(m_cameraShakeCfg);
				}
				if (m_cameraTweenCfg != null)
				{
					CameraManager.singleton.cameraCtrl.CameraTween(m_cameraTweenCfg, 1f);
				}
			}
		}
	}

	/// <summary>
	/// With fireAngle 0 the input is returned as is. Otherwise it is rotated by -fireAngle degrees
	/// about the camera's right axis for a first-view hero, or the hero's right axis otherwise; in
	/// Unity's convention, fireAngle 10 pitches a forward direction 10 degrees upward.
	/// </summary>
	private Vector3 FireAngle(Vector3 originFireDir)
	{
		Vector3 fireDir = Vector3.zero;
		if (fireAngle != 0f)
		{
			if (bulletMgr.hero.isFV)
			{
				fireDir = Quaternion.AngleAxis(fireAngle * -1f, CameraManager.singleton.rightCamera) * originFireDir;
			}
			else
			{
				fireDir = Quaternion.AngleAxis(fireAngle * -1f, bulletMgr.hero.right) * originFireDir;
			}
		}
		else
		{
			fireDir = originFireDir;
		}
		return fireDir;
	}

	/// <summary>
	/// Passed as callBack to the motion component. BoomDamage selects the area handler over the
	/// single-target one; entity bullets are not reclaimed here.
	/// </summary>
	protected virtual void OnMotionComplete(SMotionParam param)
	{
		if (bulletCfg.BoomDamage)
		{
			OnExplode(param);
		}
		else
		{
			OnHit(param);
		}
		if (!param.isEntityBullet)
		{
			Reclaim();
		}
	}

	/// <summary>
	/// Only the main hero is knocked back; the Vector2 centre becomes a Vector3 with z = 0.
	/// </summary>
	protected virtual void HitBack(Vector2 centerPos, int hitBackId, int actorId)
	{
		if (actorId == BattleDataCenter.singleton.heroMainID)
		{
			Vector3 pos = centerPos;
			HeroMain.singleton.modelUnit.heroCtrl.hitBackCtrl.HitBack(hitBackId, pos);
		}
	}

	/// <summary>
	/// The report position is the bullet's own position on a terrain flag, else param.targetPos.
	/// Entity bullets play contact effects only on building-layer objects.
	/// </summary>
	protected virtual void OnExplode(SMotionParam param)
	{
		Vector3 vector = Vector3.zero;
		if (param.isTerrain)
		{
			vector = m_tran.position;
			List<Vector3> colliderPos = GetColliderPos();
			for (int i = 0; i < colliderPos.Count; i++)
			{
				PlayHitEffect(colliderPos[i], 0, Vector3.zero);
			}
		}
		else
		{
			vector = param.targetPos;
			if (param.collision != null && (!param.isEntityBullet || param.collision.gameObject.layer == SGameSetting.LAYER_VALUE_BUILDING))
			{
				// Bullet 1009 hitting a HeroOtherGenji that has buff 10072 returns at once, so no
				// effect plays and nothing is sent.
				if (bulletCfg.ID == 1009)
				{
					int instanceID = param.collision.collider.transform.root.gameObject.GetInstanceID();
					HeroBase heroBase = global::졶.WorldManager.singleton.GetHeroByHash(instanceID);
					if (heroBase is HeroOtherGenji && (heroBase as HeroOtherGenji).HasBuff(10072))
					{
						return;
					}
				}
				PlayHitEffect(param.collision.contacts[0].point, global::졶.SceneManager.GetMaterialEffect(param.collision.gameObject), param.collision.contacts[0].normal, bulletCfg.ExplodeSound, bulletCfg.timeOut);
			}
			else if (param.terrain != null && (!param.isEntityBullet || param.terrain.gameObject.layer == SGameSetting.LAYER_VALUE_BUILDING))
			{
				PlayHitEffect(param.targetPos, global::졶.SceneManager.GetMaterialEffect(param.terrain.gameObject), m_tran.forward, bulletCfg.ExplodeSound, bulletCfg.timeOut);
			}
		}
		// Only the main hero reports, and only when something was struck; a main hero with no hit
		// sends an empty list, and other heroes send nothing.
		if (isHeroMain && (param.isTerrain || param.secondaryLayer == 1 || param.terrain != null))
		{
			List<p_hitg_info_toc> list = new List<p_hitg_info_toc>();
			HeroBase directTarget = null;
			int tipBodyPart = 0;
			// The collision's collider wins over the terrain collider.
			Collider collider = ((param.collision != null) ? param.collision.collider : param.terrain);
			if (collider != null)
			{
				Collider collider2 = collider;
				int instanceID2 = collider2.transform.root.gameObject.GetInstanceID();
				directTarget = global::졶.WorldManager.singleton.GetHeroByHash(instanceID2);
				if (directTarget != null)
				{
					int id = directTarget.id;
					int bodyPartId = HeroBase.GetBodyPartID(collider2.name);
					// Each ServantZarya servant of the struck hero gets its own entry with body
					// part 2.
					foreach (Servant value in directTarget.servants.Values)
					{
						if (value is ServantZarya)
						{
							p_hitg_info_toc item = new p_hitg_info_toc
							{
								id = value.id,
								pos = vector,
								bodyPart = 2,
								timeStamp = directTarget.lastRecvUDPTime
							};
							list.Add(item);
							bodyPartId = 2;
						}
					}
					// Body part 4 redirects the hit to servant 0 when there is one, and marks tipBodyPart
					// so the range search below is skipped.
					if (bodyPartId == 4)
					{
						if (directTarget.GetServant(0) != null)
						{
							id = directTarget.GetServant(0).id;
						}
						tipBodyPart = 4;
					}
					// The direct target's entry is always sent with body part 2.
					bodyPartId = 2;
					p_hitg_info_toc item2 = new p_hitg_info_toc
					{
						id = id,
						pos = vector,
						bodyPart = bodyPartId,
						timeStamp = directTarget.lastRecvUDPTime
					};
					list.Add(item2);
					bodyPartId = HeroBase.GetBodyPartID(collider2.name);
				}
			}
			// When body part 4 was hit, the range search is skipped and the tip shows body part 2.
			if (tipBodyPart == 4)
			{
				tipBodyPart = 2;
			}
			else
			{
				List<HeroBase> enemiesInRange = global::졶.WorldManager.singleton.GetEnemiesInRange(vector, bulletCfg.DamageMinDis, bulletCfg.HurtSelf, bulletCfg.DamageTarget, directTarget, bulletCfg.PenetrateWall != 0);
				for (int j = 0; j < enemiesInRange.Count; j++)
				{
					HeroBase enemy = enemiesInRange[j];
					Vector3 hitPos = enemy.position;
					// Clamps the reported height to the enemy's vertical span; for an enemy at y 0
					// with height 2, an explosion at y 3.5 gives 2, at -1 gives 0, and at 1.2
					// keeps 1.2.
					if (vector.y > enemy.position.y + enemy.modelUnit.height)
					{
						hitPos.y = enemy.position.y + enemy.modelUnit.height;
					}
					else if (vector.y < enemy.position.y)
					{
						hitPos.y = enemy.position.y;
					}
					else
					{
						hitPos.y = vector.y;
					}
					p_hitg_info_toc item3 = new p_hitg_info_toc
					{
						id = enemy.id,
						pos = hitPos,
						bodyPart = 2,
						timeStamp = enemy.lastRecvUDPTime
					};
					list.Add(item3);
					tipBodyPart = 2;
				}
			}
			// Hit tips need a direct target, even if range hits were found.
			if (list.Count > 0 && directTarget != null)
			{
				float dist = Vector3.Distance(position, directTarget.position);
				GameUtil.ShowHitTipsAndSound(bulletMgr.hero, tipBodyPart, bulletCfg.ID, dist, 0f, directTarget);
			}
			// time is measured from the client's battle start.
			NetManager.Send(new tos_fight_fireg
			{
				fromPos = vector,
				hitList = list.ToArray(),
				index = m_missleIndex,
				firePos = m_firePos,
				bullet_id = bulletCfg.ID,
				is_instance = bulletCfg.is_instance,
				time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime
			});
		}
		else
		{
			if (!isHeroMain)
			{
				return;
			}
			p_hitg_info_toc[] hitList = new p_hitg_info_toc[0];
			NetManager.Send(new tos_fight_fireg
			{
				fromPos = vector,
				hitList = hitList,
				index = m_missleIndex,
				firePos = m_firePos,
				bullet_id = bulletCfg.ID,
				is_instance = bulletCfg.is_instance,
				time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime
			});
		}
	}

	/// <summary>
	/// Same flow as OnHit's caller expects for single targets: effect first, then a report only for
	/// first-view shots that struck a collider.
	/// </summary>
	protected virtual void OnHit(SMotionParam param)
	{
		Vector3 vector = Vector3.zero;
		if (param.isTerrain)
		{
			vector = m_tran.position;
			List<Vector3> colliderPos = GetColliderPos();
			for (int i = 0; i < colliderPos.Count; i++)
			{
				PlayHitEffect(colliderPos[i], 1, Vector3.zero);
			}
		}
		else
		{
			vector = param.targetPos;
			if (param.collision != null)
			{
				// A collision without contact points has no effect position, so the method stops
				// before any report.
				if (param.collision.contacts.Length == 0)
				{
					Logger.Error("Fuck!  param.collision:" + ((param.collision.gameObject == null) ? "Null" : param.collision.gameObject.GetInstanceID().ToString()));
					return;
				}
				Vector3 point = param.collision.contacts[0].point;
				Vector3 normal = param.collision.contacts[0].normal;
				int materialType = global::졶.SceneManager.GetMaterialEffect(param.collision.gameObject);
				// With ray checking on, a clipped shot places the effect at clipPos unless the
				// material is type 7 or 8.
				if (bulletCfg.HitRayCheck && materialType != 8 && materialType != 7 && m_fireParam.hasClip)
				{
					point = m_fireParam.clipPos;
				}
				PlayHitEffect(point, materialType, normal);
			}
			else if (param.terrain != null && (!param.isEntityBullet || param.terrain.gameObject.layer == SGameSetting.LAYER_VALUE_BUILDING || param.terrain.gameObject.layer == SGameSetting.LAYER_VALUE_AIR_WALL))
			{
				PlayHitEffect(param.targetPos, global::졶.SceneManager.GetMaterialEffect(param.terrain.gameObject), m_tran.forward, bulletCfg.ExplodeSound);
			}
		}
		Collider collider = ((param.collision != null) ? param.collision.collider : param.terrain);
		// Without first view, a secondary layer or a collider, only the main hero sends a report,
		// and its list is empty.
		if (m_bulletMgr.hero.isFV && param.secondaryLayer > 0 && collider != null)
		{
			GameObject gameObject = collider.transform.root.gameObject;
			if (LayerUtil.IsWeaponUnitTargetLayer(gameObject.layer, bulletCfg.DamageTarget))
			{
				HeroBase heroBase = global::졶.WorldManager.singleton.GetHeroByHash(gameObject.GetInstanceID());
				// A collider root that maps to no hero ends the method with no report.
				if (heroBase == null)
				{
					return;
				}
				int targetId = heroBase.id;
				int bodyPartId = HeroBase.GetBodyPartID(collider.name);
				// A ServantZarya servant takes the hit in place of the hero, with body part 2.
				foreach (Servant value in heroBase.servants.Values)
				{
					if (value is ServantZarya)
					{
						targetId = value.id;
						bodyPartId = 2;
					}
				}
				if (bodyPartId == 4)
				{
					if (heroBase.GetServant(0) != null)
					{
						targetId = heroBase.GetServant(0).id;
					}
					bodyPartId = 2;
				}
				// Body part 1 is reported as 2 when ForbidHeadShot is set.
				if (bodyPartId == 1 && bulletCfg.ForbidHeadShot)
				{
					bodyPartId = 2;
				}
				if (isHeroMain)
				{
					p_hitg_info_toc[] hitList = new p_hitg_info_toc[1]
					{
						new p_hitg_info_toc
						{
							id = targetId,
							pos = vector,
							bodyPart = bodyPartId,
							timeStamp = heroBase.lastRecvUDPTime
						}
					};
					// Instant bullets go out as tos_fight_hit, except IDs 803 and 1202, which use
					// tos_fight_fireg like non-instant ones.
					if (bulletCfg.is_instance && bulletCfg.ID != 803 && bulletCfg.ID != 1202)
					{
						tos_fight_hit req = new tos_fight_hit
						{
							hitList = hitList,
							skillId = m_skillId,
							atkIdx = -1,
							bullet_id = bulletCfg.ID
						};
						global::졶.WorldManager.Send(req);
					}
					else
					{
						NetManager.Send(new tos_fight_fireg
						{
							fromPos = vector,
							hitList = hitList,
							index = m_missleIndex,
							firePos = m_firePos,
							bullet_id = bulletCfg.ID,
							is_instance = bulletCfg.is_instance,
							time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime
						});
					}
				}
				// Tips are shown for any first-view hit on a hero, whether or not the shooter is
				// the main hero.
				float dist = 0f;
				dist = Vector3.Distance(position, heroBase.position);
				GameUtil.ShowHitTipsAndSound(bulletMgr.hero, bodyPartId, bulletCfg.ID, dist, 0f, heroBase);
				return;
			}
			// A root object outside the target layers is reported with an empty hit list.
			p_hitg_info_toc[] hitList2 = new p_hitg_info_toc[0];
			NetManager.Send(new tos_fight_fireg
			{
				fromPos = vector,
				hitList = hitList2,
				index = m_missleIndex,
				firePos = m_firePos,
				bullet_id = bulletCfg.ID,
				is_instance = bulletCfg.is_instance,
				time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime
			});
		}
		else
		{
			if (!isHeroMain)
			{
				return;
			}
			p_hitg_info_toc[] hitList3 = new p_hitg_info_toc[0];
			NetManager.Send(new tos_fight_fireg
			{
				fromPos = vector,
				hitList = hitList3,
				index = m_missleIndex,
				firePos = m_firePos,
				bullet_id = bulletCfg.ID,
				is_instance = bulletCfg.is_instance,
				time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime
			});
		}
	}

	/// <summary>
	/// Plays the explosion effect for every shooter, then for the main hero reports each enemy
	/// within DamageMinDis of explodePos with body part 2, redirected to its ServantZarya servant
	/// if it has one.
	/// </summary>
	public virtual void SkillExplode(Vector3 explodePos, Vector3 face)
	{
		PlayHitEffect(explodePos, 0, face, bulletCfg.ExplodeSound);
		if (!isHeroMain)
		{
			return;
		}
		List<p_hitg_info_toc> list = new List<p_hitg_info_toc>();
		List<HeroBase> enemiesInRange;
		if (bulletCfg.ID == PotShotSkill.m_bulletId)
		{
			enemiesInRange = global::졶.WorldManager.singleton.GetEnemiesInRange(explodePos, bulletCfg.DamageMinDis, bulletCfg.HurtSelf, bulletCfg.DamageTarget, null, bulletCfg.ID == PotShotSkill.m_bulletId);
		}
		else
		{
			enemiesInRange = global::졶.WorldManager.singleton.GetEnemiesInRange(explodePos, bulletCfg.DamageMinDis, bulletCfg.HurtSelf, bulletCfg.DamageTarget, null, true);
		}
		for (int i = 0; i < enemiesInRange.Count; i++)
		{
			int num = enemiesInRange[i].id;
			foreach (Servant value in enemiesInRange[i].servants.Values)
			{
				if (value is ServantZarya)
				{
					num = value.id;
				}
			}
			p_hitg_info_toc item = new p_hitg_info_toc
			{
				id = num,
				pos = enemiesInRange[i].position,
				bodyPart = 2,
				timeStamp = enemiesInRange[i].lastRecvUDPTime
			};
			list.Add(item);
			float dist = Vector3.Distance(enemiesInRange[i].position, explodePos);
			// One hit-info UI event is dispatched per enemy, carrying its distance from the
			// explosion.
			GameDispatcher.Dispatch("ui_show_hit_info", false, bulletCfg.ID, dist, 0f);
		}
		// Instant bullets use tos_fight_hit except IDs 202, 809 and 1303.
		if (bulletCfg.is_instance && bulletCfg.ID != 202 && bulletCfg.ID != 809 && bulletCfg.ID != 1303)
		{
			tos_fight_hit req = new tos_fight_hit
			{
				hitList = list.ToArray(),
				skillId = m_skillId,
				atkIdx = -1,
				bullet_id = bulletCfg.ID
			};
			global::졶.WorldManager.Send(req);
		}
		else
		{
			NetManager.Send(new tos_fight_fireg
			{
				fromPos = explodePos,
				hitList = list.ToArray(),
				index = m_missleIndex,
				firePos = m_firePos,
				bullet_id = bulletCfg.ID,
				is_instance = bulletCfg.is_instance,
				time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime
			});
		}
	}

	/// <summary>
	/// Plays up to two effects: the camp-specific HitEffect from the config, then the
	/// material-based hit effect.
	/// </summary>
	protected void PlayHitEffect(Vector3 pos, int matType, Vector3 normal = default(Vector3), string soundName = "", float timeout = -1f)
	{
		if (!string.IsNullOrEmpty(bulletCfg.HitEffect))
		{
			string effectName = bulletCfg.HitEffect.ExGetCampEffect(!isEnemy);
			SEffectTimeout effect = SEffectManager.singleton.GetEffect<SEffectTimeout>(effectName);
			if (effect != null)
			{
				effect.Init(global::졶.SceneManager.singleton.m_effectsParent, pos, normal, Space.World, SGameSetting.LAYER_VALUE_DEFAULT, timeout, soundName);
				effect.Play();
				// Clears the sound so it plays once, with the first effect only.
				soundName = "";
			}
		}
		// This offset along the normal comes after the first effect, so it moves only the material
		// effect.
		if (!bulletCfg.HitRayCheck || matType == 8 || matType == 7)
		{
			pos += normal * LayerUtil.e_playFXDistance;
		}
		string hitEffect = SEffectManager.GetHitEffect(bulletCfg.ID, matType, bulletMgr.hero.isFV, true);
		if (string.IsNullOrEmpty(hitEffect))
		{
			return;
		}
		SEffectTimeAndScale mdlBullet = SEffectManager.singleton.GetEffect<SEffectTimeAndScale>(hitEffect);
		ConfigMaterialLine materialCfg = ConfigManager.GetConfig<ConfigMaterial>().GetLine((matType < 1) ? 1 : matType);
		mdlBullet.Init(global::졶.SceneManager.singleton.m_effectsParent, pos, normal, Space.World, SGameSetting.LAYER_VALUE_DEFAULT, timeout, soundName);
		mdlBullet.Play();
		mdlBullet.SetCallBack(delegate
		{
			// Rescales the effect by its distance to the main hero, skipped when HitEffectRange is
			// 0 or 1.
			if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null && materialCfg != null && 0f != materialCfg.HitEffectRange && 1f != materialCfg.HitEffectRange)
			{
				mdlBullet.transform.localScale = SEffectManager.getHitScale(Vector3.Distance(HeroMain.singleton.centerPos, mdlBullet.transform.position), materialCfg.HitEffectMin, materialCfg.HitEffectMax, materialCfg.HitEffectRange);
			}
		});
	}

	/// <summary>
	/// Returns 0 when no colliders were collected, else the material of the first one.
	/// </summary>
	protected int GetColliderMaterial()
	{
		if (m_colliders.Count == 0)
		{
			return 0;
		}
		return global::졶.SceneManager.GetMaterialEffect(m_colliders[0].gameObject);
	}

	protected List<Vector3> GetColliderPos()
	{
		List<Vector3> list = new List<Vector3>();
		for (int i = 0; i < m_colliders.Count; i++)
		{
			list.Add(m_colliders[i].transform.position);
		}
		// An empty list makes callers play no terrain effects, so it is logged.
		if (list.Count == 0)
		{
			Logger.Error("Bullet No Collider " + modelBullet);
		}
		return list;
	}

	/// <summary>
	/// Cycles 1 to 10: counter 0 gives 1, 9 gives 10, 10 gives 1 again.
	/// </summary>
	public static int GetMissleIndex()
	{
		return s_missleIndex++ % 10 + 1;
	}
}
