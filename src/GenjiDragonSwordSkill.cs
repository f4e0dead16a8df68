/*
 * Runs a sword ultimate in two ways. For a HeroMainGenji, the base class phase hooks switch
 * weapons, block and unblock firing, and play effects. Each hook also sends a tos_fight_add_motion
 * tagged with stage 1, 2 or 3, and the skill ends with a tos_fight_del_motion; all of these use
 * GetHashCode() as the id. For any other hero, the same stages arrive as int arrays through
 * SetMotion, and the private OnStart/OnEnd methods replay them. Phase state is stored once per
 * view through the isFV-switched status property, so SwitchView and model loading can reapply the
 * last motion to whichever view is active.
 */
using UnityEngine;

internal class GenjiDragonSwordSkill : SkillBase
{
    /// <summary>
    /// Created only for the main hero or while WorldManager.singleton.IsWatch() is true; otherwise
    /// it stays null, so every use checks it first.
    /// </summary>
    private SwordSkillUI ui;

    /// <summary>
    /// startTime and endTime are set together when a cast starts; Update measures the countdown
    /// between them.
    /// </summary>
    private float startTime;

    private float endTime;

    /// <summary>
    /// Init overwrites this default with SwingTime plus CastTime from the skill info.
    /// </summary>
    private float time = 10;

    /// <summary>
    /// Last motion array taken by SetMotion, kept so that SwitchView and model loading can replay
    /// it. Index 1 is the stage (0 end, 1 cast, 2 swing, 3 back swing), and indices 2 and 3 feed
    /// OnStartCast.
    /// </summary>
    private int[] curMotion;

