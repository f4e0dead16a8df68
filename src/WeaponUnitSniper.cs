/*
 * A sniper weapon unit with a gun scope. Pressing fire starts a hold timer that opens the scope
 * after 0.1 s; releasing fires if a hold began, then closes the scope. While the force skill is
 * active, that skill's firing path replaces this. Opening and closing zoom the cameras through the
 * GunScope, send motion messages keyed by this object's hash code, and switch animator layers, the
 * effect_1 slot and sounds. Game events such as climbing, reloading, death and game start close
 * the scope at once for the main hero.
 */
using UnityEngine;

/// <summary>
/// 狙击枪weaponUnit
/// </summary>
class WeaponUnitSniper : WeaponUnitGun
{
	public const int WEAPON_SKILL_ID = 507;
    public const  string namez = "effect_1";

    /// <summary>
    /// Used both as the hold delay before the scope opens and as the scope's zoom-in and zoom-out
    /// durations.
    /// </summary>
    const float gunScopeTime = 0.1f;
    /// <summary>
    /// Level time when the current hold began, compared with gunScopeTime in OnMouseContinuous.
    /// </summary>
    float leftMouseHitTime;
    /// <summary>
    /// Set once per press when a hold starts; cleared on release and on every forced close.
    /// </summary>
    bool leftMouseHit;
    /// <summary>
    /// 狙击镜封装进对象
    /// </summary>
    졶.GunScope curScope;
    /// <summary>
    /// The last state passed to SetMotion.
    /// </summary>
    int weaponState;

    ForceSkill _curSkill;
    ForceSkill curSkill
    {
        get
        {
            // A null lookup is retried on the next access, so the skill is picked up whenever it
            // becomes available.
            if (_curSkill == null) _curSkill = m_hero.skillMgr.GetSkill<ForceSkill>();
            return _curSkill;
        }
        set
        {
            _curSkill = value;
        }
    }

    public 졶.GunScope gunScope
    {
        get { return curScope; }
    }

    // The scope, its opening and its closing under the names the force skill calls them by.
    internal 졶.GunScope 졒()
    {
        return curScope;
    }

    internal void 졟(bool immediately)
    {
        SwitchOnScope(immediately);
    }

    internal void 졶(bool immediately)
    {
        SwitchOffScope(immediately);
    }

	public override void Init(SWeaponBase weapon, int bulletID, int weaponIndex)
	{
		base.Init(weapon, bulletID, weaponIndex);
        
		// A factor of 3 gives a zoomed main-camera scale of 1/3, and mode 1 is what the scope
		// broadcasts once zoomed.
		GunScopeParams param = new GunScopeParams()
		{
			ZoomMode = 1,
			ZoomInTime = gunScopeTime,
			ZoomOutTime = gunScopeTime,
			ZoomFactor = 3f,
		};
		curScope = new 졶.GunScope(weapon, param);
		// Only an enter callback is set; the exit callback stays null.
		curScope.SetCallBack(OnGunScopeCallBack, null);
	}
    
	void OnGunScopeCallBack()
	{
		//稳定检查时，如果正在稳定检查的阶段，读取参数会不正常
		if (curSkill.isForcing)
		{
			// While the force skill runs, reaching zoom switches the weapon to unit 1 and clears
			// recoil and spread, so forced shots start from zero.
			m_hero.weaponMgr.curWeapon.SetCurUnit(1);
			m_hero.weaponMgr.curWeapon.spread.ClearRecoilAndSpread();
		}
    
	}

	public override void EffectMuzzleFlash()
	{
		if (GetBulletData() == null)
			return;
		if (!GetBulletData().Model.IsNullOrEmpty())
		{
			string muzzleName = SEffectManager.GetEffectName(GetBulletData().Model, GetHero().isEnemy);
			SEffectTimeout muzzle = SEffectManager.singleton.GetEffect<SEffectTimeout>(muzzleName);
			muzzle.Init(global::졶.젻.ZoomController.GetFpRoot(), m_hero.position, Space.World, SGameSetting.LAYER_VALUE_REFRACT, 1f, "");
			muzzle.Stop(false);
			SEffectManager.singleton.Reclaim(muzzle);
		}

	}



