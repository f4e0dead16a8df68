using UnityEngine;

/// <summary>
/// 狙击枪weaponUnit
/// </summary>
class WeaponUnitSniper : WeaponUnitGun
{
	public const int WEAPON_SKILL_ID = 507;
    public const  string namez = "effect_1";

    /// <summary>
    /// How long the left button must be held before the scope opens, and also the zoom-in and
    /// zoom-out time.
    /// </summary>
    const float gunScopeTime = 0.1f;
    float leftMouseHitTime;
    bool leftMouseHit;
    /// <summary>
    /// 狙击镜封装进对象
    /// </summary>
    졶.GunScope curScope;
    int weaponState;

    ForceSkill _curSkill;
    ForceSkill curSkill
    {
        get
        {
            if (_curSkill == null) _curSkill = hero.skillMgr.GetSkill<ForceSkill>();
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

	public override void Init(SWeaponBase weapon, int bulletID, int weaponIndex)
	{
		base.Init(weapon, bulletID, weaponIndex);
        
		GunScopeParams param = new GunScopeParams()
		{
			ZoomMode = 1,
			ZoomInTime = gunScopeTime,
			ZoomOutTime = gunScopeTime,
			ZoomFactor = 3f,
		};
		curScope = new 졶.GunScope(weapon, param);
		// Only the enter callback is set; the scope calls no exit callback.
		curScope.SetCallBack(OnGunScopeCallBack, null);
	}
    
	void OnGunScopeCallBack()
	{
		//稳定检查时，如果正在稳定检查的阶段，读取参数会不正常
		if (curSkill.issteadyAim())
		{
			// In steady aim, opening the scope switches to unit 1 and clears recoil and spread.
			hero.weaponMgr.curWeapon.SetCurUnit(1);
			hero.weaponMgr.curWeapon.spread.ClearRecoilAndSpread();
		}
    
	}

	public override void ShowMuzzle()
	{
		if (wCfg() == null)
			return;
		if (!wCfg().Model.IsNullOrEmpty())
		{
			string muzzleName = SEffectManager.GetEffectName(wCfg().Model, ownerHero().isEnemy);
			SEffectTimeout muzzle = SEffectManager.singleton.GetEffect<SEffectTimeout>(muzzleName);
			muzzle.Init(global::졶.젻.ZoomController.GetFpRoot(), hero.position, Space.World, global::졶.GameConst.EFFECT_LIFETIME, 1f, "");
			muzzle.Stop(false);
			SEffectManager.singleton.Reclaim(muzzle);
		}

	}



	protected override void OnWeaponSwitchOn()
	{
		base.OnWeaponSwitchOn();
		if(hero.isHeroMain)
		{
			heroState().m_gunScope = curScope;
			// Climbing, reloading, cancel, a forced break, death of the main hero and the game
			// start all close the scope at once.
			GameDispatcher.AddEventListener("heromain_begin_climb_wall", OnHeroMainBeginClimbWall);
			GameDispatcher.AddEventListener<HeroBase, HeroBase>("player_killed", OnPlayerKilled);
			GameDispatcher.AddEventListener("weapon_reload", OnHeroMainBeginClimbWall);
			GameDispatcher.AddEventListener("skill_cancel_btn_click", OnHeroMainBeginClimbWall);
			GameDispatcher.AddEventListener("game_break_gunscope", OnHeroMainBeginClimbWall);
			GameDispatcher.AddEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
		}
		// Registered for every hero, not only the main hero; removed again in OnWeaponSwitchOff.
		GameDispatcher.AddEventListener<int>("game_show_gunscope", ShowWeaponUINoHorz);
	}

	protected override void OnWeaponSwitchOff()
	{
		base.OnWeaponSwitchOff();
		if(hero.isHeroMain)
		{
			heroState().m_gunScope =null;
			GameDispatcher.RemoveEventListener("heromain_begin_climb_wall", OnHeroMainBeginClimbWall);
			GameDispatcher.RemoveEventListener<HeroBase, HeroBase>("player_killed", OnPlayerKilled);
			GameDispatcher.RemoveEventListener("weapon_reload", OnHeroMainBeginClimbWall);
			GameDispatcher.RemoveEventListener("skill_cancel_btn_click", OnHeroMainBeginClimbWall);
			GameDispatcher.RemoveEventListener("game_break_gunscope", OnHeroMainBeginClimbWall);
			GameDispatcher.RemoveEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
			// The scope is closed only while the hero is not released.
			if (!hero.released)
				SwitchOffScope(true);
		}
		GameDispatcher.RemoveEventListener<int>("game_show_gunscope", ShowWeaponUINoHorz);
			
	}

	protected override void OnMouseUp()
	{
		base.OnMouseUp();
		// Outside steady aim, releasing the button fires only when the hold was recorded, then
		// closes the scope.
		if (!curSkill.issteadyAim())
		{
			if (leftMouseHit)
			{
				Fire();
			}
			SwitchOffScope(false);
		}
		leftMouseHit = false;
	}

	protected override void LeftMouseButtonHit()
	{
		if (hero.status.climb)
			return;
		if (hero.isHeroMain && !hero.heroData.alive)
			return;
		//校准时射击特殊处理
		if (curSkill.issteadyAim())
		{
			// In steady aim, fire readiness is checked on unit 0 but the shot is fired by unit 1.
			if (weapon.GetWeaponUnitByIndex(0).CheckFire() == EWeaponCheck.CanFire)
			{
				ownerWeapon().GetWeaponUnitByIndex(1).Fire();
			}
		}
		else
		{
			EWeaponCheck result = CheckFire();
			// The hold starts only on the first hit that can fire while not reloading; the scope
			// opens after gunScopeTime.
			if (!leftMouseHit && result == EWeaponCheck.CanFire && !ownerHero().status.reloadWeapon)
			{
				leftMouseHit = true;
				leftMouseHitTime = Time.timeSinceLevelLoad;
			}
			if (leftMouseHit && Time.timeSinceLevelLoad - leftMouseHitTime > gunScopeTime)
			{
				SwitchOnScope(false);
			}
		}
	}

	public override void Update()
	{
		base.Update();
		curScope.Update();
		if (slotIndex() == 0 && heroState() != null)
		{
			// Only slot 0 writes the speed flag: movement is slowed while the scope is zooming and
			// the hero is not jumping.
			heroState().m_speedModify = curScope.isZooming && !ownerHero().status.jump;
		}
    }

	void OnHeroMainBeginClimbWall()
	{
		leftMouseHit = false;
		SwitchOffScope(true);
	}

	public void SwitchOffScope(bool immediately = false)
	{
		if (hero.isFV)
		{
			// The camera and network part runs only while the scope is zooming, but the animation
			// and sound below always run.
			if (!curScope.isZooming)
				return;
			if (immediately)
				curScope.Break();
			else
				curScope.Exit();
			weapon.SetCurUnit(this);
			if (hero.modelUnit != null)
				weapon.spread.Update();
			if (hero.isHeroMain)
			{
				GameDispatcher.Dispatch<bool>("skill_show_cancel_btn", false);
				if (immediately)
				{
					// Immediate close deletes the motion; a normal close sends motion parameter 2,
					// and opening sends 1. GetHashCode is used as the id.
					global::졶.NetworkManager.Send(new tos_fight_del_motion() { id = GetHashCode() });
				}
				else
				{
					global::졶.NetworkManager.Send(new tos_fight_add_motion()
					{
						motion = new p_motion_info()
						{
							id = GetHashCode(),
							start_time = Time.realtimeSinceStartup,
							end_time = Time.realtimeSinceStartup + 10f,
							type = 0,
							motion_params = new int[] { ownerWeapon().id, unitIndex(), 2 }
						}
					});
				}
			}
		}
		if (ownerHero().modelUnit != null)
		{
			if (!ownerHero().status.reloadWeapon)
				ownerHero().modelUnit.aniCtrl.Play("close", -1, 0f);
			hero.modelUnit.aniCtrl.SetLayerWeight("pistol", false);
			hero.modelUnit.aniCtrl.SetLayerWeight("aim", false);
			if (weapon.modelUnitMgr.modelLoaded)
			{
				Transform slot = weapon.modelUnitMgr.GetSlot(namez);
				if (slot != null)
					slot.gameObject.TrySetActive(true);
			}
			ownerHero().PlaySoundFx("hero/widow/widow_close", false, -1, 2, false);
		}
	}

	public void SwitchOnScope(bool immediately = false)
	{
		// The scope opens only from idle in first view; the animation below runs regardless.
		if (hero.isFV && curScope.IsIdle)
		{
			if (immediately)
				curScope.Onhit();
			else
				curScope.Enter();
			if (hero.isHeroMain)
			{
				GameDispatcher.Dispatch<bool>("skill_show_cancel_btn", true);
				global::졶.NetworkManager.Send(new tos_fight_add_motion()
				{
					motion = new p_motion_info()
					{
						id = GetHashCode(),
						start_time = Time.realtimeSinceStartup,
						end_time = Time.realtimeSinceStartup + 10f,
						type = 0,
						motion_params = new int[] { ownerWeapon().id, unitIndex(), 1 }
					}
				});
			}
		}
		if (ownerHero().modelUnit != null)
		{
			ownerHero().modelUnit.aniCtrl.Play("open", -1, 0f);
			hero.modelUnit.aniCtrl.SetLayerWeight("pistol", false);
			hero.modelUnit.aniCtrl.SetLayerWeight("aim", true);
			if (weapon.modelUnitMgr.modelLoaded)
			{
				Transform slot = weapon.modelUnitMgr.GetSlot(namez);
				if (slot != null)
					slot.gameObject.TrySetActive(false);
			}
			ownerHero().PlaySoundFx("hero/widow/widow_open", false, -1, 2, false);
		}
	}

	void ShowWeaponUINoHorz(int value)
	{
		if (ownerHero() != null && ownerHero().isFV)
		{
			if (ownerWeapon() != null && ownerWeapon().modelUnitMgr != null)
			{
				// Any value above 0 means the scope UI is shown, so the weapon and hero models are
				// hidden in first view.
				ownerWeapon().modelUnitMgr.Visible(value <= 0, -1);
			}
    
			if (ownerHero().modelUnit != null)
			{
				ownerHero().modelUnit.Visible = (value <= 0);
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
		if (h2.isHeroMain)
		{
			OnHeroMainBeginClimbWall();
		}
	}

	/// <summary>
	///枪从fv射向3p
	/// </summary>
	/// <param name="hitPos"></param>
	protected override void ShowBulletEffect(Vector3 hitPos, EUnitViewMode unitViewMode)
	{
		if (ExtendFuncHelper.IsNullOrEmpty(wCfg().Model))
			return;
		BulletEffectIndex++;
		if (wCfg().BulletEffectFrequency > 0 && BulletEffectIndex < wCfg().BulletEffectFrequency )
			return;
		BulletEffectIndex = 0;

		Vector3 startPos = GetBulletEffectStartPos(unitViewMode);
		Vector3 offset = hitPos - startPos ;

		string Effect;
		if (unitViewMode == EUnitViewMode.FV)
		{
			Effect = wCfg().Model;
		}
		else
		{
			Effect = wCfg().Model2;
			offset += new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f));
		}
		float d = Vector3.Distance(startPos, hitPos);

		string effectName = SEffectManager.GetEffectName(Effect, ownerHero().isEnemy);
		SEffectTimeout trail = SEffectManager.singleton.GetEffect<SEffectTimeout>(effectName);
		trail.Init(null, startPos, offset, new Vector3(1f, 1f, d), Space.World, global::졶.GameConst.EFFECT_LIFETIME, 1f);
		trail.Play();
	}

	public override void SetWeaponState(int state)
	{
		weaponState = state;

		switch (state)
		{
			// States 0, 1 and 2 mean immediate close, open and animated close; any other value
			// only sets weaponState.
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
	public override void SwitchOn()
	{
        base.SwitchOn();

        if (isMainHero)
            GameDispatcher.Dispatch<int, bool>("ui_show_skill_icon", 10052, true);

		SwitchWeaponSkill switchSkill = ownerHero().skillMgr.GetSkill<SwitchWeaponSkill>();
        if (switchSkill != null && isMainHero)
        {
			GameDispatcher.Dispatch<int, string>("ui_update_skill_icon", switchSkill.Skillid, switchSkill.SkillIcon);
        }

        if (hero.modelUnit != null)
        {
            hero.modelUnit.aniCtrl.SetLayerWeight("pistol", false);
            hero.modelUnit.aniCtrl.SetLayerWeight("aim", false);
            if (weapon.modelUnitMgr.modelLoaded)
            {
                Transform slot = weapon.modelUnitMgr.GetSlot(namez);
                if (slot != null)
                    slot.gameObject.TrySetActive(true);
            }
        }
    }

	public override void SwitchOff()
    {
        base.SwitchOff();

        if (isMainHero)
            GameDispatcher.Dispatch<int, bool>("ui_show_skill_icon", 10052, false);

        SwitchWeaponSkill switchSkill = ownerHero().skillMgr.GetSkill<SwitchWeaponSkill>();
        if (switchSkill != null && isMainHero)
        {
            // While switched off, the switch skill icon uses the same icon name with "_2" added.
            GameDispatcher.Dispatch<int, string>("ui_update_skill_icon", switchSkill.Skillid, switchSkill.SkillIcon + "_2");
        }
    }
}
