/*
 * Drives the third-person model of this hero as other players see it, adding a shield object whose
 * visibility, layer, colliders and level effects depend on the hero's camp. SetGO binds the loaded
 * model, finds or creates the shield slot, collects and hides its effect children, then reapplies
 * the stored shield state, so ShowShield and SetShieldLevel may be called before or after the
 * model exists. While the shield is shown, turn and jump animation triggers take a "2" suffix and
 * hits play no behit animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HeroModelUnitOtherReinhardt : HeroModelUnitOtherTV
{
	protected GameObject m_goShield;
	protected bool m_isShowShield = false;
	protected GameObject[] m_goShieldFriendEffects;
	protected GameObject[] m_goShieldEnemyEffects;
	protected SkinnedMeshRenderer m_smrShield;
	/// <summary>
	/// Starts at int.MaxValue so all level effects show until a level is set.
	/// </summary>
	protected int m_shieldLevel = int.MaxValue;

	public bool isShowShield
	{
		get { return m_isShowShield; }
	}

	protected override void SetGO(GameObject go) 
	{
		// The skinned mesh is bound before base.SetGO runs.
		if(go.transform.Find("Box003") != null)
		{
			SetSkinnedMesh(go.transform.Find("Box003").GetComponent<SkinnedMeshRenderer>());
		}
		else
		{
			Logger.Error("HeroModelUnitOtherReinhardt SkinnedMeshRenderer have changed not Box003");
		}
		base.SetGO(go);

		// Reuses a slot_shield found anywhere under this transform, otherwise creates one as a
		// direct child.
		var slot = GameObjectHelper.FindChildByTraverse(transform, "slot_shield");
		if (slot == null) 
		{
			m_goShield = GameObjectHelper.CreateChildIfNotExisted(transform, "slot_shield");
		}
		else
		{
			m_goShield = slot.gameObject;
		}
		m_smrShield = m_goShield.GetComponentInChildren<SkinnedMeshRenderer>();

		var friendList = new List<GameObject>();
		var enemyList = new List<GameObject>();

		// Only direct children of the slot are scanned; matching effects are hidden here and
		// SetShieldLevel turns them back on.
		for (int i = 0, icnt = m_goShield.transform.childCount; i < icnt; i++)
		{
			Transform target = m_goShield.transform.GetChild(i);
			if(target.name.StartsWith("shield_effect_friend"))
			{
				friendList.Add(target.gameObject);
				target.gameObject.TrySetActive(false);
			}
			else if(target.name.StartsWith("shield_effect_enemy"))
			{
				enemyList.Add(target.gameObject);
				target.gameObject.TrySetActive(false);
			}
        }

		// Sorting by name makes the array index used by SetShieldLevel follow name order; note
		// that a name ending in 10 sorts before one ending in 2.
		friendList.Sort((a, b) => {
			return a.name.CompareTo(b.name);
		});

		enemyList.Sort((a, b) => {
			return a.name.CompareTo(b.name);
		});

		m_goShieldFriendEffects = friendList.ToArray();
		m_goShieldEnemyEffects = enemyList.ToArray();

		//根据阵营，设置层级关系
		if(m_hero.isEnemy)
		{
			m_goShield.ExSetLayerRecursively(SGameSetting.LAYER_VALUE_OTHER_PLAYER_ENEMY_SHIELD);
		}
		else
		{
			m_goShield.ExSetLayerRecursively(Constant.HeroLayer);
		}

		//盾牌的碰撞器开关设置
		var colliders = m_goShield.GetComponentsInChildren<Collider>(true);
		if (colliders != null)
		{
			if (colliders.Length == 0)
			{
				Logger.Error("Collider is 0 :" + m_hero.heroData.id);
			}

			for (int i = 0, icnt = colliders.Length; i < icnt; i++)
			{
				// Friendly shields become triggers, while enemy shields stay solid colliders.
				colliders[i].isTrigger = !m_hero.isEnemy;
			}
		}
		else
		{
			Logger.Error("Collider is null :" + m_hero.heroData.id);
		}

		// Reapplies the stored flag and level so calls made before the model loaded take effect
		// now.
		ShowShield(isShowShield);
		SetShieldLevel(m_shieldLevel);
	}

	public override void ShowBanding(bool isShow, int type, List<SkinnedMeshRenderer> smr = null)
	{
		base.ShowBanding(isShow, type);

		if (m_smrShield != null)
		{
			m_bIsShowBanding = !m_bIsShowBanding;
			base.ShowBanding (isShow, type, new List<SkinnedMeshRenderer>{ m_smrShield });
		}
	}

	/// <summary>
	/// Stores the flag even when no shield object exists yet and switches the turn animation names,
	/// e.g. "turnRight" becomes "turnRight2" while shown.
	/// </summary>
	public void ShowShield(bool isShow)
	{
		m_isShowShield = isShow;
		m_turnRightAni = "turnRight" + (isShow ? "2" : "");
		m_turnLeftAni = "turnLeft" + (isShow ? "2" : "");

		if (m_goShield != null)
		{
			m_goShield.TrySetActive(isShow);
		}
	}

	/// <summary>
	/// Effect i is shown when level &gt;= i, for at most the first three effects of the hero's
	/// camp: level 0 shows only the first, level 2 or more shows all three, and a negative level
	/// hides them all.
	/// </summary>
	public void SetShieldLevel(int level)
	{
		m_shieldLevel = level;
		if (m_goShield != null)
		{
			if (m_hero.isEnemy)
			{
				for (int i = 0; i < 3 && i < m_goShieldEnemyEffects.Length; i++)
				{
					m_goShieldEnemyEffects[i].TrySetActive(level >= i);
				}
			}
			else
			{
				for (int i = 0; i < 3 && i < m_goShieldFriendEffects.Length; i++)
				{
					m_goShieldFriendEffects[i].TrySetActive(level >= i);
				}
			}
		}
	}

	/// <summary>
	/// Plays the camp-specific break effect at the position of the first friendly shield effect.
	/// </summary>
	public void ShowBreakShield()
	{
		var boomEffect = "reinhardt_posui";

		var highlightSEffect = SEffectManager.singleton.GetEffect<SEffectTimeout>(boomEffect.ExGetCampEffect(m_hero));
		if (highlightSEffect != null)
		{
			highlightSEffect.Init(null, m_goShieldFriendEffects[0].transform.position, Space.World);
			highlightSEffect.Play();
		}
	}

	public override void Die(HeroDieParam param)
	{
		base.Die(param);
		ShowShield(false);
	}

	public override void Release()
	{
		ShowShield(false);
		base.Release();
	}

	public override void Jump()
	{
		status.jump = true;
		// Uses the same suffix rule as the turns, e.g. "jumpStart2" while the shield is shown.
		aniCtrl.SetTrigger("jumpStart" + (isShowShield ? "2" : ""));
		heroCtrl.Jump();

		m_lastIsJump = true;
		aniCtrl.SetFloat("horizAngle", 0.5f);
		m_lastHorizAngle = this.transform.eulerAngles.y;
	}

	public override void JumpFinished()
	{
		// The landing trigger fires only if a jump was in progress.
		if (status.jump)
		{
			aniCtrl.SetTrigger("jumpHuanchong" + (isShowShield ? "2" : ""));
		}

		status.jump = false;
		status.doubleJump = false;
		moveState = MoveActionState.None;
		m_lastIsJump = false;
	}

	public override void JumpAtTopPoint()
	{
		aniCtrl.SetTrigger("jumpEnd" + (isShowShield ? "2" : ""));
	}

	public override void Fly()
	{
		status.fly = true;
		moveState = MoveActionState.Fly;
	}

	public override void Behit(HeroBeHitParam param)
	{
		if (gameObject != null)
		{
			// The behit animation is throttled to once per heroCfg.HitPlayTime seconds of real
			// time and suppressed while the shield is up; the timestamp updates either way.
			if (Time.realtimeSinceStartup - m_LastHitTime > m_hero.heroCfg.HitPlayTime)
			{
				if (!isShowShield) 
				{
					aniCtrl.SetTrigger("behit");
                }

				m_LastHitTime = Time.realtimeSinceStartup;
			}
			// Hits from the main hero with the Zarya weapon's bullet produce no hit effect here.
			if (param.attacker.isHeroMain && param.bulletId == WeaponUnitGunZarya.BULLET_ID) 
			{
				return;
			}

			var pos = param.hitPos;
			string effectPath = SEffectManager.GetPlayerHitEffect(param.bulletId, param.hitInfo.bodyPart, true);
			var hitEffect = SEffectManager.singleton.GetEffect<SEffectTimeAndScale>(effectPath);
			if (hitEffect != null)
			{
				var configLine = ConfigManager.GetConfig<ConfigMaterial>().GetLine(param.hitInfo.bodyPart);
				hitEffect.Init(null, pos, Space.World);
				hitEffect.Play();
				hitEffect.SetCallBack((object ob) => 
				{
					if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null && configLine != null) 
					{
						// A range of 0 or 1 keeps the effect's default scale; any other value
						// rescales it by the distance between the main hero's center and the
						// effect, read when the callback runs.
						if (0f != configLine.HitEffectRange && 1f != configLine.HitEffectRange) 
						{
							hitEffect.transform.localScale = SEffectManager.getHitScale(Vector3.Distance(HeroMain.singleton.centerPos, hitEffect.transform.position),
								configLine.HitEffectMin,
								configLine.HitEffectMax,
								configLine.HitEffectRange);
						}
					}
				});
			}
		}
	}

	/// <summary>
	/// Places the scene camera target at the configured offset with no rotation and makes it the
	/// current camera mode's target; HeroOtherReinhardt.SwitchSkillTV calls this after switching to
	/// the skill camera mode.
	/// </summary>
	public void AttachSceneCameraShieldOpen()
	{
		sceneCameraTarget.localPosition = hero.heroCfg.SceneCameraPos;
		sceneCameraTarget.localEulerAngles = Vector3.zero;
		
		CameraManager.singleton.cameraCtrl.curMode.SetTarget(sceneCameraTarget);
	}
}