	protected override void InitInternal()
	{
		base.InitInternal();
		// Only the main hero gives its scope to the hero package and listens for the events that
		// force the scope shut. Every hero listens for the scope-shown event.
		if(m_hero.isHeroMain)
		{
			GetMainHeroPkg().m_gunScope = curScope;
			GameDispatcher.AddEventListener("heromain_begin_climb_wall", OnHeroMainBeginClimbWall);
			GameDispatcher.AddEventListener<HeroBase, HeroBase>("player_killed", OnPlayerKilled);
			GameDispatcher.AddEventListener("weapon_reload", OnHeroMainBeginClimbWall);
			GameDispatcher.AddEventListener("skill_cancel_btn_click", OnHeroMainBeginClimbWall);
			GameDispatcher.AddEventListener("game_break_gunscope", OnHeroMainBeginClimbWall);
			GameDispatcher.AddEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
		}
		GameDispatcher.AddEventListener<int>("game_show_gunscope", ShowWeaponUINoHorz);
	}

	protected override void ReleaseInternal()
	{
		base.ReleaseInternal();
		if(m_hero.isHeroMain)
		{
			GetMainHeroPkg().m_gunScope =null;
			GameDispatcher.RemoveEventListener("heromain_begin_climb_wall", OnHeroMainBeginClimbWall);
			GameDispatcher.RemoveEventListener<HeroBase, HeroBase>("player_killed", OnPlayerKilled);
			GameDispatcher.RemoveEventListener("weapon_reload", OnHeroMainBeginClimbWall);
			GameDispatcher.RemoveEventListener("skill_cancel_btn_click", OnHeroMainBeginClimbWall);
			GameDispatcher.RemoveEventListener("game_break_gunscope", OnHeroMainBeginClimbWall);
			GameDispatcher.RemoveEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
			// An already released hero is not closed, since SwitchOffScope reads the hero and its
			// model.
			if (!m_hero.released)
				SwitchOffScope(true);
		}
		GameDispatcher.RemoveEventListener<int>("game_show_gunscope", ShowWeaponUINoHorz);
			
	}

	protected override void OnMouseUp()
	{
		base.OnMouseUp();
		// During the force skill, release neither fires nor closes the scope, but the hold flag is
		// still cleared.
		if (!curSkill.isForcing)
		{
			if (leftMouseHit)
			{
				Fire();
			}
			SwitchOffScope(false);
		}
		leftMouseHit = false;
	}

	protected override void OnMouseContinuous()
	{
		// Ignores input while climbing, or while the main hero is dead.
		if (m_hero.status.climb)
			return;
		if (m_hero.isHeroMain && !m_hero.heroData.alive)
			return;
		//校准时射击特殊处理
		if (curSkill.isForcing)
		{
			// Forced shots check whether unit 0 can fire but fire unit 1 in third-person form.
			if (m_weapon.GetWeaponUnitByIndex(0).CanFireWeapon() == EWeaponCheck.CanFire)
			{
				GetWeaponPkg().GetWeaponUnitByIndex(1).Fire3P();
			}
		}
		else
		{
			EWeaponCheck result = CanFireWeapon();
			// A hold starts only once per press, and only when the gun can fire and no reload is
			// running.
			if (!leftMouseHit && result == EWeaponCheck.CanFire && !GetHero().status.reloadWeapon)
			{
				leftMouseHit = true;
				leftMouseHitTime = Time.timeSinceLevelLoad;
			}
			// A hold that starts at 5.00 calls SwitchOnScope on frames after 5.10. A press
			// released before then fires without zooming.
			if (leftMouseHit && Time.timeSinceLevelLoad - leftMouseHitTime > gunScopeTime)
			{
				SwitchOnScope(false);
			}
		}
	}

	public override void Update()
	{
		base.Update();
		// The scope's zoom steps advance only through this per-frame call.
		curScope.Update();
		if (GetWeaponIndex() == 0 && GetMainHeroPkg() != null)
		{
			// Only unit 0 drives the speed flag: it is on while the scope is in any non-idle state
			// and the hero is not jumping.
			GetMainHeroPkg().m_speedModify = curScope.isZooming && !GetHero().status.jump;
		}
    }

