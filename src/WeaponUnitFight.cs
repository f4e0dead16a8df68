/*
 * Fires by sending an attack message, then finds targets with a fan of horizontal raycasts and
 * reports what they hit. Fire schedules 졨 after the configured delay, and NoticeHit also calls it
 * when the owner is in first-person view. 졨 sweeps rays across an arc and collects up to 10
 * distinct targets. With no target it sends an empty fire message and plays an impact effect;
 * otherwise 졶(Dictionary) builds and sends the hit list.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponUnitFight : WeaponUnit
{
	/// <summary>
	/// Degrees between adjacent sweep rays; the loop in 졨 steps by the same 5.
	/// </summary>
	private const int ScanAngleStep = 5;

	/// <summary>
	/// Cap on distinct targets per sweep; reaching it ends both loops.
	/// </summary>
	private const int MaxHitCount = 10;

	private FightCtrlMode m_ctrlMode;

	public void Init(SWeaponBase weapon, int bulletID, int weaponIndex, FightCtrlMode ctrlMode)
	{
		Init(weapon, bulletID, weaponIndex);
		m_ctrlMode = ctrlMode;
	}

	/// <summary>
	/// In KeyF mode: if firing is forbidden the flag keeps its value, otherwise it is true only
	/// when the fight key goes down on this call.
	/// </summary>
	protected override void OnWeaponSwitch()
	{
		if (m_ctrlMode == FightCtrlMode.KeyF)
		{
			if (졵() != null && 졵().ForbidFire)
			{
				return;
			}
			if (InputController.GetKeyDown(SGameSetting.KeyCode_Fight))
			{
				젠졾 = true;
			}
			else
			{
				젠졾 = false;
			}
		}
	}

	protected override void CheckKeyInput()
	{
		if (m_ctrlMode == default(FightCtrlMode))
		{
			base.CheckKeyInput();
		}
	}

	/// <summary>
	/// The hit sweep runs after DelayTime scaled by 0.001, so 250 gives 0.25.
	/// </summary>
	protected override void Fire()
	{
		base.Fire();
		int missleIndex = SBulletBase.GetMissleIndex();
		global::졶.점.Send(new tos_fight_atk
		{
			firePose = -1,
			fireDir = Vector3.zero,
			index = missleIndex,
			bullet_id = 졅(),
			action = 젝(),
			time = Time.realtimeSinceStartup - global::졶.젗.졒졆.젛()
		});
		Logger.Log("Fight Fire index = {0}", missleIndex);
		float timeOut = 졫().DelayTime * 0.001f;
		TimerManager.SetTimeOut(timeOut, 졨);
	}

	/// <summary>
	/// In first-person view the sweep runs here as well as from the timer set in Fire.
	/// </summary>
	internal override void NoticeHit(toc_fight_atk a)
	{
		base.NoticeHit(a);
		if (젠젮.isFV)
		{
			졨();
		}
	}

	internal override void FireToClient(toc_fight_fire a)
	{
	}

	/// <summary>
	/// Stops for a released or dead owner.
	/// </summary>
	protected void 졨()
	{
		if (졪().released || !졪().heroData.alive)
		{
			return;
		}
		Ray ray = 졛();
		float damageMaxDis = 졫().DamageMaxDis;
		float damageMinDis = 졫().DamageMinDis;
		Ray ray2 = default(Ray);
		Dictionary<int, RaycastHit> dictionary = new Dictionary<int, RaycastHit>();
		int hitCount = 0;
		RaycastHit hitInfo;
		int weaponUnitTargetLayerMask = LayerUtil.GetWeaponUnitTargetLayerMask(졫().DamageTarget) | LayerUtil.GetBuildingLayerMask() | global::졶.젎.젭젷;
		Vector3 vector = ray.origin;
		// DamageMaxDis acts as the arc width in degrees and DamageMinDis as the ray length. With
		// 90, rays start at -45 around the up axis and step by 5 up to +45, giving 19 rays.
		Vector3 vector2 = Quaternion.Euler(new Vector3(0f, (0f - damageMaxDis) * 0.5f, 0f)) * ray.direction;
		ray2.origin = vector;
		for (int i = 0; (float)i <= damageMaxDis; i += 5)
		{
			ray2.direction = vector2;
			vector2 = Quaternion.Euler(new Vector3(0f, 5f, 0f)) * vector2;
			// A ray is skipped when its first hit finds nothing or is a building, so a wall blocks
			// targets behind it on that ray.
			if (!Physics.Raycast(ray2, out hitInfo, damageMinDis, weaponUnitTargetLayerMask) || LayerUtil.IsBuildLayer(hitInfo.collider.gameObject.layer))
			{
				continue;
			}
			RaycastHit[] array = Physics.RaycastAll(ray2, damageMinDis, weaponUnitTargetLayerMask);
			bool reachedMax = false;
			for (int j = 0; j < array.Length; j++)
			{
				hitInfo = array[j];
				Transform transform;
				// A collider whose name starts with "shield" is its own target; any other collider
				// is keyed by its root transform, so several parts of one hero count once.
				if (hitInfo.collider.name.StartsWith("shield"))
				{
					transform = hitInfo.transform;
				}
				else
				{
					transform = hitInfo.transform.root;
				}
				if (!dictionary.ContainsKey(transform.GetInstanceID()))
				{
					dictionary.Add(transform.GetInstanceID(), hitInfo);
					int maxHits = MaxHitCount;
					hitCount++;
					if (hitCount >= maxHits && maxHits != 0)
					{
						reachedMax = true;
						break;
					}
				}
			}
			if (reachedMax)
			{
				break;
			}
		}
		// With no target, an impact effect plays where the aim ray meets the other mask, and the
		// local hero sends a fire message with an empty hit list.
		if (hitCount <= 0)
		{
			if (Physics.Raycast(ray, out hitInfo, damageMinDis, global::졶.젎.젭젾))
			{
				int materialEffect = global::졶.젻.젭(hitInfo.collider.gameObject);
				졶(hitInfo.point, hitInfo.normal, 졅(), materialEffect, "mat_effect_gun");
			}
			if (젠젮.isHeroMain)
			{
				// Camera angles are scaled by 50 and truncated to short, so 12.34 becomes 617.
				tos_fight_fire tos_fight_fire = new tos_fight_fire
				{
					hitPos = Vector3.zero,
					hitList = new p_hit_info[0][],
					firePos = 졪().position,
					cameraRot = new[]
					{
						(short)(50f * global::졟.졟졟.singleton.localAngleSlot.x),
						(short)(50f * global::졟.졟졟.singleton.localAngleSlot.y)
					},
					timeStamp = Time.timeSinceLevelLoad,
					bullet_id = 졅()
				};
				global::졶.젗.졶(tos_fight_fire);
			}
		}
		else
		{
			졶(dictionary);
		}
	}

	/// <summary>
	/// One entry per target whose root maps to a hero; any other target is dropped. Part 1 becomes
	/// 2 when ForbidHeadShot is set.
	/// </summary>
	protected virtual void 졶(Dictionary<int, RaycastHit> a)
	{
		List<p_hit_info> list = new List<p_hit_info>();
		foreach (RaycastHit value in a.Values)
		{
			GameObject gameObject = null;
			Transform transform = value.collider.transform.root;
			if (transform != null)
			{
				gameObject = transform.gameObject;
			}
			else
			{
				gameObject = value.collider.gameObject;
			}
			GameObject gameObject2 = value.collider.gameObject;
			HeroBase heroBase = global::졶.젗.졒졆.젣(gameObject.GetHashCode());
			if (heroBase != null)
			{
				int bodyPartId = HeroBase.GetBodyPartID(gameObject2.name);
				if (bodyPartId == 1 && 졫().ForbidHeadShot)
				{
					bodyPartId = 2;
				}
				// Hit tips, sound and effect appear only on a valid target layer, but the entry is
				// added either way.
				if (LayerUtil.IsWeaponUnitFightTargetLayer(value.collider.gameObject.layer, 졫().DamageTarget))
				{
					if (졪().isHeroMain)
					{
						float dist = Vector3.Distance(졪().position, value.point);
						GameUtil.ShowHitTipsAndSound(졪(), bodyPartId, 졅(), dist, 0f, heroBase);
					}
					졶(heroBase, value.point, value.normal, 졅(), bodyPartId, "mat_effect_knife");
				}
				// The hit goes to the last ServantZarya found, as part 2; a hit on the enemy
				// shield layer goes to servant 0 when it exists, also as part 2.
				int id = heroBase.id;
				foreach (Servant value2 in heroBase.servants.Values)
				{
					if (value2 is ServantZarya)
					{
						id = value2.id;
						bodyPartId = 2;
					}
				}
				if (LayerUtil.IsEnemyShieldLayer(value.collider.gameObject.layer))
				{
					if (heroBase.GetServant(0) != null)
					{
						id = heroBase.GetServant(0).id;
					}
					bodyPartId = 2;
				}
				// Position and timestamp come from the target's last known state, not the ray
				// point.
				p_hit_info item = new p_hit_info
				{
					actorId = id,
					bodyPart = bodyPartId,
					pos = heroBase.position,
					timeStamp = heroBase.lastRecvUDPTime
				};
				list.Add(item);
			}
		}
		// Only the local hero reports: entries go as one inner array, or as an empty outer array
		// when none survived.
		if (젠젮.isHeroMain)
		{
			if (list.Count > 0)
			{
				tos_fight_fire tos_fight_fire = new tos_fight_fire
				{
					hitPos = Vector3.zero,
					hitList = new[] { list.ToArray() },
					firePos = 졪().position,
					cameraRot = new[]
					{
						(short)(50f * global::졟.졟졟.singleton.localAngleSlot.x),
						(short)(50f * global::졟.졟졟.singleton.localAngleSlot.y)
					},
					timeStamp = Time.timeSinceLevelLoad,
					bullet_id = 졅()
				};
				global::졶.젗.졶(tos_fight_fire);
				Logger.Log("Fight Hit {0}", list.Count);
			}
			else
			{
				tos_fight_fire tos_fight_fire = new tos_fight_fire
				{
					hitPos = Vector3.zero,
					hitList = new p_hit_info[0][],
					firePos = 졪().position,
					cameraRot = new[]
					{
						(short)(50f * global::졟.졟졟.singleton.localAngleSlot.x),
						(short)(50f * global::졟.졟졟.singleton.localAngleSlot.y)
					},
					timeStamp = Time.timeSinceLevelLoad,
					bullet_id = 졅()
				};
				global::졶.젗.졶(tos_fight_fire);
			}
		}
	}
}
