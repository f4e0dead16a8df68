using UnityEngine;

/// <summary>
/// Primary sword unit; consecutive strikes alternate between this unit and the weapon's second
/// unit, tracked by firecnt.
/// </summary>
class WeaponUnitDragonSword : WeaponUnitFight 
{

	public int firecnt;
	private WeaponUnitDragonSword2 subUnit;
	int[] firecheck = { 705, 706 };

	public override void Init(SWeaponBase  weapon, int bulletID, int weaponIndex)
	{
		base.Init(weapon, bulletID, weaponIndex);
	}

	public override void Update()
	{
		if (!isActive)
		{
			return;
		}
		// The status machine advances every frame even while input is ignored below.
		fightStatusMachine.UpdateStatus();
		// While the cursor is unlocked on a non-touch device, a click only relocks the cursor and
		// enters full screen, and any held fire is released instead of firing.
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
			if (isOnMouse)
			{
				OnMouseUp();
			}
			return;
		}

		CheckAccuracy();
		LerpRecoil();
		if (isOnMouse)
		{
			ContinueFire();
		}
		else
		{
			// Reload only when idle, cooled down, out of ammo and no skill is running, so a reload
			// never cuts into a skill.
			if (!IsCD() && IsNoAmmo()&&hero.skillMgr.NoSkillRuning()) 
			{
				Reload();
			}
		}
	}

	protected override void ContinueFire()
	{
		TryFire();
	}

	protected override void OnMouseUp()
	{
		base.OnMouseUp();
		firecnt = 0;
	}

	protected override void Fire()
	{
		// Reset before setting Casting so a previous strike's state does not carry over.
		fightStatusMachine.Reset();
		fightStatusMachine.status = EActionStatus.Casting;
		GunFire();
		RecordTime();
		BattleSceneMgr.singleton.UnitFire(this, -1);
		SetFireTime(Time.timeSinceLevelLoad);

		int index = SBulletBase.GetMissleIndex();
		// firePose -1 and a zero direction mark a melee strike with no aim point; time is measured
		// from battle start.
		NetClient.Send(new tos_fight_atk { firePose = -1, fireDir = Vector3.zero, index = index, bullet_id = GetBulletID(), action = GetActionCode(), time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime });
		Logger.Log("Fight Fire index = {0}", index);

		// DelayTime is in milliseconds; 250 becomes 0.25 seconds before FireFly applies the hit.
		float hurttime = GetBulletCfg().DelayTime * 0.001f;
		TimerManager.SetTimeOut(hurttime, FireFly);
	}

	public override void TryFire()
	{
		if (BattleSceneMgr.singleton.heroMain.status.switchWeapon||!BattleSceneMgr.singleton.heroMain.heroData.alive)
		{
			return;
		}
		EWeaponCheck fireable = CanDoAction();
		if (fireable == EWeaponCheck.CanFire)
		{
			// Even counts fire this unit, odd counts fire the second unit, so strikes alternate
			// 0,1,0,1.
			if (firecnt == 0)
			{
				Fire();
			}
			else
			{
				hero.weaponMgr.curWeapon.m_secondUnit.DoFire();
			}
			// The counter only advances on a successful strike, so a blocked attempt does not skip
			// a side.
			firecnt = (firecnt + 1) % 2;
            return;
		}
		// Every result except CannotStart starts a reload; NoAmmo also calls Reload right away.
		if (fireable != EWeaponCheck.CannotStart)
		{ 
			StartReload();
		}
		if (fireable == EWeaponCheck.NoAmmo)
		{
			Reload();
		}
	}

	public override EWeaponCheck CanDoAction()
	{
		// Both units must be off cooldown and loaded, because either may take the next strike.
		if (IsCD() || hero.weaponMgr.curWeapon.m_secondUnit.IsCD())
		{
			return EWeaponCheck.NeedCD;
		}
		if (IsNoAmmo()||hero.weaponMgr.curWeapon.m_secondUnit.IsNoAmmo())
		{
			return EWeaponCheck.NoAmmo;
		}
		if (hero is HeroMain)
		{
			HeroMain tmp = hero as HeroMain;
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
		// Switching away restarts the alternation on this unit.
		firecnt = 0;
    }

}