	/// <summary>
	/// A shared handler for every event that must shut the scope at once: climbing, reload, the
	/// cancel button, a scope break, game start and the main hero's death.
	/// </summary>
	void OnHeroMainBeginClimbWall()
	{
		leftMouseHit = false;
		SwitchOffScope(true);
	}

	public void SwitchOffScope(bool immediately = false)
	{
		// Only first-view heroes change the scope. Other heroes go straight to the model changes
		// below.
		if (m_hero.isFV)
		{
			if (!curScope.isZooming)
				return;
			// Break snaps both cameras back and goes idle; Exit animates the zoom-out.
			if (immediately)
				curScope.Break();
			else
				curScope.Exit();
			// This unit becomes current again, and spread is recalculated when the hero has a
			// model.
			m_weapon.SetCurUnit(this);
			if (m_hero.modelUnit != null)
				m_weapon.spread.Update();
			if (m_hero.isHeroMain)
			{
				GameDispatcher.Dispatch<bool>("skill_show_cancel_btn", false);
				if (immediately)
				{
					// An immediate close deletes the motion by the same hash id used when opening.
					// An animated close instead sends state 2, which SetMotion turns back into an
					// animated close.
					NetClient.Send(new tos_fight_del_motion() { id = GetHashCode() });
				}
				else
				{
					NetClient.Send(new tos_fight_add_motion()
					{
						motion = new p_motion_info()
						{
							id = GetHashCode(),
							start_time = Time.realtimeSinceStartup,
							end_time = Time.realtimeSinceStartup + 10f,
							type = 0,
							motion_params = new int[] { GetWeaponPkg().id, GetBulletID(), 2 }
						}
					});
				}
			}
		}
		if (GetHero().modelUnit != null)
		{
			// The close animation is skipped during reload, but the layers, slot and sound still
			// update.
			if (!GetHero().status.reloadWeapon)
				GetHero().modelUnit.aniCtrl.Play("close", -1, 0f);
			m_hero.modelUnit.aniCtrl.SetLayerWeight("pistol", false);
			m_hero.modelUnit.aniCtrl.SetLayerWeight("aim", false);
			if (m_weapon.modelUnitMgr.modelLoaded)
			{
				Transform slot = m_weapon.modelUnitMgr.GetSlot(namez);
				if (slot != null)
					slot.gameObject.TrySetActive(true);
			}
			GetHero().PlaySoundFx("hero/widow/widow_close", false, -1, 2, false);
		}
	}

	public void SwitchOnScope(bool immediately = false)
	{
		// Opening happens only from idle. Onhit jumps straight to zoomed; Enter animates the
		// zoom-in.
		if (m_hero.isFV && curScope.IsIdle)
		{
			if (immediately)
				curScope.Onhit();
			else
				curScope.Enter();
			if (m_hero.isHeroMain)
			{
				GameDispatcher.Dispatch<bool>("skill_show_cancel_btn", true);
				NetClient.Send(new tos_fight_add_motion()
				{
					motion = new p_motion_info()
					{
						id = GetHashCode(),
						start_time = Time.realtimeSinceStartup,
						end_time = Time.realtimeSinceStartup + 10f,
						type = 0,
						motion_params = new int[] { GetWeaponPkg().id, GetBulletID(), 1 }
					}
				});
			}
		}
		if (GetHero().modelUnit != null)
		{
			GetHero().modelUnit.aniCtrl.Play("open", -1, 0f);
			m_hero.modelUnit.aniCtrl.SetLayerWeight("pistol", false);
			m_hero.modelUnit.aniCtrl.SetLayerWeight("aim", true);
			if (m_weapon.modelUnitMgr.modelLoaded)
			{
				Transform slot = m_weapon.modelUnitMgr.GetSlot(namez);
				if (slot != null)
					slot.gameObject.TrySetActive(false);
			}
			GetHero().PlaySoundFx("hero/widow/widow_open", false, -1, 2, false);
		}
	}

	void ShowWeaponUINoHorz(int value)
	{
		if (GetHero() != null && GetHero().isFV)
		{
			if (GetWeaponPkg() != null && GetWeaponPkg().modelUnitMgr != null)
			{
				// Any positive scope mode hides the first-view weapon and hero models. Mode 0,
				// sent by Exit and Break, shows them again.
				GetWeaponPkg().modelUnitMgr.Visible(value <= 0, -1);
			}
    
			if (GetHero().modelUnit != null)
			{
				GetHero().modelUnit.Visible = (value <= 0);
			}
		}
	}

