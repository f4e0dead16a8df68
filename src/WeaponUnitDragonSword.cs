/*
 * Primary melee unit that alternates strikes with the weapon's second unit. TryFireWeapon fires
 * this unit when firecnt is 0 and calls Fire3P on m_secondUnit when it is 1, then flips firecnt.
 * Both units must be off cooldown and have ammo to fire. Releasing the mouse or switching off
 * resets firecnt, so the next press starts with this unit.
 */
using UnityEngine;

class WeaponUnitDragonSword : WeaponUnitFight 
{

	public int firecnt;
	private WeaponUnitDragonSword2 subUnit;
	int[] firecheck = { 705, 706 };

	public override void Init(SWeaponBase  weapon, int bulletID, int weaponIndex)
	{
		base.Init(weapon, bulletID, weaponIndex);
	}

	/// <summary>
	/// Only the local hero reads input. While the cursor is unlocked on a non-touch device, a click
	/// relocks it and enters full screen, and any held press is released, so no attack fires until
	/// the cursor is locked.
	/// </summary>
	public override void Update()
	{
		if (!m_isHeroMain)
		{
			return;
		}
		m_action.UpdateStatus();
		if (Cursor.lockState != CursorLockMode.Locked&&!UIManager.isTouch)
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (!Cursor.visible)
				{
					Cursor.lockState = CursorLockMode.Locked;
				}
				if (!UIManager.fullScreen)
				{
					UIManager.fullScreen = true;
				}
			}
			if (m_isMouseDown)
			{
				OnMouseUp();
			}
			return;
		}

		CheckKeyInput();
		OnWeaponSwitch();
		if (m_isMouseDown)
		{
			OnMouseContinuous();
		}
		else
		{
			// Auto-reload waits until the unit is off cooldown, the clip is empty and no skill is
			// running.
			if (!OnCoolDown() && OutOfAmmo()&&m_hero.skillMgr.NoSkillRuning()) 
			{
				ReloadAmmo();
			}
		}
	}

	protected override void OnMouseContinuous()
	{
		TryFireWeapon();
	}

	protected override void OnMouseUp()
	{
		base.OnMouseUp();
		firecnt = 0;
	}

	/// <summary>
	/// Puts the action into Casting, fires locally and sends a tos_fight_atk with a zero direction;
	/// a timer applies the hit later.
	/// </summary>
	protected override void Fire()
	{
		m_action.Reset();
		m_action.status = EActionStatus.Casting;
		AfterFireInternal();
		UpdatePosIndex();
		m_weapon.UnitFire(this, -1);
		SetFireTime(Time.timeSinceLevelLoad);

		int index = SBulletBase.GetMissleIndex();
		NetClient.Send(new tos_fight_atk { firePose = -1, fireDir = Vector3.zero, index = index, bullet_id = GetBulletID(), action = FirePositionCnt(), time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime });
		Logger.Log("Fight Fire index = {0}", index);

		// DelayTime is in milliseconds; 250 becomes 0.25 seconds before the delayed hit scan applies the hit.
		float hurttime = GetBulletData().DelayTime * 0.001f;
		TimerManager.SetTimeOut(hurttime, 졨);
	}

	public override void TryFireWeapon()
	{
		if (m_weapon.heroMain.status.switchWeapon||!m_weapon.heroMain.heroData.alive)
		{
			return;
		}
		EWeaponCheck fireable = CanFireWeapon();
		if (fireable == EWeaponCheck.CanFire)
		{
			if (firecnt == 0)
			{
				Fire();
			}
			else
			{
				m_hero.weaponMgr.curWeapon.m_secondUnit.Fire3P();
			}
			firecnt = (firecnt + 1) % 2;
            return;
		}
		if (fireable != EWeaponCheck.CannotStart)
		{ 
			OnCannotFireWeapon();
		}
		if (fireable == EWeaponCheck.NoAmmo)
		{
			ReloadAmmo();
		}
	}

	public override EWeaponCheck CanFireWeapon()
	{
		if (OnCoolDown() || m_hero.weaponMgr.curWeapon.m_secondUnit.OnCoolDown())
		{
			return EWeaponCheck.NeedCD;
		}
		if (OutOfAmmo()||m_hero.weaponMgr.curWeapon.m_secondUnit.OutOfAmmo())
		{
			return EWeaponCheck.NoAmmo;
		}
		if (m_hero is HeroMain)
		{
			HeroMain tmp = m_hero as HeroMain;
			if (tmp.ForbidFire)
			{
				return EWeaponCheck.CannotBreakNonParallelActions;
			}
		}
		return EWeaponCheck.CanFire;
	}

    public override void SwitchOff()
    {
        base.SwitchOff();
		firecnt = 0;
    }

}
