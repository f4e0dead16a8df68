/*
 * Drives a hero whose actions arrive as protocol messages, adding view switching, weapons, skills
 * and motions on top of the queued playback in HeroServer. The third-view and first-view units
 * live in unitMgr under the names from heroModelCfg. SwitchTV and SwitchFV turn one unit off and
 * show the other, then reapply camp layer, weapon, buffs and skills to the new modelUnit. Motions
 * are applied through DealMotion only once the model has loaded, and OnHeroModelUnitResLoaded
 * replays them and creates the ColorFade used for god mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroOther : HeroServer
{
    /// <summary>
    /// Casts the manager's current unit, so it is whichever view is shown, and it is null when that
    /// unit is not a HeroModelUnitOther. The status property and most handlers below use it without
    /// a null check.
    /// </summary>
    public HeroModelUnitOther modelUnit
    {
        get
        {
            return unitMgr.curUnit as HeroModelUnitOther;
        }
    }

    /// <summary>
    /// Looks the unit up by the third-view model name instead of taking the current unit. It
    /// therefore returns that unit even while first view is shown, and null when the unit has not
    /// been created or has another type.
    /// </summary>
    public HeroModelUnitOtherTV modelUnitTV
    {
        get
        {
            HeroModelUnit unit = unitMgr.GetUnit(modelTV);
            if (unit == null)
            {
                return null;
            }
            return unit as HeroModelUnitOtherTV;
        }
    }

    /// <summary>
    /// Same lookup for the first-view model name; it is null until that unit exists, and fvCamera
    /// relies on that.
    /// </summary>
    public HeroModelUnitOtherFV modelUnitFV
    {
        get
        {
            HeroModelUnit unit = unitMgr.GetUnit(modelFV);
            if (unit == null)
            {
                return null;
            }
            return unit as HeroModelUnitOtherFV;
        }
    }

    public HeroStatusOther status
    {
        get
        {
            return modelUnit.status;
        }
    }

    public SWeaponManagerHeroOther weaponMgr
    {
        get
        {
            return m_weaponMgr as SWeaponManagerHeroOther;
        }
    }
   
    public override FVCamera fvCamera
    {
        get
        {
            if (modelUnitFV == null)
            {
                return null;
            }
            return modelUnitFV.fvCamera;
        }
    }

    /// <summary>
    /// Created on the loaded model's GameObject in OnHeroModelUnitResLoaded, so FadeColor does
    /// nothing before then. It is released and cleared only on a cached Release.
    /// </summary>
    private ColorFade m_colorFade;

    public override void Init (HeroInitParam param)
    {
        // Set before base.Init, so anything in base initialisation that reads the view type sees
        // third view.
        m_modelUnitType = EModelUnitType.TV;
        base.Init(param);
    }
    
    protected override void InitManager()
    {
        base.InitManager();
        // Replaces the base manager after base.InitManager and is registered with m_im. weaponMgr
        // casts m_weaponMgr to this type, so the field must keep holding this manager.
        m_weaponMgr = new SWeaponManagerHeroOther();
        m_im.Register(m_weaponMgr);
    }
   
    public override void Release(bool cache)
    {
        base.Release(cache);
        if (cache){
            if (m_colorFade != null)
            {
                m_colorFade.Release();
            }
            m_colorFade = null;
        }
    }
    
    protected override void AddEvent()
    {
        base.AddEvent();
        GameDispatcher.AddEventListener("watch_change_role", OnChangeRole);
    }

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
        GameDispatcher.RemoveEventListener("watch_change_role", OnChangeRole);
    }

    protected override void GodMode(bool value)
    {
        // Compares against m_bIsGodMode before base.GodMode updates it, so the fade runs only when
        // the state flips; repeating the same value leaves a running fade alone.
        if(value != m_bIsGodMode)
        {
            FadeColor(value);
        }
        base.GodMode(value);
    }

    public void FadeColor(bool value)
    {
        if(m_colorFade == null)
        {
            return;
        }
        m_colorFade.Run(value);
    }

	public override void Update () {
		base.Update();
	}

    public override void ShowModelUnitTV()
    {
        if (modelTV.IsNullOrEmpty())
        {
            return;
        }
        unitMgr.ShowModelUnit<HeroModelUnitOtherTV>(modelTV);
	}

    public override void ShowModelUnitFV()
    {
        if (modelFV.IsNullOrEmpty())
        {
            return;
        }
        unitMgr.ShowModelUnit<HeroModelUnitOtherFV>(modelFV);
    }

    /// <summary>
    /// The first-view unit and current weapon are turned off before ShowModelUnit runs. Only after
    /// that call does modelUnit refer to the third-view unit, so the camp, buff and view-on calls
    /// act on it.
    /// </summary>
    public virtual void SwitchTV()
    {
        if (modelUnitFV != null)
        {
            modelUnitFV.SwitchViewOff();
        }
        if(weaponMgr.curWeapon != null)
        {
            weaponMgr.curWeapon.SwitchOff();
        }
        ShowModelUnit(EModelUnitType.TV);
        m_tweening = false;
        UpdateModelCamp();
        // Re-selects the weapon that was held, or id 1 when none was, so a weapon is switched in
        // for the newly shown unit.
        weaponMgr.SwitchWeaponForce(weaponMgr.curWeapon != null ? weaponMgr.curWeapon.id : 1);
        UpdateBuffEffect(modelUnit.transform);
        modelUnit.SwitchViewOn();
		skillMgr.SwitchView();
    }

    /// <summary>
    /// Mirrors SwitchTV for the first-view unit, except that the weapon is re-selected before
    /// m_tweening is cleared and the camp is updated.
    /// </summary>
    public virtual void SwitchFV()
    {
        if (modelUnitTV != null)
        {
            modelUnitTV.SwitchViewOff();
        }
        if (weaponMgr.curWeapon != null)
        {
            weaponMgr.curWeapon.SwitchOff();
        }
        ShowModelUnit(EModelUnitType.FV);
        weaponMgr.SwitchWeaponForce(weaponMgr.curWeapon != null ? weaponMgr.curWeapon.id : 1);
        m_tweening = false;
        UpdateModelCamp();
        UpdateBuffEffect(modelUnit.transform);
        modelUnit.SwitchViewOn();
		skillMgr.SwitchView();
    }

    public override void SetCamp(int camp)
    {
        base.SetCamp(camp);
        UpdateModelCamp();
    }

    /// <summary>
    /// Only the unit matching modelUnitType is touched: its camp is updated, its layer is pushed to
    /// the weapons, and the current weapon's banding is hidden. If that unit does not exist yet,
    /// nothing changes.
    /// </summary>
    protected void UpdateModelCamp()
    {
        if (modelUnitType == EModelUnitType.TV)
        {
            if (modelUnitTV != null)
            {
                modelUnitTV.UpdateCamp();
                if (weaponMgr != null)
                {
                    weaponMgr.SetLayer(modelUnitTV.layer);
                    if(weaponMgr.curWeapon != null)
                    {
                        weaponMgr.curWeapon.modelUnitMgr.ShowBanding(false, -1);
                    }
                }
            }
        }
        else if (modelUnitType == EModelUnitType.FV)
        {
            if (modelUnitFV != null)
            {
                modelUnitFV.UpdateCamp();
                if (weaponMgr != null)
                {
                    weaponMgr.SetLayer(modelUnitFV.layer);
                    if (weaponMgr.curWeapon != null)
                    {
                        weaponMgr.curWeapon.modelUnitMgr.ShowBanding(false, -1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A layer of -1 reuses the shown unit's own layer. For example, in third view SetLayer()
    /// reapplies modelUnitTV.layer to the unit and the weapons, while SetLayer(8) puts both on
    /// layer 8.
    /// </summary>
    protected void SetLayer(int layer = -1)
    {
        if (modelUnitType == EModelUnitType.TV)
        {
            if (modelUnitTV != null)
            {
                modelUnitTV.SetLayer(layer != -1 ? layer : modelUnitTV.layer);
                if (weaponMgr != null)
                {
                    weaponMgr.SetLayer(layer != -1 ? layer : modelUnitTV.layer);
                }
            }
        }
        else if (modelUnitType == EModelUnitType.FV)
        {
            if (modelUnitFV != null)
            {
                modelUnitFV.SetLayer(layer != -1 ? layer : modelUnitFV.layer);
                if (weaponMgr != null)
                {
                    weaponMgr.SetLayer(layer != -1 ? layer : modelUnitFV.layer);
                }
            }
        }
    }
	
	public override void ReceiveCommandMessage(int configId)
	{
		if(modelUnitTV != null)
		{
			modelUnitTV.ShowHeadChatUI(configId);
		}
	}

    void OnChangeRole()
    {
        UpdateModelCamp();
    }

    public override void OnHeroModelUnitResLoaded(HeroModelUnit unit)
    {
        // Load callbacks for units that are not the current one, such as the other view's model,
        // are ignored.
        if (modelUnit != unit)
        {
            return;
        }

        // Proto_AddMotion stores motions but skips applying them before the model loads, so every
        // stored motion is replayed here as an addition.
        List<p_motion_info> motions = heroData.GetAllMotions();
        int motionCount = motions.Count;
        for (int i = 0; i < motionCount; i++)
        {
            DealMotion(motions[i], true);
        }

        m_colorFade = unit.gameObject.AddMissingComponent<ColorFade>();
        m_colorFade.enabled = true;


        // GodMode only fades on a change, so forcing false first makes the true call below run the
        // fade on the new ColorFade whenever a living hero has god time left.
        GodMode(false);
        if(heroData.alive && m_fGodTime > 0)
        {
            GodMode(true);
        }
    }

    public virtual bool isSkillTV
    {
        get
        {
            return false;
        }
    }
    #region skill

    internal override void Proto_Fire(toc_fight_fire e)
    {
        weaponMgr.OnFV_ATK(e);
    }

    internal override void Proto_Attack(toc_fight_atk a)
    {
        // Attacks are dropped until the model has loaded. Type 0 is a weapon attack, and any other
        // type starts a gun skill.
        if (!modelUnit.modelLoaded)
        {
            return;
        }

        if (a.type == 0)
        {
            weaponMgr.OnTV_ATK(a);
        }
        else
        {
            skillMgr.OPSFGunSkillStart(a);
        }
    }

    internal override void Proto_Reload(toc_fight_reload r)//换弹成功
    {
        weaponMgr.OnReload(r);
    }

    internal override void Proto_SwitchWeapon(toc_fight_switch_weapon r)
    {
        weaponMgr.OnChangeWeapon(r);
    }

    internal override void Proto_MultiAttack(toc_fight_multi_atk multiAtk)
    {
        m_skillMgr.OPUseMultiAtkStart(multiAtk);
    }

    public override void Proto_Behit(HeroBeHitParam param)
    {
		// Remaining life is computed from CurLife before base.Proto_Behit runs. With CurLife 100
		// and a hit of 30 it is 70, so the hit reaction plays; with a hit of 100 it is 0, so only
		// the base handling applies.
		int setLife = heroData.CurLife - (int)param.hitInfo.life;
        base.Proto_Behit(param);
        if (!heroData.alive)
        {
            return;
        }

		if(setLife > 0)//扣血
		{
			modelUnit.Behit(param);
		}
    }

    public override void Proto_Crouch()
    {
        modelUnit.Crouch();
    }

    public override void Proto_Stand()
    {
        modelUnit.Stand();
    }

    public override void Proto_Die(HeroDieParam param)
    {
        base.Proto_Die(param);
        PlaySoundFx(ConfigManager.GetConfig<ConfigSSceneSound>().GetSound(heroData.heroCfgID, (int)ENHeroSound.FALL_DOWN), true);
        weaponMgr.Die();
        if (weaponMgr.curWeapon != null)
        {
            weaponMgr.curWeapon.modelUnitMgr.ShowBanding(false, -1);
        }

        // A hero shown in first view is first switched to third view, so the third-view unit plays
        // the death animation. The camera then moves into the death mode, fed with data describing
        // the death; with no killer, the origin stands in as the killer position.
        if (isFV)
        {
            SwitchTV();
            modelUnit.active = true; //只有死亡动画时才会激活人物模型
            modelUnit.Die(param);
            SceneCameraMode_HeroMainDie camCtrlFV = CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainDie>();
            Vector3 killerPos = param.killer == null ? Vector3.zero : param.killer.position;
            BattleCore.DeadPlayerData postweenargs = new BattleCore.DeadPlayerData
            {
                pos = param.diePos,
                face = face,
                killerPos = param.killerPos,
                killer = param.killer,
                model = heroModelCfg.ModelTV,
                isShowModel = true,
                isLoaded = false,
                animation = DeadAniHelper.DeadAnimationType(face, position, killerPos, param.dieInfo.part == 1, status.standOrCrouch),
                deadDisappearTime = 1
            };
            camCtrlFV.UpdateForLogic(postweenargs);
            CameraManager.singleton.CameraShake.Stop();
        }
        else
        {
            modelUnit.Die(param);
        }
    }

    public override void Proto_Revive(HeroReviveParam param)
    {
        base.Proto_Revive(param);
        // Base revive runs first, and in HeroServer it clears the playback queue; the default
        // weapon is selected afterwards.
        if (modelUnit == null)
        {
            return;
        }
        modelUnit.Revive();
        weaponMgr.SwitchDefaultWeapon();
    }

    #region skill

    internal override void Proto_UseSkill(toc_fight_use_skill e)
    {
        if (m_skillMgr != null)
        {
            m_skillMgr.OPUseSkill(e.skill_id, e.pos, e.target);
        }
    }

    internal override void Proto_ChantSkill(toc_fight_chant_skill e)
    {
        if (m_skillMgr != null)
        {
            m_skillMgr.OPChantSkill(e.skill_id);
        }
    }

    internal override void Proto_CancelSkill(toc_fight_cancel_skill e)
    {
        if (m_skillMgr != null)
        {
            m_skillMgr.OPCancelSkill(e.skill_id);
        }
    }

    #endregion


    protected override void PlayMoveOrStandAni(Vector3 targetPos, Vector3 prePos)
    {
        modelUnit.PlayMoveOrStandAni(targetPos, prePos);
    }

    protected override void PlayMoveAni(bool isMove)
    {
        modelUnit.PlayMoveAni(isMove);
    }

    internal override void Proto_WeaponMotion(toc_fight_weapon_motion e)
    {
        // A positive weapon_id addresses a weapon. Zero or a negative value is negated into a
        // skill id, so -12 targets skill 12, and that skill receives the pair bullet_id, motion.
        if (e.weapon_id > 0)
        {
            SWeaponBase weapon = weaponMgr.GetWeapon(e.weapon_id);
            if (weapon != null)
            {
                weapon.SetMotion(e.bullet_id, e.motion);
            }
        }
        else
        {
            SkillBase skill = skillMgr.GetSkill(e.weapon_id * -1);
            if (skill != null)
            {
                skill.SetMotion(new int[2] { e.bullet_id, e.motion },true);
            }
        }
       
    }

    internal override void Proto_AddMotion(toc_fight_add_motion a)
    {
        base.Proto_AddMotion(a);
        // The base handler stores the motion first. If the model is not loaded yet, the replay in
        // OnHeroModelUnitResLoaded applies it later.
        if (isModelLoaded)
        {
            DealMotion(a.motion, true);
        }
    }

    internal override void Proto_DelMotion(toc_fight_del_motion d)
    {
        // The motion is looked up from heroData before base.Proto_DelMotion runs, so the lookup
        // sees the data as it was when the message arrived.
        if (isModelLoaded)
        {
            DealMotion(heroData.GetMotionByID(d.id), false);
        }
        base.Proto_DelMotion(d);
    }

    /// <summary>
    /// Type 0 targets a weapon and needs at least three params: weapon id, motion key and value.
    /// Removal sends value 0, so [3, 7, 2] sets motion 7 of weapon 3 to 2 on add and to 0 on
    /// delete. Type 1 passes the whole array, whose first entry is the skill id, together with the
    /// add flag; other types are ignored.
    /// </summary>
    internal void DealMotion(p_motion_info motion, bool add)
    {
        if(motion == null)
        {
            return;
        }

        if (motion.type == 0)
        {
            if (motion.motion_params == null || motion.motion_params.Length < 3)
            {
                return;
            }

            SWeaponBase weapon = weaponMgr.GetWeapon(motion.motion_params[0]);
            if (weapon != null)
            {
                weapon.SetMotion(motion.motion_params[1], add ? motion.motion_params[2] : 0);
            }
        } 
        else if (motion.type == 1)
        {
            if (motion.motion_params == null || motion.motion_params.Length == 0)
            {
                return;
            }

            SkillBase skill = skillMgr.GetSkill(motion.motion_params[0]);
            if (skill != null)
            {
                skill.SetMotion(motion.motion_params, add);
            }
            else
            {
                Logger.Error("DealMotion skill not found, skillid:" + motion.motion_params[0]);
            }
        }        
    }

    #endregion

    public override void DealReflect(HeroBase hero)
    {
        base.DealReflect(hero);
        // Reflection happens only while the ReflectSkill action is swinging. The projectile goes
        // back to the attacker's center in third-view mode, and a first-view attacker also gets a
        // damage event located at this hero.
        ReflectSkill s = skillMgr.GetSkill<ReflectSkill>();
        if (s != null && s.action.status == EActionStatus.Swinging)
        {
            s.FireProjectile(this, hero.centerPos, EUnitViewMode.TV);
            if (hero.isFV)
            {
                GameDispatcher.Dispatch<Vector3, string>("player_be_damage", centerPos, "Reflect");
            }
        }         
    }

    internal override void Proto_ClearMotion(toc_fight_clear_motion dd)
    {
        base.Proto_ClearMotion(dd);
        // Weapon and skill motions are cleared after the base handler, each only if its manager
        // exists.
        if (weaponMgr != null)
        {
            weaponMgr.ClearMotion();
        }
        if (skillMgr != null)
        {
            skillMgr.ClearMotion();
        }        
    }
    
    public virtual void Stand()
    {

    }

    public virtual void Crouch()
    {
      
    }

    protected override string modelTV
    {
        get
        {
            // An empty name when no config is loaded makes ShowModelUnitTV and ShowModelUnitFV
            // skip.
            if (heroModelCfg == null)
            {
                return string.Empty;
            }
            return heroModelCfg.ModelTV;
        }
    }

    protected override string modelFV
    {
        get
        {
            if (heroModelCfg == null)
            {
                return string.Empty;
            }
            return heroModelCfg.ModelFV;
        }
    }
}