	void OnGameStateChange(GameState state)
	{
		if (state == GameState.Begin)
			OnHeroMainBeginClimbWall();
	}

	void OnPlayerKilled(HeroBase h1, HeroBase h2)
	{
		// Closes only when the second hero passed is the main hero.
		if (h2.isHeroMain)
		{
			OnHeroMainBeginClimbWall();
		}
	}

	/// <summary>
	///枪从fv射向3p
	/// </summary>
	/// <param name="hitPos"></param>
	protected override void PlayBulletFire(Vector3 hitPos, EUnitViewMode unitViewMode)
	{
		if (ExtendFuncHelper.IsNullOrEmpty(GetBulletData().Model))
			return;
		bulletEffectTotalCount++;
		if (GetBulletData().BulletEffectFrequency > 0 && bulletEffectTotalCount < GetBulletData().BulletEffectFrequency )
			return;
		bulletEffectTotalCount = 0;

		Vector3 startPos = GetFirePosition(unitViewMode);
		Vector3 offset = hitPos - startPos ;

		string Effect;
		if (unitViewMode == EUnitViewMode.FV)
		{
			Effect = GetBulletData().Model;
		}
		else
		{
			Effect = GetBulletData().Model2;
			offset += new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f));
		}
		float d = Vector3.Distance(startPos, hitPos);

		string effectName = SEffectManager.GetEffectName(Effect, GetHero().isEnemy);
		SEffectTimeout trail = SEffectManager.singleton.GetEffect<SEffectTimeout>(effectName);
		trail.Init(null, startPos, offset, new Vector3(1f, 1f, d), Space.World, SGameSetting.LAYER_VALUE_REFRACT, 1f);
		trail.Play();
	}

	/// <summary>
	/// Maps motion states to scope actions: 0 is an immediate close, 1 an animated open and 2 an
	/// animated close. Any other value is stored but ignored.
	/// </summary>
	public override void SetMotion(int state)
	{
		weaponState = state;

		switch (state)
		{
			case 0:
				SwitchOffScope(true);
				break;

			case 1:
				SwitchOnScope(false);
				break;

			case 2:
				SwitchOffScope(false);
				break;

			default:
				return;
		}
	}

    /// <summary>
    /// 技能开始
    /// </summary>
	public override void ChangeWeapon()
	{
        base.ChangeWeapon();

        if (m_isHeroMain)
            GameDispatcher.Dispatch<int, bool>("ui_show_skill_icon", 10052, true);

		SwitchWeaponSkill switchSkill = GetHero().skillMgr.GetSkill<SwitchWeaponSkill>();
        if (switchSkill != null && m_isHeroMain)
        {
			// Switching in shows the switch skill's normal icon; SwitchOff shows the same icon
			// with an _2 suffix.
			GameDispatcher.Dispatch<int, string>("ui_update_skill_icon", switchSkill.Skillid, switchSkill.SkillIcon);
        }

        if (m_hero.modelUnit != null)
        {
            m_hero.modelUnit.aniCtrl.SetLayerWeight("pistol", false);
            m_hero.modelUnit.aniCtrl.SetLayerWeight("aim", false);
            if (m_weapon.modelUnitMgr.modelLoaded)
            {
                Transform slot = m_weapon.modelUnitMgr.GetSlot(namez);
                if (slot != null)
                    slot.gameObject.TrySetActive(true);
            }
        }
    }

	public override void SwitchOff()
    {
        base.SwitchOff();

        if (m_isHeroMain)
            GameDispatcher.Dispatch<int, bool>("ui_show_skill_icon", 10052, false);

        SwitchWeaponSkill switchSkill = GetHero().skillMgr.GetSkill<SwitchWeaponSkill>();
        if (switchSkill != null && m_isHeroMain)
        {
            GameDispatcher.Dispatch<int, string>("ui_update_skill_icon", switchSkill.Skillid, switchSkill.SkillIcon + "_2");
        }
    }
}
