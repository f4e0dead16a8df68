/*
 * Runs the dead-eye skill. Init attaches a WeaponUnitDeadEye to the hero's weapon in slot 1, and
 * creates the target-marker UI for the main hero or a spectator. While the skill is in its
 * swinging phase in first-person view, Update polls the weapon unit for targets at intervals of at
 * least 0.05 s and passes them to the UI. For the local player, MPUseSkill enters the view through
 * the bool overload of SetDeadEyeView, which locks firing and skills, slows looking and sends an
 * add-motion message; ending or dying undoes it. For other heroes, the int overload applies the
 * camera filter from the view mode that SetMotion stores.
 */
using UnityEngine;

/// <summary>
/// 天眼开启
/// </summary>
public class DeadEyeSkill : SkillBase
{
    /// <summary>
    /// Sizes the UI marker array and bounds the loop in SetTargets, so any target array passed
    /// there needs at least this many entries.
    /// </summary>
    public const int TargetCount = 6;
    private WeaponUnitDeadEye m_weaponUnit;
    private float m_timer = 0f;
    /// <summary>
    /// With 0.02 s frames the timer reads 0.02, then 0.04, then 0.06, so targets refresh on every
    /// third frame and the timer restarts at 0.
    /// </summary>
    private const float CHECK_TARGET_INTERVAL = 0.05f;

    #region ui相关
    DeadEyeSkillUI m_skillUI;
    #endregion

    HeroModelUnitCtrlMainMccree m_mainCtrl;

    /// <summary>
    /// 武器技能ID
    /// </summary>
    protected int WEAPON_SKILLID = 305;
    /// <summary>
    /// 麦克雷视角速度
    /// </summary>
    protected float MCCREE_LOOKSPEED = 0.2f;


    /// <summary>
    /// Binds a WeaponUnitDeadEye with WEAPON_SKILLID to the weapon in slot 1; if that slot is
    /// empty, Init logs and returns, and later calls skip the missing unit. The main hero gets the
    /// UI and returns early; a spectator also gets the UI, and each non-main hero applies its
    /// current view mode through SwitchView.
    /// </summary>
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {

        base.Init(skillID, hero, info);
        

        SWeaponBase weapon0 = m_hero.weaponMgr.GetWeapon(1);
        if (weapon0 == null)
        {
            Logger.Error("Hero curWeapon is null");
            return;
        }
        m_weaponUnit = new WeaponUnitDeadEye();
        m_weaponUnit.Init(weapon0, WEAPON_SKILLID, 4);
        weapon0.SetSpecialUnit(m_weaponUnit);

        if (m_hero.isHeroMain)
        {
            m_skillUI = new DeadEyeSkillUI();
            m_skillUI.Init("UI/SkillUI/DeadEyeSkillUI");

            // Null when the controller is not the Mccree type; SetDeadEyeView checks this before
            // changing look speed.
            m_mainCtrl = heroModelUnitCtrlMain as HeroModelUnitCtrlMainMccree;
            return;
        }
        else if (global::졶.WorldManager.singleton.IsWatch())
        {
            m_skillUI = new DeadEyeSkillUI();
            m_skillUI.Init("UI/SkillUI/DeadEyeSkillUI");
        }
        SwitchView();
    }

    public override void Update()
    {
        base.Update();
        // Only first-person heroes in the swinging phase poll for targets.
        if (m_hero != null && m_hero.isFV && action.status == EActionStatus.Swinging)
        {
            m_timer += Time.deltaTime;
            if (m_timer < CHECK_TARGET_INTERVAL) 
                return;
            if (m_weaponUnit != null && m_skillUI != null)
            {
                m_skillUI.SetTargets(m_weaponUnit.졊());
            }
            m_timer = 0;
        }
    }
    /// <summary>
    /// Ignored during back swing. Enters the local dead-eye view and sets the timer to
    /// float.MaxValue, so the next Update refreshes targets at once instead of after 0.05 s.
    /// </summary>
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        if (m_action.status == EActionStatus.BackSwinging)
            return;
        base.MPUseSkill(pos, target_ids);
        m_hero.weaponMgr.curWeapon.ReloadAmmoComplete(true);

        SetDeadEyeView(true);

