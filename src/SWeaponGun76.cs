/*
 * Gun with two aiming modes, switched by the "skill_76_zhanshumujing" event for its own hero.
 * While the ultimate is active, GetFireRay and UpdateUltimateAim steer a smoothed fire angle
 * toward the base class's aimed target. If that target is unusable, they steer toward the nearest
 * visible enemy with line of sight inside a circle around screen centre. They then fire
 * automatically and dispatch target positions for the UI, while reload is shorter and uses its own
 * animations. Outside the ultimate, the first four Bullet1 shots of a held burst have recoil and
 * spread reset and go along the crosshair, and later shots use the base ray with spread.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;

public class SWeaponGun76 : SWeaponGun
{
    /// <summary>
    /// Random 1 or 2; during the ultimate WeaponModelUnit76 and WeaponUnitGun76 append it to slot
    /// names to alternate muzzles.
    /// </summary>
    public int m_fireMechineIndex;
	private bool ultimateActive;
	/// <summary>
	/// Set by TryLockNearestTarget; null when no enemy qualifies.
	/// </summary>
	private HeroBase lockedTarget;
	/// <summary>
	/// Lerp factor per second; at 60 fps, deltaTime 0.0167*5 moves the angle about 8% of the way to
	/// the goal each call.
	/// </summary>
	private float aimLerpSpeed = 5f;
	/// <summary>
	/// Counts Bullet1 shots while the fire button is held; reset on release, on reload, or when
	/// another bullet fires.
	/// </summary>
	private int burstShotCount;
	private bool fireButtonHeld;
	/// <summary>
	/// Current smoothed fire angles, eased toward the target and returned to 0 when the ultimate
	/// ends.
	/// </summary>
	private float fireAngleX;
	private float fireAngleY;

	public WeaponUnit m_fireWeaponUnit;
	/// <summary>
	/// Looks up weapon unit 0 of the current weapon once and reuses it after the first non-null
	/// result.
	/// </summary>
	private WeaponUnit GetFireWeaponUnit()
	{
		if (m_fireWeaponUnit == null)
		{
			m_fireWeaponUnit = hero.weaponMgr.curWeapon.GetWeaponUnitByIndex(0);
		}
		return m_fireWeaponUnit;
	}

	public override void Init(ConfigWeaponLine wl, HeroBase hero)
	{
		base.Init(wl, hero);
	}

	public override void InitWeaponModelUnitManager(ConfigWeaponLine wl)
	{
		// The manager is initialised and attached to the hero before it is registered.
		m_modelUnitMgr = new S76WeaponModelUnitManager();
		m_modelUnitMgr.Init(this, wl);
		m_modelUnitMgr.Attach2Hero();
		m_im.Register(m_modelUnitMgr);
	}

	protected override void AddEvent()
	{
		base.AddEvent();
		GameDispatcher.AddEventListener<bool, HeroBase>("skill_76_zhanshumujing", OnUltimateStateChanged);
	}

	protected override void RemoveEvent()
	{
		base.RemoveEvent();
		GameDispatcher.RemoveEventListener<bool, HeroBase>("skill_76_zhanshumujing", OnUltimateStateChanged);
	}

	public override void Reset()
	{
		base.Reset();
		ultimateActive = false;
		lockedTarget = null;
	}

	private void OnUltimateStateChanged(bool active, HeroBase eventHero)
	{
		// Every gun hears every hero's event, so events for other heroes are ignored.
		if (hero != eventHero)
		{
			return;
		}
		ultimateActive = active;
		// Remote heroes drive their own model, while the main hero drives HeroMain.singleton's
		// model.
		if (!hero.isHeroMain)
		{
			if (active)
			{
				this.ReloadAmmoComplete(false);
				hero.modelUnit.aniCtrl.졶("Ultimate", -1, 0f);
			}
			else
			{
				if (hero != null && hero.modelUnit != null)
				{
					fireAngleX = 0f;
					fireAngleY = 0f;
					hero.modelUnit.SetFireAngle(0f, 0f);
				}
			}
			return;
		}
		if (active)
		{
			this.ReloadAmmoComplete(false);
			HeroMain.singleton.modelUnit.aniCtrl.졶("Ultimate", -1, 0f);
		}
		else
		{
			if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null)
			{
				fireAngleX = 0f;
				fireAngleY = 0f;
				HeroMain.singleton.modelUnit.SetFireAngle(0f, 0f);
			}
		}
	}

	public override Ray GetFireRay(WeaponUnit unit)
	{
		Ray ray;
		if (ultimateActive)
		{
			// The base class's aimed target is used while it is valid, alive, visible and in line
			// of sight.
			if (aimedTarget != null && !aimedTarget.released && aimedTarget.heroData.alive && aimedTarget.isVisible && this.HasLineOfSight(aimedTarget))
			{
				Vector2 vector = this.GetScreenOffset(aimedTarget);
				float num = Time.deltaTime * aimLerpSpeed;
				// The goal angle is twice the screen offset; an offset of (0.1, -0.05) eases
				// toward (0.2, -0.1).
				fireAngleX = Mathf.Lerp(fireAngleX, vector.x * 2f, num);
				fireAngleY = Mathf.Lerp(fireAngleY, vector.y * 2f, num);
				hero.modelUnit.SetFireAngle(fireAngleX, fireAngleY);
				ray = base.GetFireRay(unit);
			}
			else if (!this.TryLockNearestTarget(out ray))
			{
				ray = base.GetFireRay(unit);
			}
		}
		else if (config.Bullet1 == unit.졫().ID)
		{
			// The counter is raised before the check below, so held shots 1 to 4 use the crosshair
			// and shot 5 uses the base ray; a shot without a held button keeps the count at 0.
			if (fireButtonHeld)
			{
				burstShotCount++;
			}
			if (burstShotCount > 4)
			{
				ray = base.GetFireRay(unit);
			}
			else
			{
				spread.ClearRecoilAndSpread();
				spread.FireRecoil();
				ray = GetCrossHairRay();
			}
		}
		else
		{
			// Firing any other bullet ends the burst.
			burstShotCount = 0;
			spread.ClearRecoilAndSpread();
			ray = GetCrossHairRay();
		}
		return ray;
	}

	public override void UnitFire(WeaponUnit unit, int fireID = -1)
	{
		// Integer Random.Range excludes its upper bound, so this yields 1 or 2.
		m_fireMechineIndex = UnityEngine.Random.Range(1, 3);
		base.UnitFire(unit, fireID);
		if (hero.isHeroMain)
		{
			// This event restarts RushSkill's forward-hold timer.
			GameDispatcher.Dispatch("leien_fire");
		}
		else if (hero.isFV)
		{
			GameDispatcher.Dispatch("leien_fire");
		}
	}

	private bool TryLockNearestTarget(out Ray ray)
	{
		// Cleared first so that a search finding no one leaves the target null.
		this.lockedTarget = null;
		float bestDistSqr = float.MaxValue;
		Dictionary<int, HeroBase> dictionary = global::졶.젗.졒졆.졊();
		foreach (KeyValuePair<int, HeroBase> current in dictionary)
		{
			HeroBase value = current.Value;
			if (value.heroData != null && value.heroData.heroSelected && !value.released)
			{
				if (value.heroData.alive)
				{
					if (value.isEnemy)
					{
						if (value.isVisible)
						{
							Vector2 vector = this.GetScreenOffset(value);
							float offsetX = Mathf.Abs(vector.x);
							float offsetY = Mathf.Abs(vector.y);
							// Offsets are divided by screen height, so on a 1080-pixel-tall screen
							// the radius is about 408 pixels from centre.
							float lockRadius = 0.378125f;
							float distSqr = offsetX * offsetX + offsetY * offsetY;
							if (distSqr <= lockRadius * lockRadius)
							{
								// Each candidate closer than the best so far eases the fire angle
								// toward itself, so one call can apply more than one lerp step.
								if (distSqr < bestDistSqr)
								{
									if (this.HasLineOfSight(value))
									{
										bestDistSqr = distSqr;
										this.lockedTarget = value;
										float lerpT = Time.deltaTime * aimLerpSpeed;
										fireAngleX = Mathf.Lerp(fireAngleX, vector.x * 2f, lerpT);
										fireAngleY = Mathf.Lerp(fireAngleY, vector.y * 2f, lerpT);
										hero.modelUnit.SetFireAngle(fireAngleX, fireAngleY);
									}
								}
							}
						}
					}
				}
			}
		}
		// With no target, the angle eases back toward centre and the ray is left default.
		if (this.lockedTarget == null)
		{
			ray = default(Ray);
			float lerpT = Time.deltaTime * aimLerpSpeed;
			fireAngleX = Mathf.Lerp(fireAngleX, 0f, lerpT);
			fireAngleY = Mathf.Lerp(fireAngleY, 0f, lerpT);
			hero.modelUnit.SetFireAngle(fireAngleX, fireAngleY);
			return false;
		}
		// Aims straight at the locked target's centre.
		ray = global::졟.졟졟.singleton.GetRay(this.lockedTarget.centerPos);
		return true;
	}

	public override void Update()
	{
		if (InputController.GetMouseButtonDown(0))
		{
			fireButtonHeld = true;
		}
		// Releasing the left button ends the burst count.
		if (InputController.GetMouseButtonUp(0))
		{
			fireButtonHeld = false;
			burstShotCount = 0;
		}
		base.Update();
		// Ultimate aiming runs for the main hero, and for another hero only when it is in first
		// view.
		if (ultimateActive && hero.isHeroMain)
		{
			this.UpdateUltimateAim();
		}
		else
		{
			if (ultimateActive && !hero.isHeroMain && hero.isFV)
			{
				this.UpdateUltimateAim();
			}
		}
	}

	public override bool ReloadAmmo()
	{
		burstShotCount = 0;
		return base.ReloadAmmo();
	}

	private bool HasLineOfSight(HeroBase target)
	{
		// Casts a ray from positionSlot toward the target, reaching 1.5 times the distance. If
		// that misses, it retries with a 0.5-radius sphere. The target counts as seen only if the
		// first collider hit belongs to its model's transform hierarchy.
		Vector3 positionSlot = global::졟.졟졟.singleton.positionSlot;
		Vector3 vector = target.centerPos - positionSlot;
        int layerMask = global::졶.젎.젭젾 | global::졶.젎.젭젱;
		RaycastHit hit;
		if (!Physics.Raycast(positionSlot, vector, out hit, vector.magnitude * 1.5f, layerMask))
		{
			if (!Physics.SphereCast(positionSlot, 0.5f, vector, out hit, vector.magnitude * 1.5f, layerMask))
			{
				return false;
			}
		}
		// Walks up parents until the target's model root is found or the chain runs out.
		Transform transform = hit.collider.gameObject.transform;
		while (transform != null)
		{
			if (transform == target.modelUnit.transform)
			{
				break;
			}
			transform = transform.parent;
		}
		if (transform == null)
		{
			return false;
		}
		return true;
	}

	private Vector2 GetScreenOffset(HeroBase target)
	{
		Vector3 centerPos = target.modelUnit.centerPos;
		Vector3 vector = Camera.main.WorldToScreenPoint(centerPos);
		Vector2 result;
		// Example at 1920x1080 with the target at pixel (1200, 540): x = (1200-960)/1080 ≈ 0.222
		// and y = 0.
		result.x = (vector.x - UnityEngine.Screen.width / 2) / UnityEngine.Screen.height;
		result.y = (vector.y - UnityEngine.Screen.height / 2) / UnityEngine.Screen.height;
		return result;
	}

	private void UpdateUltimateAim()
	{
		Ray ray;
		if (aimedTarget != null && !aimedTarget.released && aimedTarget.heroData.alive && aimedTarget.isVisible && this.HasLineOfSight(aimedTarget))
		{
			GameDispatcher.Dispatch<Vector3, int>("skill_76_get_target_pos", aimedTarget.modelUnit.centerPos, aimedTarget.id);
			// Fires only with a fire weapon unit present, while a global check returns false and,
			// on the main hero, while firing is not forbidden.
			if (this.GetFireWeaponUnit() != null && !global::졶.젗.졒졆.젣())
			{
				if (!m_isHeroMain || !heroMain.ForbidFire)
				{
                    m_fireMechineIndex = UnityEngine.Random.Range(1, 3);
					if (!this.GetFireWeaponUnit().졀())
					{
						this.GetFireWeaponUnit().젬();
					}
				}
			}
		}
		else
		{
			// Only the lockedTarget side effect is used here; the ray is discarded.
			this.TryLockNearestTarget(out ray);
			if (this.lockedTarget != null)
			{
				GameDispatcher.Dispatch<Vector3, int>("skill_76_get_target_pos", this.lockedTarget.modelUnit.centerPos, this.lockedTarget.id);
				if (this.GetFireWeaponUnit() != null && !global::졶.젗.졒졆.젣())
				{
					if (!m_isHeroMain || !heroMain.ForbidFire)
					{
						this.GetFireWeaponUnit().좂();
					}
				}
			}
		}
		// Gathers the other qualifying enemies in the lock circle, excluding the locked and aimed
		// targets, and dispatches a fresh, possibly empty, list each call.
		Dictionary<int, HeroBase> dictionary = global::졶.젗.졒졆.졊();
		List<Vector3> list = new List<Vector3>();
		float lockRadius = 0.378125f;
		float lockRadiusSqr = lockRadius * lockRadius;
		foreach (KeyValuePair<int, HeroBase> current in dictionary)
		{
			HeroBase value = current.Value;
			if (value.heroData != null)
			{
				if (value.heroData.heroSelected && !value.released)
				{
					if (value.heroData.alive)
					{
						if (value.isEnemy)
						{
							if (value.isVisible)
							{
								if (this.lockedTarget != value)
								{
									if (aimedTarget != value)
									{
										if (this.HasLineOfSight(value))
										{
											Vector2 vector = this.GetScreenOffset(value);
											float offsetX = Mathf.Abs(vector.x);
											float offsetY = Mathf.Abs(vector.y);
											float distSqr = offsetX * offsetX + offsetY * offsetY;
											if (distSqr <= lockRadiusSqr)
											{
												list.Add(value.modelUnit.centerPos);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		GameDispatcher.Dispatch<List<Vector3>>("skill_76_can_hit_target_pos", list);
	}

	protected override string heroReloadAni
	{
		get
		{
			// The ultimate's reload animation takes precedence over the first-view and third-view
			// configured ones.
			if (ultimateActive)
			{
				return "reload2";
			}
			if (!isHeroMain)
			{
				return this.config.ReloadAniTV;
			}
			return this.config.ReloadAniFV;
		}
	}

	protected override string weaponReloadAni
	{
		get
		{
			if (ultimateActive)
			{
				return "reload2_soldier76";
			}
			return config.ReloadAni;
		}
	}

	public bool UsingUltimateSkill
	{
		get
		{
			return ultimateActive;
		}
	}

	public override float reloadTime
	{
		get
		{
			if (ultimateActive)
			{
				// Reloads during the ultimate take a fixed 0.5 seconds.
				return 0.5f;
			}
			return base.reloadTime;
		}
	}
}