    /// <summary>
    /// Phase state is kept separately for each view, so the early-return guards in OnStart/OnEnd
    /// see only the state of the view being shown.
    /// </summary>
    private EActionStatus statusFV = EActionStatus.None;
    private EActionStatus statusSV = EActionStatus.None;
    EActionStatus status
    {
        get
        {
            return isFV ? statusFV : statusSV;
        }

        set
        {
            if (isFV)
                statusFV = value;
            else
                statusSV = value;
        }
    }


    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);

        // The main hero switches to weapon 3 and then to weapon 1, leaving weapon 1 current. A
        // watched remote hero gets a UI whose visibility SwitchView decides.
        if (m_hero.isHeroMain)
        {
            ui = new SwordSkillUI();
            ui.Init("UI/SkillUI/DragonSwordSkillUI");
            ui.Show(true);

            m_heroMain.weaponMgr.SwitchWeapon(3, true);
            m_heroMain.weaponMgr.SwitchWeapon(1, true);
        }
        else
        {
            if (global::졶.WorldManager.singleton.IsWatch())
            {
                ui = new SwordSkillUI();
                ui.Init("UI/SkillUI/DragonSwordSkillUI");

                SwitchView();
            }
        }

        m_hero.weaponMgr.PreInitAllWeapon();

        // Example: a CastTime of 2 and a SwingTime of 8 give a 10 second countdown.
        time = info.SwingTime + info.CastTime;
    }

    /// <summary>
    /// Does nothing for outside callers; the remote path reaches the base version through
    /// OnStartCast instead.
    /// </summary>
    public override void OPUseSkill(float[] extraInfo, int[] firendTargetList)
    {
    }

    protected override void OnBeginCast()
    {
        base.OnBeginCast();

        // Only a HeroMainGenji continues; other heroes are driven by SetMotion.
        if (!(m_hero is HeroMainGenji))
            return;

        m_heroMain.weaponMgr.SwitchWeapon(3, true);
        // Firing stays blocked through the cast until OnBeginSwing lifts it.
        m_heroMain.AddForbidFire();

        // The trailing zeros fill indices 2 and 3. Receivers run OnStartCast only when the array
        // has at least four values.
        tos_fight_add_motion addMotion = new tos_fight_add_motion();
        addMotion.motion = new p_motion_info
        {
            id = GetHashCode(),
            start_time = Time.realtimeSinceStartup,
            end_time = Time.realtimeSinceStartup + 20,
            type = 1,
            motion_params = new[] { Skillid, 1, 0, 0 }
        };
        NetClient.Send(addMotion);


        startTime = Time.realtimeSinceStartup;
        endTime = startTime + time;

        if (ui != null)
        {
            ui.SetFirstStageProgress(1, 10);
            ui.ShowFirstStage(true);
        }

        SWeaponBase weapon = m_hero.weaponMgr.GetWeapon(3);

        System.Action action = delegate ()
        {
            if (!m_hero.isEnemy)
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bajian"), true);
            else
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bajian_enemy"), true);
        };

        // If the weapon model is still loading, the effect waits for it. The callback drops the
        // effect if the skill was released or has left Casting by then, so a late load cannot
        // start the cast effect during a later phase.
        if (weapon.modelUnitMgr.modelLoaded)
            action();
        else
            weapon.modelUnitMgr.AddResLoadedCallBack(delegate (WeaponModelUnit obj)
            {
                if (released)
                    return;

                if (m_action.status != EActionStatus.Casting)
                    return;

                action();
            });
    }

    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();

        if (!(m_hero is HeroMainGenji))
            return;

        // Lifts the block added in OnBeginCast. The isSwingingExSword flag set next is read by
        // ReflectSkill to choose weapon 3 over weapon 1 when it ends.
        m_heroMain.DelForbidFire();

        (m_hero as HeroMainGenji).isSwingingExSword = true;

        tos_fight_add_motion addMotion = new tos_fight_add_motion();
        addMotion.motion = new p_motion_info
        {
            id = GetHashCode(),
            start_time = Time.realtimeSinceStartup,
            end_time = Time.realtimeSinceStartup + 20,
            type = 1,
            motion_params = new[] { Skillid, 2 }
        };
        NetClient.Send(addMotion);

        SWeaponBase weapon = m_hero.weaponMgr.GetWeapon(3);

        // The cast effect gets false and the swing effect gets true; OnEnded later passes false
        // for the swing effect.
        System.Action action = delegate ()
        {
            if (!m_hero.isEnemy)
            {
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bajian"), false);
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu"), true);
            }
            else
            {
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bajian_enemy"), false);
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu_enemy"), true);
            }
        };

        if (weapon.modelUnitMgr.modelLoaded)
            action();
        else
            weapon.modelUnitMgr.AddResLoadedCallBack(delegate (WeaponModelUnit obj)
            {
                if (released)
                    return;

                if (m_action.status != EActionStatus.Swinging)
                    return;

                // After a late load, the sword animator flag is set again before the effects play.
                m_hero.modelUnit.aniCtrl.SetBool("sword", true);
                action();
            });

        m_hero.modelUnit.aniCtrl.SetBool("sword", true);
    }

    protected override void OnBeginBackSwing()
    {
        base.OnBeginBackSwing();

        if (!(m_hero is HeroMainGenji))
            return;

        if (ui != null)
            ui.ShowFirstStage(false);

        if (m_hero is HeroMainGenji)
        {
            // Firing is blocked again only while weapon 3 is still current; OnEnded switches away
            // and unblocks it.
            if (m_heroMain.weaponMgr.curWeapon.id == 3)
                m_heroMain.AddForbidFire();

            // ultimate2 is skipped while the R or Q flag is set; ReflectSkill sets isR_Start
            // during its own cast.
            if (!(m_hero as HeroMainGenji).isR_Start &&
                !(m_hero as HeroMainGenji).isQ_Start)
                m_hero.modelUnit.aniCtrl.PlayAni("ultimate2", -1, 0f);

            tos_fight_add_motion addMotion = new tos_fight_add_motion();
            addMotion.motion = new p_motion_info
            {
                id = GetHashCode(),
                start_time = Time.realtimeSinceStartup,
                end_time = Time.realtimeSinceStartup + 20,
                type = 1,
                motion_params = new[] { Skillid, 3 }
            };
            NetClient.Send(addMotion);
        }

    }

    protected override void OnEnded()
    {
        base.OnEnded();

        if (!(m_hero is HeroMainGenji))
            return;

        // With R or Q active, the hero moves to weapon 2 and keeps the sword animator flag;
        // otherwise it returns to weapon 1 and the flag is cleared. The weapon switch happens only
        // while weapon 3 is current.
        var isSwitchGun = (m_heroMain as HeroMainGenji).isQ_Start || (m_heroMain as HeroMainGenji).isR_Start;

        if (m_hero.weaponMgr.curWeapon.id == 3)
        {
            if (isSwitchGun)
            {
                m_heroMain.weaponMgr.SwitchWeapon(2, true);
                m_heroMain.DelForbidFire();
            }
            else
            {
                m_heroMain.weaponMgr.SwitchWeapon(1, true);
                m_heroMain.DelForbidFire();
            }
        }

        (m_hero as HeroMainGenji).isSwingingExSword = false;
        m_hero.modelUnit.aniCtrl.SetBool("sword", isSwitchGun);

        // Uses the same GetHashCode id as the add motions, so receivers get the removal path of
        // SetMotion.
        tos_fight_del_motion delMotion = new tos_fight_del_motion();
        delMotion.id = GetHashCode();
        NetClient.Send(delMotion);

        // Read after the switch above, so the effect calls target the weapon that is now current,
        // which need not be weapon 3.
        SWeaponBase weapon = m_hero.weaponMgr.curWeapon;

        System.Action action = delegate ()
        {
            if (!m_hero.isEnemy)
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu"), false);
            else
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu_enemy"), false);
        };

        if (weapon.modelUnitMgr.modelLoaded)
            action();
        else
            weapon.modelUnitMgr.AddResLoadedCallBack(delegate (WeaponModelUnit obj)
            {
                if (released)
                    return;

                if (m_action.status != EActionStatus.None)
                    return;

                action();
            });

        if (ui != null)
            ui.ShowFirstStage(false);
    }

    /// <summary>
    /// Replays stage 1 for a remote hero. The guard turns repeated cast motions into no-ops for the
    /// current view. The two floats come from motion indices 2 and 3.
    /// </summary>
    void OnStartCast(float pRange, float pHeight)
    {
        if (status == EActionStatus.Casting)
            return;

        if (m_hero.weaponMgr.curWeapon.id != 3)
            m_hero.weaponMgr.SwitchWeaponForce(3);

        // The genjidragon animator flag is set only when isFV is false, and OnEnd clears it under
        // the same condition.
        if (!isFV)
            m_hero.modelUnit.aniCtrl.SetBool("genjidragon", true);

        startTime = Time.realtimeSinceStartup;
        endTime = startTime + time;

        if (ui != null)
        {
            ui.SetFirstStageProgress(1, 10);
            ui.ShowFirstStage(true);
        }

        SWeaponBase weapon = m_hero.weaponMgr.GetWeapon(3);

        System.Action action = delegate ()
        {
            if (!m_hero.isEnemy)
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bajian"), true);
            else
            {
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bajian_enemy"), true);
            }
        };

        if (weapon.modelUnitMgr.modelLoaded)
            action();
        else
            weapon.modelUnitMgr.AddResLoadedCallBack(delegate (WeaponModelUnit obj)
            {
                if (released)
                    return;

                if (status != EActionStatus.Casting)
                    return;

                action();
            });

        // Status is set after any deferred effect is queued; the callback reads status later, so
        // by then it sees Casting.
        status = EActionStatus.Casting;

        // Starts the base skill flow that the public OPUseSkill override skips.
        base.OPUseSkill(null, null);
    }

    void OnStartSwing()
    {
        if (status == EActionStatus.Swinging)
            return;

        // ReflectSkill reads this flag on a HeroOtherGenji when back swing and end are replayed.
        if (m_hero is HeroOtherGenji)
            (m_hero as HeroOtherGenji).isSwingingExSword = true;

        SWeaponBase weapon = m_hero.weaponMgr.GetWeapon(3);

        System.Action action = delegate ()
        {
            if (!m_hero.isEnemy)
            {
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bajian"), false);
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu"), true);
            }
            else
            {
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bajian_enemy"), false);
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu_enemy"), true);
            }
        };

        if (weapon.modelUnitMgr.modelLoaded)
            action();
        else
            weapon.modelUnitMgr.AddResLoadedCallBack(delegate (WeaponModelUnit obj)
            {
                if (released)
                    return;

                if (status != EActionStatus.Swinging)
                    return;

                action();
            });

        m_hero.modelUnit.aniCtrl.SetBool("sword", true);

        // The deferred swing effect plays only if status is still Swinging when the model finishes
        // loading.
        status = EActionStatus.Swinging;
    }

    void OnStartBackSwing()
    {
        if (status == EActionStatus.BackSwinging)
            return;

        if (ui != null)
            ui.ShowFirstStage(false);

        // Mirrors OnBeginBackSwing: ultimate2 plays only when neither the R nor the Q flag is set.
        if (m_hero is HeroOtherGenji)
            if (!(m_hero as HeroOtherGenji).isR_Start &&
                !(m_hero as HeroOtherGenji).isQ_Start)
                m_hero.modelUnit.aniCtrl.PlayAni("ultimate2", -1, 0f);

        status = EActionStatus.BackSwinging;
    }

    void OnEnd()
    {
        if (status == EActionStatus.None)
            return;

        // Mirrors OnEnded, but forces the weapon switch whatever weapon is current: weapon 2 when
        // R or Q is set, weapon 1 otherwise. Coming from BackSwinging also calls Switch(true) on
        // the new weapon.
        if (m_hero is HeroOtherGenji)
        {
            bool isSwitchToR = (m_hero as HeroOtherGenji).isR_Start || (m_hero as HeroOtherGenji).isQ_Start;

            if (isSwitchToR)
                m_hero.weaponMgr.SwitchWeaponForce(2);
            else
                m_hero.weaponMgr.SwitchWeaponForce(1);

            (m_hero as HeroOtherGenji).isSwingingExSword = false;
            m_hero.modelUnit.aniCtrl.SetBool("sword", isSwitchToR);

            if (status == EActionStatus.BackSwinging)
                m_hero.weaponMgr.curWeapon.Switch(true);
        }

        if (!isFV)
            m_hero.modelUnit.aniCtrl.SetBool("genjidragon", false);

        // Read after the forced switch, so the effect targets the new current weapon.
        SWeaponBase weapon = m_hero.weaponMgr.curWeapon;

        System.Action action = delegate ()
        {
            if (!m_hero.isEnemy)
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu"), false);
            else
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu_enemy"), false);
        };

        if (weapon.modelUnitMgr.modelLoaded)
            action();
        else
            weapon.modelUnitMgr.AddResLoadedCallBack(delegate (WeaponModelUnit obj)
            {
                if (released)
                    return;

                if (status != EActionStatus.None)
                    return;

                action();
            });

        if (ui != null)
            ui.ShowFirstStage(false);

        // Set last; the deferred effect callback checks for None, so it can still run after this
        // method returns.
        status = EActionStatus.None;
    }

    protected override void OnBreaked()
    {
        base.OnBreaked();

        // Clears the sword-swing flag on either hero type, so ReflectSkill no longer returns to
        // weapon 3.
        if (m_hero is HeroMainGenji)
            (m_hero as HeroMainGenji).isSwingingExSword = false;
        else
            if (m_hero is HeroOtherGenji)
            (m_hero as HeroOtherGenji).isSwingingExSword = false;
    }

    public override void Release()
    {
        base.Release();

        // Only the main hero ends the skill here; for a remote hero the UI is released without
        // that call.
        if (m_hero.isHeroMain)
            EndSkill();

        if (ui != null)
        {
            ui.Release();
        }
    }

    public override void Update()
    {
        base.Update();


        // Example: with time 10 and 4 seconds since the start, progress is 1 - 4/10 = 0.6 and the
        // number shown is FloorToInt(6) = 6. After endTime, both values drop to 0.
        if (Time.realtimeSinceStartup < endTime)
        {
            if (ui != null)
            {
                ui.SetFirstStageProgress(1 - (Time.realtimeSinceStartup - startTime) / time,
                    Mathf.FloorToInt(endTime - Time.realtimeSinceStartup));
            }
        }
        else
        {
            if (ui != null)
                ui.SetFirstStageProgress(0, 0);
        }
    }

    public override void SetMotion(int[] values, bool addOrRemove)
    {
        // Arrays shorter than two values are ignored, and the previous curMotion is kept.
        if (values.Length < 2)
            return;

        // A removal becomes stage 0 so that the replay ends the skill. This writes into the
        // caller's array, which is then stored.
        if (!addOrRemove)
            values[1] = 0;

        curMotion = values;

        SetMotion(curMotion);
    }

    void SetMotion(int[] values)
    {
        if (curMotion == null||curMotion.Length<2)
            return;

        // Nothing is applied until the hero model loads; OnModelResLoaded then calls SwitchView,
        // which replays curMotion. Stage values outside 0 to 3 do nothing.
        if (!m_hero.modelUnit.modelLoaded)
            return;

        switch (values[1])
		{
			case 0:
				{
					OnEnd();
				}
				break;
			case 1:
				{
                    // A stage 1 array with fewer than four values starts no cast. The ints are
                    // widened to float for range and height.
                    if(values.Length>=4)
                        OnStartCast(values[2], values[3]);
				}
				break;
			case 2:
				{
					OnStartSwing();
				}
				break;
			case 3:
				{
					OnStartBackSwing();
				}
				break;
		}
    }

    public override void SwitchView()
    {
        base.SwitchView();

        // The UI is visible only while the hero is in the isFV view. The replay below then applies
        // curMotion to the now active view's status.
        if (ui != null)
            ui.Show(m_hero.isFV);

        SetMotion(curMotion);
    }

    internal override void OnModelResLoaded(HeroModelUnit heroModelUnit)
    {
        // Load events for other model units are ignored.
        if (this.heroModelUnit != heroModelUnit)
            return;

        SwitchView();
    }
}
