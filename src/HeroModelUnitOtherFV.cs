/*
 * Drives the first-person-view model of a remote hero. SetGO wires tweeners, the
 * CharacterController, a camera slot and collected materials. Each Update eases the animator's
 * move-direction blend toward targets set by PlayMoveOrStandAni and eases the camera pitch toward
 * targets set by SetPitchAngle; SetPitchNow snaps both pitch values at once. Update also picks the
 * camera walk or idle clip and lowers a dead body to the ground. Instant position or rotation sets
 * disable the matching tweener. Die hands a dead-player description to the death camera mode, and
 * Revive restores the animator and active state.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroModelUnitOtherFV : HeroModelUnitOther
{
    /// <summary>
    /// Starts true and is set true again by Die; while it or m_lastIsJump is true, UpdateHorizAngle
    /// leaves the turn animation alone.
    /// </summary>
    protected bool m_lastIsMove = true;

    /// <summary>
    /// Yaw in degrees that UpdateHorizAngle measures turns against; refreshed in SetGO, in Jump and
    /// whenever a turn of 90 degrees or more fires a turn trigger.
    /// </summary>
    protected float m_lastHorizAngle;
    /// <summary>
    /// True from Jump until JumpFinished, suppressing turn detection while airborne.
    /// </summary>
    protected bool m_lastIsJump;

    private CharacterController chaCtrl;
    /// <summary>
    /// Current animator blend values, eased each frame toward the two targets below.
    /// </summary>
    private float m_curDirForwardBack;
    private float m_curDirLeftRight;
    /// <summary>
    /// Targets of -1, 0 or 1 written by PlayMoveOrStandAni from the direction of movement.
    /// </summary>
    private float m_targetDirForwardBack;
    private float m_targetDirLeftRight;
    /// <summary>
    /// Pitch currently applied to the scene camera target's local X rotation.
    /// </summary>
    private float m_curPitch;
    /// <summary>
    /// Pitch that UpdateFvPitch eases toward; SetPitchNow writes it together with m_curPitch so no
    /// easing follows.
    /// </summary>
    private float m_targetPitch;

    /// <summary>
    /// realtimeSinceStartup of the last hit animation, used by Behit to space hit reactions apart.
    /// </summary>
    protected float m_LastHitTime;
    /// <summary>
    /// Materials from every renderer met in SetGOVisitChild; SetXRayColor and SetMatAlpha write
    /// their properties.
    /// </summary>
    List<Material> allMats = new List<Material>();

    /// <summary>
    /// Ground point under the hero captured in Die; UpdateDiePos lowers the body until it reaches
    /// this height.
    /// </summary>
    protected Vector3 dieGroundPos;

    protected override void InitMgr(HeroModelUnitInitParam param)
    {
        base.InitMgr(param);

        // InitFVCamera builds the camera only when m_viewMode is FV.
        m_viewMode = EUnitViewMode.FV;
        m_status = new HeroStatusOther();
        InitCtrl();
    }

    protected override void InitCtrl()
    {
        // heroCtrl reads this back with an as-cast, which yields null for a controller not derived
        // from HeroModelUnitCtrlOtherFV.
        m_heroCtrl = 
            new HeroModelUnitCtrlOtherFV();
        m_heroCtrl.Init(hero, this);
    }

    protected override void AddOrRemoveEventListeners(bool val)
    {
        base.AddOrRemoveEventListeners(val);
    }

    public override void Release()
    {
        base.Release();

        // fvCamera exists only if InitFVCamera ran in FV mode.
        if (fvCamera != null)
        {
            fvCamera.Release();
        }
    }

    protected override void SetGO(GameObject go)
    {
        base.SetGO(go);

        m_posTweener = ExtendFuncHelper.AddMissingComponent<PosTweener>(go);
        // Every completed position tween dispatches event_tween_pos_finished on the hero through
        // this callback.
        m_posTweener.AddOnFinished(_OnPosTweenFinished);

        m_rotTweener = ExtendFuncHelper.AddMissingComponent<global::졶.RotTweener>(go);

        // Seeds the turn reference with the current yaw so the first UpdateHorizAngle measures
        // from here.
        m_lastHorizAngle = transform.eulerAngles.y;
        // With AlwaysAnimate, Unity keeps the animator running even when the renderer is off
        // screen.
        aniCtrl.Set(AnimatorCullingMode.AlwaysAnimate);

        // The controller is dereferenced immediately and handed to heroInfoMono, so the object
        // must carry one.
        chaCtrl = go.GetComponent<CharacterController>();
        chaCtrl.slopeLimit = 45;
        chaCtrl.center = chaCtrl.center + new Vector3(0, 0, 0);

        // The camera slot is created as a child of this transform.
        InitFVCamera();

        if (heroInfoMono != null)
        {
            heroInfoMono.chaCtrl = chaCtrl;
        }

        UpdateCamp();

        // Re-applies the stored target pitch, now that the scene camera target may exist.
        SetPitchNow(m_targetPitch);
    }

    // 递归 子物体，主要用于处理不同碰撞盒设置问题： 普通碰撞，接触碰撞，trigger类型碰撞
    protected override void SetGOVisitChild(GameObject go)
    {
        base.SetGOVisitChild(go);

        // A CoincideTrigger makes the collider a trigger on the coincide-trigger layer; any other
        // collider is made solid.
        Collider col = go.GetComponent<Collider>();
        CoincideTrigger coinTrigger = go.GetComponent<CoincideTrigger>();
        if (col != null && coinTrigger == null)
        {
            col.isTrigger = false;
        }
        else if (coinTrigger != null)
        {
            col.isTrigger = true;
            go.layer = SGameSetting.LAYER_VALUE_COINCIDE_TRIGGER;
        }

        Renderer renderer = go.GetComponent<Renderer>();
        // Light probes are turned off and each renderer's material is kept for later colour and
        // alpha changes.
        if (renderer)
        {
            renderer.useLightProbes = false;
            GameObjectHelper.RefreshMaterial(renderer.transform);
            allMats.Add(renderer.material);
        }
    }

    void _OnPosTweenFinished()
    {
        hero.Dispatch("event_tween_pos_finished");
    }

    public override void Update()
    {
        base.Update();

        // base.Update still runs first; the per-frame work below is skipped once released or after
        // the GameObject is gone.
        if (m_released || gameObject == null)
            return;

        UpdateAniAlongGroundBlend();
        UpdateFvPitch();
        UpdateCamAni();

        // Only a dead hero is lowered toward its recorded ground point.
        if (!hero.heroData.alive)
        {
            UpdateDiePos();
        }
    }

    private void UpdateCamAni()
    {
        // The weapon config supplies the walk and idle clip names, so every link down to it must
        // exist.
        if(fvCamera == null || status == null || hero == null || hero.weaponMgr == null || hero.weaponMgr.curWeapon == null || hero.weaponMgr.curWeapon.config == null)
            return;

        // Reloading or being knocked back stops the camera animation instead of playing walk or
        // idle.
        if (status.reloadWeapon || status.hitBack)
        {
            fvCamera.StopAni();
            return;
        }

        if (status.move)
        {
            string walkAni = hero.weaponMgr.curWeapon.config.CameraWalkAni;
            fvCamera.PlayAni(walkAni);
        }
        else
        {
            var idleAni = hero.weaponMgr.curWeapon.config.CameraIdleAni;
            fvCamera.PlayAni(idleAni);
        }
    }

    protected virtual void UpdateDiePos()
    {
        // Drops 0.1 units per frame, clamped at the ground. Example: y 1.25 over ground 1.0 goes
        // 1.15, 1.05, then 0.95 clamped to 1.0, after which the test fails and the body stays.
        if (hero.position.y > dieGroundPos.y)
        {
            Vector3 pos = hero.position;
            pos.y -= 0.1f;
            if (pos.y < dieGroundPos.y)
            {
                pos.y = dieGroundPos.y;
            }
            SetPosNow(pos);
        }
    }

    public override void SetXRayColor(Color32 color)
    {
        // Writes the _Color property on each collected material.
        if (allMats != null)
        {
            for (int i = 0, count = allMats.Count; i < count; ++i)
            {
                allMats[i].SetColor("_Color", color);
            }
        }
    }

    public override void SetMatAlpha(float alpha)
    {
        // Writes the _Alpha property on each collected material.
        if (allMats != null)
        {
            for (int i = 0, count = allMats.Count; i < count; ++i)
            {
                allMats[i].SetFloat("_Alpha", alpha);
            }
        }
    }

    public void UpdateCamp()
    {
        // layer is computed from the camp on every read, so this re-evaluates the camp each call.
        SetLayer(layer);
    }

    public void SetLayer(int newLayer)
    {
        if (transform == null)
        {
            return;
        }

        SetGoLayer(newLayer);
    }

    void UpdateAniAlongGroundBlend()
    {
        // Eases until current equals target exactly. Mathf.Lerp clamps t = RATE_LERP * deltaTime
        // to [0, 1], so each frame closes that fraction of the gap. Example: t 0.2 from 0 toward 1
        // gives 0.2, 0.36, 0.488.
        if (m_curDirForwardBack != m_targetDirForwardBack || m_curDirLeftRight != m_targetDirLeftRight)
        {
            float blend = SConstValue.RATE_LERP * Time.deltaTime;
            float newDirForBack = Mathf.Lerp(m_curDirForwardBack, m_targetDirForwardBack, blend);
            float newDirLeftRight = Mathf.Lerp(m_curDirLeftRight, m_targetDirLeftRight, blend);

            aniCtrl.Set("dirForwardBack", newDirForBack);
            aniCtrl.Set("dirLeftRight", newDirLeftRight);

            m_curDirForwardBack = newDirForBack;
            m_curDirLeftRight = newDirLeftRight;
        }
    }

    void UpdateFvPitch()
    {
        // Same easing for pitch; m_curPitch advances even when there is no camera target to
        // rotate.
        if (m_targetPitch != m_curPitch)
        {
            float newPitch = Mathf.Lerp(m_curPitch, m_targetPitch, SConstValue.RATE_LERP * Time.deltaTime);
            m_curPitch = newPitch;
            if (sceneCameraTarget != null)
            {
                sceneCameraTarget.localEulerAngles =
                    new Vector3(m_curPitch, 0, 0);
            }
        }
    }

    public override void AttachSceneCamera()
    {
        base.AttachSceneCamera();
        // When the base leaves sceneCameraTarget null, no offsets, camera target or pitch are
        // applied.
        if (sceneCameraTarget == null)
        {
            return;
        }
        sceneCameraTarget.localPosition = hero.heroCfg.SceneCameraPos;
        sceneCameraTarget.localEulerAngles = Vector3.zero;
        // Points the active camera mode at this target, then snaps the pitch so the new camera
        // starts at the stored target pitch.
        CameraManager.singleton.cameraCtrl.curMode.SetTarget(sceneCameraTarget);
        SetPitchNow(m_targetPitch);
    }

    #region FV摄像机系列
    /// <summary>
    /// Child transform named SlotFVCamera that carries the first-person camera.
    /// </summary>
    Transform fvCamSlot;

    private FVCamera m_fvCamera;

    protected virtual void InitFVCamera()
    {
        if (m_viewMode == EUnitViewMode.FV)
        {
            // The slot takes HeroCameraPos and HeroCameraRot from the hero config, the camera gets
            // the configured FOV, and its active state follows the unit's active flag.
            fvCamSlot =
                GameObjectHelper.CreateChildIfNotExisted(transform, "SlotFVCamera").transform;
            fvCamSlot.localPosition = hero.heroCfg.HeroCameraPos;
            fvCamSlot.localEulerAngles = hero.heroCfg.HeroCameraRot;

            m_fvCamera = new FVCamera();
            m_fvCamera.Init(fvCamSlot, m_hero.heroCfg.FVCameraFOV);
            SetFvCamActive(active);
        }
    }

    public void SetFvCamActive(bool value)
    {
        // Does nothing before InitFVCamera has created the slot.
        if (fvCamSlot != null)
        {
            ExtendFuncHelper.TrySetActive(fvCamSlot.gameObject, value);
        }
    }

    public Vector3 GetFvCameraSlotPos()
    {
        // Falls back to the hero's own position when there is no slot.
        if (fvCamSlot == null)
        {
            return transform.position;
        }
        return fvCamSlot.position;
    }

    #endregion

    public override void TweenPos(float time, Vector3 pos)
    {
        // tweenPosition
        if (m_posTweener != null)
        {
            m_posTweener.enabled = true;
            m_posTweener.TweenPos(time, pos);
        }
        else
        {
            // Without a tweener the move is instant, but the finished event is still dispatched,
            // so listeners see the same sequence.
            SetPosNow(pos);
            _OnPosTweenFinished();
        }
    }

    public override void TweenRot(float time, float angleY)
    {
        // tweenRot
        if (m_rotTweener != null)
        {
            m_rotTweener.enabled = true;
            m_rotTweener.TweenRot(time, angleY);
        }
        else
        {
            // Unlike TweenPos, no finished event is raised here.
            SetRotNow(angleY);
        }
    }

    public override void StopTween()
    {
        // Stops only the position tween; a running rotation tween is left alone.
        if (m_posTweener != null)
        {
            m_posTweener.enabled = false;
        }
    }

    public override void SetPosNow(Vector3 pos)
    {
        // Disabling the tweener first keeps it from driving the position after this instant set.
        if (m_posTweener != null)
        {
            m_posTweener.enabled = false;
        }

        base.SetPosNow(pos);
    }

    public override void SetRotNow(float rotY)
    {
        if (m_rotTweener != null)
        {
            m_rotTweener.enabled = false;
        }

        base.SetRotNow(rotY);
    }

    public override void SetPitchAngle(float angle, float time)
    {
        base.SetPitchAngle(angle, time);

        // The value returned by GameUtil.StandardizeAngle becomes the target UpdateFvPitch eases
        // toward; time is used only by the base call.
        m_targetPitch = GameUtil.StandardizeAngle(ref angle);
    }

    public override void Jump()
    {
        status.jump = true;
        hero.PlaySoundFx(hero.heroCfg.JumpSoundFx, false);
        aniCtrl.Set("jump");
        m_lastIsJump = true;
        // Stores the take-off yaw, so turn detection after JumpFinished measures from here.
        m_lastHorizAngle = transform.eulerAngles.y;
    }

    public override void JumpFinished()
    {
        // Clears jump, double jump and move state together; the fly parameter is touched only for
        // winged heroes.
        aniCtrl.Set("jumpHuanchong", -1);
        if (hero.heroCfg.HasWing)
        {
            aniCtrl.Set("fly", false);
        }
        status.jump = false;
        status.doubleJump = false;
        moveState = MoveActionState.None;
        m_lastIsJump = false;
    }

    public override void Fly()
    {
        status.fly = true;
        moveState = MoveActionState.Fly;
        if (hero.heroCfg.HasWing)
        {
            aniCtrl.Set("fly", true);
        }
    }

    public override void HitBack()
    {
        aniCtrl.Set("hitBack", -1);
    }

    public override void Climb()
    {
        status.climb = true;
        moveState = MoveActionState.Climb;
        // Hides the current weapon model while climbing; ClimbFinished restores it to the hero's
        // visibility.
        m_hero.weaponMgr.curWeapon.modelUnitMgr.Visible(false);
        aniCtrl.Set("climb", 0.533f);
    }

    public override void ClimbFinished()
    {
        status.climb = false;
        m_hero.weaponMgr.curWeapon.modelUnitMgr.Visible(hero.m_isVisible);
        // stand状态统一为state 4
        aniCtrl.Set("stand", 4);
        // A hero config with ID 1007 also sets New State and picks sword_idle or dart_idle,
        // depending on whether the animator has a sword parameter.
        if (m_hero.heroCfg.ID == 1007)
        {
            aniCtrl.Set("New State", 4);
            if (aniCtrl.HasParameter("sword"))
            {
                aniCtrl.Set("sword_idle", -1);
            }
            else
            {
                aniCtrl.Set("dart_idle", -1);
            }
        }
    }

    public override void HitBackFinished()
    {
        aniCtrl.Set("stand", -1);
    }

    public override void Crouch()
    {
        aniCtrl.Set("crouch", -1);
    }

    public override void Stand()
    {
        aniCtrl.Set("idle", -1);
    }

    public override void Behit(HeroBeHitParam param)
    {
        if (gameObject != null)
        {
            // hit播放间隔时间间距
            if (Time.realtimeSinceStartup - m_LastHitTime > m_hero.heroCfg.HitPlayTime)
            {
                // The bullet config may name its own hit action; otherwise the generic behit
                // plays. The timestamp moves only when an animation plays, so hits within
                // HitPlayTime seconds of it play none.
                var beHitLine = ConfigManager.GetConfig<ConfigBullet>().GetLine(param.bulletId);

                if (beHitLine != null && !ExtendFuncHelper.IsNullOrEmpty(beHitLine.BeHitAction))
                {
                    aniCtrl.Set(beHitLine.BeHitAction, -1);
                }
                else
                {
                    aniCtrl.Set("behit", -1);
                }

                m_LastHitTime = Time.realtimeSinceStartup;
            }

            if (param.attacker.isHeroMain)
            {
                // For this bullet from the main hero, the hit animation above still plays but no
                // hit effect is spawned.
                if (param.bulletId == WeaponUnitGunZarya.BULLET_ID)
                {
                    return;
                }
            }

            Vector3 pos = param.hitPos;
            string playerHitEffect =
                SEffectManager.GetPlayerHitEffect(param.bulletId, param.hitInfo.bodyPart, true);
            SEffectTimeAndScale effect = SEffectManager.singleton.GetEffect<SEffectTimeAndScale>(playerHitEffect);
            if (effect != null)
            {
                //根据子弹材质名字，从表格中获取配置
                var materialLine = ConfigManager.GetConfig<ConfigMaterial>().GetLine(param.hitInfo.bodyPart);
                effect.Init(null, pos, Space.World, 0, -1f);
                effect.Play();

                // Once the effect calls back, it is rescaled by its distance from the main hero
                // using the material's min, max and range; a range of 0 or 1 leaves the scale
                // unchanged.
                effect.SetCallBack((a)=>
                {
                    if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null && materialLine != null && 0!= materialLine.HitEffectRange && 1!=materialLine.HitEffectRange)
                    {
                        effect.transform.localScale = 
                            SEffectManager.getHitScale(Vector3.Distance(HeroMain.singleton.centerPos,effect.transform.position),
                                materialLine.HitEffectMin,materialLine.HitEffectMax,materialLine.HitEffectRange);
                     }

                });
            }
        }
    }

    protected virtual void UpdateHorizAngle()
    {
        // No turn tracking while moving or jumping.
        if (m_lastIsMove || m_lastIsJump)
        {
            return;
        }

        // Wraps the yaw delta into [-180, 180]. Example: last 350, now 10 gives -340, which wraps
        // to 20.
        float diff = transform.eulerAngles.y - m_lastHorizAngle;
        if (diff > 180)
        {
            diff -= 360;
        }
        else if (diff < -180)
        {
            diff += 360;
        }

        // A turn of 90 degrees or more fires a turn trigger, rebases the reference yaw and
        // recentres horizAngle at 0.5. Smaller deltas map linearly: +45 gives 0.25 and -45 gives
        // 0.75.
        if (diff >= 90)
        {
            aniCtrl.Set("turnRight", -1);
            m_lastHorizAngle = transform.eulerAngles.y;
            aniCtrl.Set("horizAngle", 0.5f);
        }
        else if (diff <= -90)
        {
            aniCtrl.Set("turnLeft", -1);
            m_lastHorizAngle = transform.eulerAngles.y;
            aniCtrl.Set("horizAngle", 0.5f);
        }
        else
        {
            aniCtrl.Set("horizAngle", 0.5f - diff / 90 * 0.5f);
        }
    }

    public override void PlayMoveOrStandAni(Vector3 targetPos, Vector3 prePos)
    {
        // Only the horizontal XZ displacement is used.
        Vector2 oldPos = new Vector2(prePos.x, prePos.z);
        Vector2 newPos = new Vector2(targetPos.x, targetPos.z);
        Vector2 rayDir = newPos - oldPos;

        Vector3 forwardV = transform.forward;
        Vector3 rightV = transform.right;

        int up_down = 0;
        // Dot products with the unit's forward and right axes classify the move. rayDir is not
        // normalized, so the ±0.1 dead zone applies to distance moved. Example: a step of (0.5, 0)
        // with forward along +X gives up_down 1 and left_right 0.
        float forwardDot = forwardV.x * rayDir.x + forwardV.z * rayDir.y;
        if (forwardDot > 0.1f)
        {
            up_down = 1;
        }
        else if (forwardDot < -0.1f)
        {
            up_down = -1;
        }

        int left_right = 0;
        float rightDot = rightV.x * rayDir.x + rightV.z * rayDir.y;
        if (rightDot > 0.1f)
        {
            left_right = 1;
        }
        else if (rightDot < -0.1f)
        {
            left_right = -1;
        }

        m_targetDirForwardBack = up_down;
        m_targetDirLeftRight = left_right;
        // Any non-zero direction counts as moving; the blend targets are eased later in Update.
        bool isMove = up_down != 0 || left_right != 0;
        PlayMoveAni(isMove);
    }

    public override void PlayMoveAni(bool isMove)
    {
        aniCtrl.Set("move", isMove);
    }

    public override void Die(HeroDieParam param)
    {
        if (gameObject == null)
        {
            return;
        }

        // Leaving climb first restores the weapon model and the stand state.
        if (status.climb)
        {
            ClimbFinished();
        }

        // Records the ground point for UpdateDiePos, blocks turn tracking, and recentres
        // horizAngle before the animator is disabled.
        Vector3 m_diePos = global::졶.SceneManager.GetGround(position);
        dieGroundPos = m_diePos;
        m_lastIsMove = true;
        m_lastIsJump = false;
        aniCtrl.Set("horizAngle", 0.5f);
        aniCtrl.SetEnabled(false);
        status.Reset();

        if (hero.heroCfg.HasWing)
        {
            aniCtrl.Set("fly", false);
        }

        heroCtrl.Die();
        SetFvCamActive(false);
        active = false;

        // The death camera mode gets the death position, facing, killer and TV model. The
        // animation is chosen from facing, killer position, whether dieInfo.part is 1, and stance.
        SceneCameraMode_HeroMainDie mode = CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainDie>();
        // With no killer, the animation choice uses the origin as the killer position.
        Vector3 killerPos = param.killer != null ? param.killer.position : Vector3.zero;
        BattleCore.DeadPlayerData camParams = new BattleCore.DeadPlayerData()
        {
            pos = param.diePos,
            face = this.face,
            killerPos = param.killerPos,
            killer = param.killer,
            model = hero.heroModelCfg.ModelTV,
            isShowModel = true,
            isLoaded = false,
            animation =
                DeadAniHelper.DeadAnimationType(
                    this.face,
                    position,
                    killerPos,
                    param.dieInfo.part == 1,
                    status.standOrCrouch),
            deadDisappearTime = 1f,
        };

        mode.UpdateForLogic(camParams);

        CameraManager.singleton.CameraShake.Stop();
    }

    public override void Revive()
    {
        // Re-enables the animator disabled in Die, restores position and rotation from hero data,
        // and replays stand or crouch before reactivating the unit and its FV camera.
        aniCtrl.SetEnabled(true);
        position = hero.heroData.pos;
        eulerAngles = hero.heroData.eulerAngle;

        if (status.standOrCrouch)
        {
            Stand();
        }
        else
        {
            Crouch();
        }
        active = true;
    }

    protected int GetLayerByCamp()
    {
        // The main hero's camp uses the main-player layer; any other camp uses the enemy layer.
        if (BattleDataCenter.singleton.heroMainCamp == hero.heroData.camp)
        {
            return SGameSetting.LAYER_VALUE_MAIN_PLAYER;
        }
        else
        {
            return SGameSetting.LAYER_VALUE_MAIN_PLAYER_ENEMY;
        }
    }

    public override void SetPitchNow(float pitch)
    {
        // Setting both values leaves UpdateFvPitch nothing to ease.
        m_curPitch = m_targetPitch = pitch;

        if (sceneCameraTarget != null)
        {
            sceneCameraTarget.localEulerAngles = new Vector3(pitch, 0, 0);
        }
    }

    #region 摄像机ModelUnit连动

    public override void SwitchViewOff()
    {
        base.SwitchViewOff();
        // Turning the view off also disables the camera's colour correction curves before hiding
        // the slot.
        if (m_fvCamera != null && m_fvCamera.colorCorrectionCurves.enabled)
        {
            m_fvCamera.colorCorrectionCurves.enabled = false;
        }
        SetFvCamActive(false);
    }

    public override void SwitchViewOn()
    {
        base.SwitchViewOn();
        SetFvCamActive(true);
        // Takes the pitch from the TV model unit so the first-person view continues where the
        // third-person one was aiming.
        if (hero.modelUnitTV != null)
        {
            SetPitchNow(hero.modelUnitTV.TargetPitch);
        }
    }
    #endregion

    /// <summary>
    /// These overrides are empty, so this view adds no head HP or cross-wall UI.
    /// </summary>
    protected override void AddHeadHp()
    {
    }

    protected override void AddHeadCrossWallUI()
    {

    }

    protected override void AddHeadCrossWallDyingUI()
    {

    }

    public override bool active
    {
        get
        {
            return base.active;
        }

        set
        {
            // Keeps the FV camera slot's activation in step with the unit.
            base.active = value;
            SetFvCamActive(value);
        }
    }

    public HeroOther hero
    {
        get
        {
            // As-cast: returns null when m_hero is not a HeroOther.
            return m_hero as HeroOther;
        }
    }

    protected HeroModelUnitCtrlOtherFV heroCtrl
    {
        get
        {
            return m_heroCtrl as HeroModelUnitCtrlOtherFV;
        }
    }

    public HeroStatusOther status
    {
        get
        {
            return m_status as HeroStatusOther;
        }
    }

    public override int layer
    {
        get
        {
            // Computed from the camp on every read, not stored.
            return GetLayerByCamp();
        }
    }

    public override float TargetPitch
    {
        get
        {
            return m_targetPitch;
        }
    }

    public FVCamera fvCamera
    {
        get
        {
            return m_fvCamera;
        }
    }
}
	
/// <summary>
/// Variant that installs HeroModelUnitCtrlOtherFVAngel and can re-point the current camera mode at
/// its scene camera target.
/// </summary>
public class HeroModelUnitOtherFVAngel: HeroModelUnitOtherFV
{
    protected override void InitCtrl()
    {
        m_heroCtrl = new HeroModelUnitCtrlOtherFVAngel();
        m_heroCtrl.Init(hero, this);
    }

    public void AttachSceneCameraShieldOpen()
    {
        // Repeats the target setup of AttachSceneCamera without its base call or pitch snap.
        sceneCameraTarget.localPosition = hero.heroCfg.SceneCameraPos;
        sceneCameraTarget.localEulerAngles = Vector3.zero;
        CameraManager.singleton.cameraCtrl.curMode.SetTarget(sceneCameraTarget);
    }
    
    public override void ClearState()
    {
        base.ClearState();
        
        // The controller's state is cleared after the base state.
        if (m_heroCtrl != null)
        {
            m_heroCtrl.ClearState();
        }
    }
    
}
