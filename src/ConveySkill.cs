/*
 * Runs a teleport-style skill in four phases, for either the local hero or a remote one. On cast
 * it plays a jump-start action. For the local hero it also switches to the third-person model with
 * zero gravity and locks controls, and after 0.2 s it places a pooled field effect. During the
 * swing the hero's model and weapon are hidden and the effect follows the ground under the hero on
 * each update. The local hero's height follows camera pitch, or sits under the ceiling in high
 * mode. Back swing snaps the local hero to the ground, restores the model and, after 0.3 s,
 * returns to first person with normal gravity; OnEnded, Release and ClearState undo what is left.
 */
using UnityEngine;

public class ConveySkill : SkillBase
{
    /// <summary>
    /// Set in Init only for the main hero; UpdateSwing, OnEnded and Release test whether it is null
    /// to pick the local-hero path.
    /// </summary>
    HeroModelUnitMainReaper mainUnit;
    HeroModelUnitOther otherUnit;

    /// <summary>
    /// Field effect fetched once from SEffectManager and reused on later casts until Release drops
    /// it.
    /// </summary>
    SEffect eff;
    /// <summary>
    /// Height cap above the ground, in world units, for normal (not high) mode in UpdateSwing.
    /// </summary>
    private float delting = 5;
    ConveySkillUI ui;
    /// <summary>
    /// Toggled by the Skill5 mouse button during the swing; reset in OnEnded and Release.
    /// </summary>
    public bool isHigh;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);

        // Only the main hero gets the UI and the reaper model unit; other heroes only get
        // otherUnit.
        if (m_hero.isHeroMain)
        {
            mainUnit = heroModelUnit as HeroModelUnitMainReaper;
            ui = new ConveySkillUI();
            ui.Init("UI/SkillUI/ConveySkillUI");
            ui.SkillIcon = SkillInfo.SkillIcon;
        }
        else
        {
            otherUnit = heroModelUnit as HeroModelUnitOther;
        }
    }

    protected override void OnBeginCast()
    {
        base.OnBeginCast();

        ShowEffect();
        // The local hero locks controls and skips the collider change below; OnBeginSwing releases
        // the lock.
        if (m_heroMain != null)
        {
            HeroMainForbidControl(true);
            return;
        }
        // Remote heroes seen in first-person view keep their collider.
        if (!m_hero.isFV)
        {
            m_hero.modelUnit.HideCollider = true;
        }
    }

    /// <summary>
    /// Calls pair up across phases. Cast adds all four; swing removes all four and re-adds jump;
    /// back swing removes jump and adds all four; OnEnded removes all four. Over a full cast, each
    /// Add is matched by one Del.
    /// </summary>
    private void HeroMainForbidControl(bool forbid)
    {
        if (forbid)
        {
            m_heroMain.AddForbidMove();
            m_heroMain.AddForbidJump();
            m_heroMain.AddForbidSkill();
            m_heroMain.AddForbidLookLeftRight();
        }
        else
        {
            m_heroMain.DelForbidMove();
            m_heroMain.DelForbidJump();
            m_heroMain.DelForbidSkill();
            m_heroMain.DelForbidLookLeftRight();
        }
    }

    #region Effect
    void DoEffect()
    {
        if (eff == null)
        {
            // Created only the first time; later casts reuse it and only move it to the hero.
            eff = SEffectManager.singleton.GetEffect<SEffect>("biotic_field");
            eff.Init(null, mainUnit.position, Space.World);
        }
        if (eff.transform != null)
        {
            eff.transform.position = mainUnit.position;
        }
        eff.Play();
    }
    void DoEffect_other()
    {
        if (eff == null)
        {
            eff = SEffectManager.singleton.GetEffect<SEffect>("biotic_field");
            // Unlike DoEffect, the position is set only when the effect is created; afterwards
            // UpdateSwing moves it to the ground.
            eff.Init(null, m_hero.modelUnit.transform.position, Space.World);
        }
        eff.Play();
    }
    void ShowEffect()
    {
        if (m_heroMain != null)
        {
            if (mainUnit != null)
            {
                // With no third-person model there is nothing to animate, so the whole cast setup
                // is skipped, effect included.
                if (mainUnit.heroModelTv == null)
                    return;
                if (!mainUnit.heroModelTv.isLoaded)
                {
                    // While the model is still loading, ShowEffect re-runs itself from the load
                    // callback, so setup and effect start once the model is ready.
                    mainUnit.heroModelTv.AddLoadResCallBack(ShowEffect);
                    return;
                }
            }
            var clip = SkillInfo.SkillAction;

            m_heroMain.weaponMgr.StopAni();
            mainUnit.SwitchTV();
            // Gravity is zeroed so that SetPosNow in UpdateSwing holds the hero's height;
            // FvDoEffect and ClearState restore the configured gravity.
            mainUnit.gravity.SetGravity(0);
            mainUnit.heroModelTv.PlayAction("jumpStart", "", true);
            mainUnit.SetFvCamActive(false);
            CameraManager.singleton.cameraCtrl.SwitchMode<ET.Client.SceneCameraMode_HeroMain>();

            // The effect starts 0.2 s after the jump-start action begins.
            TimerManager.SetTimeOut(0.2f, DoEffect);
        }
        else
        {
            if (m_hero != null && m_hero.modelUnit != null && m_hero.modelUnit.modelLoaded)
            {
                // Stops the weapon animation only when this hero is seen in first person, or is
                // the watched hero under the hero-main camera mode.
                if (m_hero.isFV|| (WatchManager.singleton.watchHero == m_hero && CameraManager.singleton.cameraCtrl.curMode is ET.Client.SceneCameraMode_HeroMain))
                {
                    (m_hero as HeroOther).weaponMgr.StopAni();
                }
                m_hero.modelUnit.aniCtrl.Play("jumpStart");
                TimerManager.SetTimeOut(0.2f, DoEffect_other);
            }
        }
    }
    #endregion

    /// <summary>
    /// 开始挥舞
    /// </summary>
    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();
        if (m_heroMain != null)
        {
            if (mainUnit != null && mainUnit.heroModelTv != null)
            {
                // Hides the third-person model and the current weapon for the swing; HideEffect
                // and OnEnded show them again.
                mainUnit.heroModelTv.Visible = false;
                m_hero.weaponMgr.curWeapon.modelUnitMgr.SetActive(false);
            }
            // Releases the cast lock but keeps jump forbidden for the whole swing.
            HeroMainForbidControl(false);
            m_heroMain.AddForbidJump();
            m_heroMain.m_speedModify = true;
            if (ui != null)
                ui.Show(true);
        }
        else
        {
            // Models that have not finished loading are left as they are.
            if (m_hero != null && m_hero.modelUnit != null && m_hero.modelUnit.modelLoaded)
            {
                if (m_hero.isFV || (WatchManager.singleton.watchHero == m_hero && CameraManager.singleton.cameraCtrl.curMode is ET.Client.SceneCameraMode_HeroMain))
                {
                    m_hero.modelUnit.Visible = false;
                    m_hero.weaponMgr.curWeapon.modelUnitMgr.SetActive(false);
                }
                else
                {
                    m_hero.modelUnit.Visible = false;
                    m_hero.weaponMgr.curWeapon.modelUnitMgr.SetActive(false);
                }
            }
        }
    }

    protected override void UpdateSwing()
    {
        base.UpdateSwing();
        // Only the main hero reads input; each press flips between high and normal mode.
        if ( mainUnit!=null&&InputController.GetMouseButtonDown((int)SGameSetting.KeyCode_Skill5))
        {
            isHigh = !isHigh;
            if (isHigh)
            {
                // High mode turns the view with LookRotate(90, 0) and locks up/down look until the
                // mode is toggled off or OnEnded runs.
                mainUnit.LookRotate(90, 0);
                mainUnit.hero.AddForbidLookUpDown();
            }
            else
            {
                mainUnit.hero.DelForbidLookUpDown();
            }
        }
        // The ground point under m_hero is taken on every update; the effect is also moved to it
        // at the end.
        var groundPos = GetGroundPos(m_hero.position);

        if (mainUnit != null)
        {
            if (isHigh)
            {
                Logger.Log(mainUnit.position.x + "__" + mainUnit.position.y + "__" + mainUnit.position.z);
                // When the camera pitch value is above 90, the height is left unchanged for this
                // update.
                if(CameraManager.singleton.localAngleSlot.x <= 90)
                {
                    float topHeight = GetTopPos(mainUnit.position);
                    // Hangs the hero one stand height below the ceiling. Example: ceiling 12,
                    // StandHeight 2, ground 3 gives 10. A miss in GetTopPos returns 0, giving -2,
                    // which the floor below raises to 3.3.
                    float posY = topHeight - m_hero.heroCfg.StandHeight;
                    posY = Mathf.Max(posY, groundPos.y + 0.3f);
                    Logger.Log("angleX={2},topHeight= {0},posY={1}",topHeight,posY, CameraManager.singleton.localAngleSlot.x);
                    mainUnit.SetPosNow(new Vector3(mainUnit.position.x, posY, mainUnit.position.z));
                    Logger.Log("## "+mainUnit.position.x + "__" + mainUnit.position.y + "__" + mainUnit.position.z);
                }
            }
            else
            {
                Logger.Log(mainUnit.position.x+ "__" + mainUnit.position.y + "__" + mainUnit.position.z);
                if (CameraManager.singleton.localAngleSlot.x <= 90)
                {
                    // Height scales linearly with pitch, between the ground and a ceiling capped
                    // at delting above the ground. Example: ground 10, ceiling 20, StandHeight
                    // 1.5, pitch 45 gives top = min(15, 20) = 15 and posY = (15 − 1.5 − 10) × 45 /
                    // 90 + 10 = 11.75. At pitch 0 it gives 10, which the floor raises to 10.3.
                    var topHeight = Mathf.Min(groundPos.y + delting, GetTopPos(mainUnit.position));
                    var posY = (topHeight - m_hero.heroCfg.StandHeight - groundPos.y) * CameraManager.singleton.localAngleSlot.x / 90 + groundPos.y;
                    posY = Mathf.Max(posY, groundPos.y + 0.3f);
                    Logger.Log("angleX={2},topHeight= {0},posY={1}", topHeight, posY, CameraManager.singleton.localAngleSlot.x);
                    mainUnit.SetPosNow(new Vector3(mainUnit.position.x, posY, mainUnit.position.z));
                    Logger.Log("## " + mainUnit.position.x + "__" + mainUnit.position.y + "__" + mainUnit.position.z);
                }
            }
        }

        if (eff != null)
        {
            // Keeps the effect on the ground under the hero, not at the hero's raised height.
            eff.transform.position = groundPos;
        }

        
    }

    /// <summary>
    /// Sphere-casts a ball of radius 0.3 downward, starting 0.3 above the position and reaching up
    /// to 100 units, against ground and water layers.
    /// </summary>
    public static Vector3 GetGroundPos(Vector3 position)
    {
        float radius = 0.3f;
        var hitPos = position + Vector3.up * radius;
        RaycastHit hitInfo;
        if (Physics.SphereCast(hitPos, radius, Vector3.down, out hitInfo, 100, MapLayerMask.groundMask | SGameSetting.LAYER_MASK_WATER))
        {
            //根据地面hit.point到带有水面位置进行调整点的位置!!!
            if (hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Water"))
            {
                // Water hits are clamped to a floor of -5 or lifted by 1. For example, a hit at y
                // −8 gives −5, and a hit at y −2 gives −1.
                if (hitInfo.point.y < -5)
                {
                    return new Vector3(hitInfo.point.x, -5f, hitInfo.point.z);
                }
                return hitInfo.point +new Vector3(0,1,0);
            }
            return hitInfo.point;
        }
        // On a miss the error is logged and the input position itself is returned.
        Logger.Error("死神传送没有取到地面坐标 pos x=" + position.x + " y=" + position.y + " z=" + position.z);
        return position;
    }

    /// <summary>
    /// Sphere-casts upward from pos against ground layers only and returns the hit height. If
    /// nothing is within 100 units, it logs and returns 0.
    /// </summary>
    private float GetTopPos(Vector3 pos)
    {
        float radius = 0.3f;
        var hitPos = pos;
        RaycastHit hitInfo;
        if (Physics.SphereCast(hitPos, radius, Vector3.up, out hitInfo, 100, MapLayerMask.groundMask))
        {
            return hitInfo.point.y;
        }
        Logger.Error("死神传送没有取到顶部坐标 pos x=" + pos.x + " y=" + pos.y + " z=" + pos.z);
        return 0;
    }

    protected override void OnBeginBackSwing()
    {
        base.OnBeginBackSwing();
        
        HideEffect();
        if (m_heroMain != null)
        {
            // Drops the hero onto the ground under it before the locks are put back for the back
            // swing.
            var groundPos = GetGroundPos(mainUnit.position);
            Logger.Log("OnBeginBackSwing ___________  groundPos x={0},y={1},z={2}", groundPos.x, groundPos.y, groundPos.z);
            mainUnit.SetPosNow(groundPos);
            // Removes the swing-time jump lock; HeroMainForbidControl then adds all four locks
            // again until OnEnded.
            m_heroMain.DelForbidJump();
            HeroMainForbidControl(true);
        }
    }

    #region HideEffect
    /// <summary>
    /// Runs 0.3 s after the jump-end action and undoes the zero gravity and third-person view set
    /// up in ShowEffect.
    /// </summary>
    void FvDoEffect()
    {
        mainUnit.SwitchFVDelay();
        mainUnit.gravity.SetGravity(m_hero.heroCfg.Gravity);
    }
    private void HideEffect()
    {
        if(m_heroMain!=null)
        {
            if (mainUnit != null && mainUnit.heroModelTv != null && mainUnit.heroModelTv.isLoaded)
            {
                // A dead main hero returns here, before any of the restores below, including
                // stopping the effect and hiding the UI.
                if (m_heroMain.heroData.alive == false)
                {
                    return;
                }
                m_hero.weaponMgr.curWeapon.modelUnitMgr.SetActive(true);
                mainUnit.heroModelTv.Visible = true;
                mainUnit.heroModelTv.PlayAction("jumpEnd", "", true);
                TimerManager.SetTimeOut(0.3f, FvDoEffect);
            }
            m_heroMain.m_speedModify = false;
        }
        else
        {
            if (m_hero != null && m_hero.modelUnit != null)
            {
                // The watched hero under the hero-main camera mode gets its weapon and jump-end
                // action back, but its model stays hidden. Other remote heroes not in first person
                // get model, collider and weapon back.
                if (WatchManager.singleton.watchHero == m_hero && CameraManager.singleton.cameraCtrl.curMode is ET.Client.SceneCameraMode_HeroMain)
                {
                    m_hero.weaponMgr.curWeapon.modelUnitMgr.SetActive(true);
                    m_hero.modelUnit.aniCtrl.Play("jumpEnd");
                    TimerManager.SetTimeOut(0.3f, offOtherViedo);
                }
                else if (!m_hero.isFV)
                {
                    m_hero.modelUnit.Visible = true;
                    m_hero.modelUnit.HideCollider = false;
                    m_hero.weaponMgr.curWeapon.modelUnitMgr.SetActive(true);
                    m_hero.modelUnit.aniCtrl.Play("jumpEnd");
                }
            }
        }
        
        // Only stops the effect; it stays cached in eff for the next cast and is freed in Release.
        if (eff != null)
        {
            eff.Stop(false);
        }
        if (ui != null)
            ui.Show(false);
    }

    
    #endregion

    #region OtherEffect
    static void offOtherViedo()
    {
    }
    #endregion

    protected override void OnEnded()
    {
        base.OnEnded();
        if (mainUnit != null)
        {
            HeroMainForbidControl(false);
            // Up/down look is unlocked only if high mode locked it.
            if (isHigh)
            {
                mainUnit.hero.DelForbidLookUpDown();
            }
            isHigh = false;

            mainUnit.heroModelTv.Visible = true;
            m_heroMain.m_speedModify = false;
        }
        else
        {
            // Restores, for a remote hero, what OnBeginCast and OnBeginSwing hid.
            m_hero.modelUnit.Visible = true;
            if (!m_hero.isFV)
            {
                m_hero.modelUnit.HideCollider = false;
            }
            m_hero.weaponMgr.curWeapon.modelUnitMgr.SetActive(true);
        }
        if (ui != null)
            ui.Show(false);
    }

    public override void Release()
    {
        // Released and nulled so the next DoEffect fetches a fresh effect.
        if (eff != null)
        {
            eff.Release();
            eff = null;
        }
        if (mainUnit != null)
        {
            isHigh = false;
            if (mainUnit.heroModelTv != null)
            {
                mainUnit.heroModelTv.Visible = true;
            }
        }
        else
        {
            if (m_hero != null && m_hero.modelUnit != null)
            {
                m_hero.modelUnit.Visible = true;
            }
            m_hero.weaponMgr.curWeapon.modelUnitMgr.SetActive(true);
        }

        // The UI is released after the base release.
        base.Release();
        if (ui != null)
            ui.Release();
    }

    public override void ClearState()
    {
        base.ClearState();
        if (eff != null)
        {
            eff.Stop(false);
        }
        // If the skill is cleared while still in third-person view, it does what FvDoEffect would:
        // back to first person with the configured gravity.
        if (mainUnit != null && mainUnit.viewMode == EUnitViewMode.TV)
        {
            mainUnit.SwitchFVDelay();
            mainUnit.gravity.SetGravity(m_hero.heroCfg.Gravity);
        }
        if (ui != null)
            ui.Show(false);
    }
}