        m_timer = float.MaxValue;
        if (m_weaponUnit != null)
        {
            m_weaponUnit.젬();
        }
        if (m_skillUI != null)
        {
            m_skillUI.Show(true);
        }
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);

        // Only a spectator reacts to another hero's cast, and the UI shows only when the watched
        // hero is in first-person view.
        if (global::졶.WorldManager.singleton.IsWatch())
        {
            m_timer = float.MaxValue;
            if (m_weaponUnit != null)
            {
                m_weaponUnit.젬();
            }
            if (m_skillUI != null)
            {
                m_skillUI.Show(m_hero.isFV);
            }
        }
    }

    protected override void OnBeginBackSwing()
    {
        base.OnBeginBackSwing();
        ShowUseSkill();
    }

    /// <summary>
    /// Skipped once the skill has been released or the hero is dead.
    /// </summary>
    void ShowUseSkill()
    {
        if (!m_released && m_weaponUnit != null && m_hero.heroData.alive)
        {
            m_weaponUnit.졾();
        }
    }
    public override void MPCancelSkill()
    {
        base.MPCancelSkill();
    }

    protected override void OnBreaked()
    {
        base.OnBreaked();
        // Only the main hero's unit gets this call; the animator trigger below is set for every
        // hero.
        if (m_hero.isHeroMain)
        {
            m_weaponUnit.젛();
        }

        m_hero.modelUnit.aniCtrl.SetTrigger("breakSkill");
    }

    /// <summary>
    /// For the main hero this leaves the view, undoing the fire and skill locks, look speed, filter
    /// and server motion set at cast.
    /// </summary>
    public override void OnDead()
    {
        base.OnDead();
        if (m_hero.isHeroMain)
        {
            SetDeadEyeView(false);
            if (m_skillUI != null) m_skillUI.Show(false);
        }
    }

    protected override void OnEnded()
    {
        base.OnEnded();
        if (m_hero.isHeroMain)
        {
            SetDeadEyeView(false);
            if (m_skillUI != null) m_skillUI.Show(false);
        }
    }

    /// <summary>
    /// The UI only exists for the main hero or a spectator, hence the null check.
    /// </summary>
    public override void Release()
    {
        base.Release();
        if (m_skillUI != null)
        {
            m_skillUI.Release();
        }
    }

    /// <summary>
    /// Reacts only to the model this skill tracks, reapplying the stored view mode once that model
    /// is loaded.
    /// </summary>
    internal override void OnModelResLoaded(HeroModelUnit viewModelUnit)
    {
        if (heroModelUnit != viewModelUnit)
        {
            return;
        }
        SetDeadEyeView(m_viweMode);
    }

    public override void SwitchView()
    {
        base.SwitchView();
        if (heroModelUnit.modelLoaded)
        {
            SetDeadEyeView(m_viweMode);
        }
    }
    /// <summary>
    /// View mode from the latest motion: the second motion parameter while the motion is added, 0
    /// after removal; 1 turns the view on.
    /// </summary>
    int m_viweMode;
    /// <summary>
    /// Motions with fewer than two parameters are ignored. The motion sent at cast carries
    /// {Skillid, 1}, so adding it yields mode 1 and removing it yields 0.
    /// </summary>
    public override void SetMotion(int[] motionParams, bool addOrRemove)
    {
        if (motionParams.Length < 2) return;      

        m_viweMode = addOrRemove ? motionParams[1] : 0;

        SetDeadEyeView(m_viweMode);
    }

    /// <summary>
    /// 开启天眼效果
    /// </summary>
    /// <param name="isDeadEye"></param>
    void SetDeadEyeView(int isDeadEye)
    {
        // Applies only to a live first-person hero that has a camera; in every other case the UI
        // is hidden.
        if (!released && !m_hero.released && m_hero.isFV && m_hero.fvCamera != null)
        {
            // Mode 1 fades the camera's saturation from 1 toward 0 over 0.3 s; any other mode
            // turns the filter off.
            if (isDeadEye == 1)
            {
                //相机滤镜
                m_hero.fvCamera.colorCorrectionCurves.saturation = 1;
                m_hero.fvCamera.colorCorrectionCurves.targetSaturation = 0f;
                m_hero.fvCamera.colorCorrectionCurves.duration = 0.3f;
                m_hero.fvCamera.colorCorrectionCurves.enabled = true;
            }
            else
            {
                m_hero.fvCamera.colorCorrectionCurves.enabled = false;
            }
            if (m_skillUI != null)
            {
                m_skillUI.Show(isDeadEye == 1);   
            }
        }
        else if (m_skillUI != null)
        {
            m_skillUI.Show(false);   
        }
    }
    /// <summary>
    /// Local player's view switch. Turning it on locks firing and skills, sets the speed flag, cuts
    /// look speed to MCCREE_LOOKSPEED and sends a 10 s motion to the server; turning it off
    /// reverses each step and deletes that motion.
    /// </summary>
    void SetDeadEyeView(bool isDeadEye)
    {
        if (isDeadEye)
        {
            m_heroMain.AddForbidFire();
            m_heroMain.AddForbidSkill();
            m_heroMain.m_speedModify = true;

            if (m_mainCtrl != null)
            {
                m_mainCtrl.lookAroundSpeedFactor = MCCREE_LOOKSPEED;
            }
            //相机滤镜
            if (m_heroMain.fvCamera != null)
            {
                m_heroMain.fvCamera.colorCorrectionCurves.saturation = 1;
                m_heroMain.fvCamera.colorCorrectionCurves.targetSaturation = 0f;
                m_heroMain.fvCamera.colorCorrectionCurves.duration = 0.3f;
                m_heroMain.fvCamera.colorCorrectionCurves.enabled = true;
            }

            // The motion id is this skill's hash code, so the delete message below names the same
            // motion.
            NetClient.Send(new tos_fight_add_motion()
            {
                motion = new p_motion_info
                {
                    id = GetHashCode(),
                    start_time = Time.realtimeSinceStartup,
                    end_time = Time.realtimeSinceStartup + 10f,
                    type = 1,
                    motion_params = new int[] { Skillid, 1 }

                }

            });
        }
        else
        {
            m_heroMain.DelForbidFire();
            m_heroMain.DelForbidSkill();
            m_heroMain.m_speedModify = false;

            if (m_mainCtrl != null)
            {
                m_mainCtrl.lookAroundSpeedFactor = 1f;
            }
            //相机滤镜
            if (m_heroMain.fvCamera != null)
            {
                m_heroMain.fvCamera.colorCorrectionCurves.enabled = false;
            }

            NetClient.Send(new tos_fight_del_motion()
            {
                id = GetHashCode()
            });
        }
    }
}
