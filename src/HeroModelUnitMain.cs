/*
 * Runs the locally controlled hero's model. Each Update parents it to the car when it stands on
 * one, runs gravity, and sums every vector queued by Move into one CharacterController.Move,
 * skipped while frozen. It then probes the ground and either drives the first-view camera and
 * direction blend or passes pose and pitch to the third-view model. The view mode (FV, TV or
 * REVIVE) decides which animator, slots, layer and camera mode are used. Going back to FV can be
 * delayed by a 0.15 s timer whose id both SwitchTV and SwitchFV check.
 */
using System;
using System.Collections.Generic;
using 졟;
using 졶;
using UnityEngine;
using Object = UnityEngine.Object;

public class HeroModelUnitMain : HeroModelUnit
{
    private CharacterController m_characterController;

    /// <summary>
    /// Moves queued by Move during a frame. Update adds them up, makes one controller move and
    /// clears the list, so several callers in one frame add together rather than overwrite each
    /// other. For example, (1,0,0) and (0,-0.2,0) become one Move of (1,-0.2,0).
    /// </summary>
    private readonly List<Vector3> m_moveDirs = new List<Vector3>();
    /// <summary>
    /// Material instances taken from every skinned mesh renderer when the model's children are
    /// visited. SetXRayColor and SetMatAlpha write to all of them.
    /// </summary>
    private readonly List<Material> m_materials = new List<Material>();
    /// <summary>
    /// Result of the latest controller move. It keeps its old value on frames where no move is made
    /// because the hero is frozen or the summed move is too small.
    /// </summary>
    public CollisionFlags m_lastCollisionFlags;

    private HeroGravity m_gravity;
    private Transform m_fvCameraSlot;
    private FVCamera m_fvCamera;
    protected bool m_isGrounded;
    /// <summary>
    /// Nesting count of freeze events. Movement is applied only while it is zero or below.
    /// </summary>
    private int m_freezeCount;
    protected HeroModelTv m_tvModel;
    /// <summary>
    /// Sum of the moves applied in the latest Update. It is zero when nothing was queued, and it
    /// drives the direction blend animation.
    /// </summary>
    protected Vector3 m_lastMoveDir;
    protected Vector3 m_lastPos;
    /// <summary>
    /// Id of the pending delayed SwitchFV, or -1 when none is pending. SwitchFV reads it together
    /// with the view mode to tell a timer-driven call from a redundant one.
    /// </summary>
    private int m_switchFvTimerId = -1;
    /// <summary>
    /// Smoothed animator blend values. They ease toward the targets below, which are always -1, 0
    /// or 1.
    /// </summary>
    private float m_curDirForwardBack;
    private float m_curDirLeftRight;
    private float m_targetDirForwardBack;
    private float m_targetDirLeftRight;

    /// <summary>
    /// Starts in first view. Gravity must exist before the listeners are added, because both
    /// handlers use m_gravity.
    /// </summary>
    protected override void InitMgr(HeroModelUnitInitParam param)
    {
        base.InitMgr(param);
        m_viewMode = EUnitViewMode.FV;
        m_status = new HeroStatusMain();
        m_gravity = new HeroGravity();
        m_gravity.Init(m_hero as HeroMain, this);
        InitCtrl();
        AddOrRemoveListeners(true);
    }

    protected override void InitCtrl()
    {
        m_heroCtrl = new HeroModelUnitCtrlMain();
        m_heroCtrl.Init(m_hero, this);
    }

    protected virtual void InitModelUnitCtrl()
    {
    }

    /// <summary>
    /// SwitchFV runs first so the view leaves third view and any pending delayed switch is
    /// cancelled. After that the third-view model and the first-view camera are released, and the
    /// collision and dispatcher listeners added during setup are removed.
    /// </summary>
    public override void Release()
    {
        base.Release();
        SwitchFV();
        if (m_tvModel != null) m_tvModel.Release();

        if (fvCamera != null) fvCamera.Release();
        if (gameObject != null)
        {
            var forwarder = gameObject.GetComponent<MsgForwarder>();
            if (forwarder != null)
            {
                forwarder.AddOrRemoveListener_OnControllerColliderHit(OnControllerColliderHit, false);
            }
        }

        AddOrRemoveListeners(false);
    }

    protected override void AddHeadHp()
    {
    }

    protected override void AddHeadCrossWallUI()
    {
    }

    protected override void AddHeadCrossWallDyingUI()
    {
    }

    public void PlayTouchGroudSound()
    {
        SoundManager.Instance.PlaySoundFx(m_SoundStepFxTarget, hero.heroCfg.GoundSoundFx, false);
    }

    /// <summary>
    /// Order matters here: the controller and collision forwarding are set up and the first-view
    /// camera is created before the server is told loading is done. m_loadDone is set after the
    /// send so Revive can repeat it.
    /// </summary>
    protected override void SetGO(GameObject go)
    {
        Logger.Log("HeroMain Model SetGO");
        base.SetGO(go);
        Cursor.lockState = CursorLockMode.Locked;
        // AlwaysAnimate keeps the animator updating even when none of the hero's renderers are
        // visible.
        aniCtrl.SetCullingMode(AnimatorCullingMode.AlwaysAnimate);
        m_characterController = go.GetComponent<CharacterController>();
        m_characterController.slopeLimit = 45;
        m_characterController.center = m_characterController.center + new Vector3(0f, 0f, 0f);
        var msgForwarder = ExtendFuncHelper.AddMissingComponent<MsgForwarder>(go);
        // Controller hits from the forwarder reach gravity through OnControllerColliderHit.
        // Release removes this listener.
        msgForwarder.AddOrRemoveListener_OnControllerColliderHit(OnControllerColliderHit, true);
        InitFVCamera();
        if (heroInfoMono != null) heroInfoMono.chaCtrl = m_characterController;
        NetClient.Send(new tos_fight_res_load_done());
        m_loadDone = true;
        GameDispatcher.Dispatch("main_hero_loaded");
    }

    /// <summary>
    /// Called for each child. Skinned meshes keep updating offscreen and ignore light probes.
    /// Reading .material gives this renderer its own instance, so colour and alpha changes affect
    /// only this hero.
    /// </summary>
    protected override void SetGOVisitChild(GameObject go)
    {
        base.SetGOVisitChild(go);
        var skinnedMeshRenderer = go.GetComponent<SkinnedMeshRenderer>();
        if (skinnedMeshRenderer != null)
        {
            skinnedMeshRenderer.updateWhenOffscreen = true;
            skinnedMeshRenderer.useLightProbes = false;
            GameObjectHelper.RefreshMaterial(skinnedMeshRenderer.transform);
            m_materials.Add(skinnedMeshRenderer.material);
        }
    }

    public override void Update()
    {
        base.Update();
        if (gameObject == null || !active) return;

        // While the hero stands still on the car, it is parented to the car's transform so it
        // rides along. Otherwise it is unparented every frame.
        if (IsStayOnCar())
        {
            transform.SetParent(RoadDataManager.singleton.m_car.m_transform);
        }
        else
        {
            transform.SetParent(null);
        }

        // Position captured before gravity and movement run this frame.
        m_lastPos = position;
        m_gravity.Update();

        m_lastMoveDir = Vector3.zero;
        for (var i = 0; i < m_moveDirs.Count; ++i) m_lastMoveDir += m_moveDirs[i];
        m_moveDirs.Clear();
        // The threshold 0.0001 on squared length is a length of 0.01; (0.005,0,0.005) has a
        // squared length of 0.00005 and is skipped. The list is already cleared, so moves made
        // while frozen or too small are dropped, not deferred.
        if (m_freezeCount <= 0 && m_lastMoveDir.sqrMagnitude >= 0.0001f)
        {
            m_lastCollisionFlags = m_characterController.Move(m_lastMoveDir);
        }

        // The ground is probed after the move, so landing this frame clears the climbed flag at
        // once.
        m_isGrounded = IsRayGrounded();
        if (m_isGrounded && status.climbed) status.climbed = false;

        // In first view the camera and direction animations update. In TV and REVIVE the
        // third-view model gets position, rotation and pitch instead.
        if (m_viewMode == EUnitViewMode.FV)
        {
            UpdateCameraAnimation();

            UpdateMoveDirAnimation();
        }
        else
        {
            if (m_tvModel != null) m_tvModel.UpdateInfo(transform.position, transform.eulerAngles, GetPitchAngle());
        }
    }

    /// <summary>
    /// Writes the shader property "_Color" on every collected material.
    /// </summary>
    public override void SetXRayColor(Color32 color)
    {
        if (m_materials != null)
        {
            for (int i = 0, length = m_materials.Count; i < length; i++)
            {
                m_materials[i].SetColor("_Color", color);
            }
        }
    }

    /// <summary>
    /// Writes the shader property "_Alpha" on every collected material.
    /// </summary>
    public override void SetMatAlpha(float alpha)
    {
        if (m_materials != null)
        {
            for (int i = 0, length = m_materials.Count; i < length; i++)
            {
                m_materials[i].SetFloat("_Alpha", alpha);
            }
        }
    }

    /// <summary>How far below the feet the ground rays reach, and the nearest ground that counts as standing.</summary>
    const float MaxGroundDist = 0.5f;
    /// <summary>
    /// Largest sphere-cast hit distance that still counts as touching ground, used by IsRayGrounded
    /// and IsOnCar.
    /// </summary>
    const float HeroWalkableAngleY = 0.1f;
    /// <summary>Set once this client has told the server its load is done; revive sends it again.</summary>
    private bool m_loadDone;

    /// <summary>
    /// A sphere with the controller's radius starts one radius above the feet and is cast down up
    /// to 0.5 against ground and car layers. The hero counts as grounded only if the hit lies
    /// within 0.1. A hit at 0.3 is inside the cast but not grounded.
    /// </summary>
    public bool IsRayGrounded()
    {
        var radius = ColliderRadius;
        var raycastHit = new RaycastHit();
        var spherePos = position + Vector3.up * radius;
        if (Physics.SphereCast(spherePos, radius, Vector3.down, out raycastHit,
            MaxGroundDist,
            Constant.GroundMask | Constant.CarMask))
        {
            var deltaDist = raycastHit.distance;
            if (deltaDist <= HeroWalkableAngleY)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only queues the move; Update applies it. With transformToModel the vector is turned from
    /// local to world by rotation and scale, without translation. For a hero turned 90° about Y,
    /// local (0,0,1) becomes world (1,0,0).
    /// </summary>
    public override void Move(Vector3 moveDir, bool transformToModel)
    {
        if (transform == null)
        {
            return;
        }

        if (transformToModel)
        {
            moveDir = transform.localToWorldMatrix.MultiplyVector(moveDir);
        }

        m_moveDirs.Add(moveDir);
    }

    /// <summary>
    /// The sound always plays. In first view the animator trigger fires unless the hero is
    /// reloading. Otherwise the third-view model jumps only when InThirdViewMode is true.
    /// </summary>
    public override void Jump()
    {
        hero.PlaySoundFx(hero.heroCfg.JumpSoundFx, false);
        if (viewMode == EUnitViewMode.FV && !m_status.reloadWeapon
        )
        {
            aniCtrl.SetTrigger("jump");
        }
        else
        {
            if (InThirdViewMode()) m_tvModel.Jump();
        }
    }

    public override void JumpAtTopPoint()
    {
        if (InThirdViewMode()) m_tvModel.JumpAtTopPoint();
    }

    /// <summary>
    /// In first view the landing clip restarts from normalized time 0 on whichever layer holds that
    /// state.
    /// </summary>
    public override void JumpFinished()
    {
        if (InThirdViewMode())
        {
            m_tvModel.JumpFinished();
        }
        else
        {
            aniCtrl.Play("jumpHuanchong", -1, 0f);
        }
    }

    /// <summary>
    /// Marks the climb, plays the climb animation and hides the current weapon. ClimbFinished
    /// undoes each step and hands over to the jump controller's top-of-jump handling.
    /// </summary>
    public override void Climb()
    {
        status.climb = true;
        status.jump = false;
        moveState = MoveActionState.Climb;
        aniCtrl.SetBool("climb", true);
        aniCtrl.Play("climb", -1, 0f);
        m_hero.weaponMgr.curWeapon.modelUnitMgr.Visible(false, -1);
    }

    public override void ClimbFinished()
    {
        status.climb = false;
        heroCtrl.jumpCtrl.JumpAtTopPoint();
        aniCtrl.SetBool("climb", false);
        m_hero.weaponMgr.curWeapon.modelUnitMgr.Visible(true, -1);
        aniCtrl.Play("idle", -1, 0f);
    }

    /// <summary>
    /// Ignored while jumping, dead or off the ground. The camera target's height is scaled by
    /// CrouchHeight/StandHeight; a 1.6 height with 1.0/2.0 gives 0.8. With sendMsg set, the server
    /// is told.
    /// </summary>
    public virtual void Crouch(bool sendMsg)
    {
        if (status.jump || !hero.heroData.alive || !isGround) return;

        status.standOrCrouch = false;
        var pos = hero.heroCfg.SceneCameraPos;
        pos.y *= (hero.heroCfg.CrouchHeight / hero.heroCfg.StandHeight);
        sceneCameraTarget.localPosition = pos;

        if (sendMsg)
        {
            NetClient.Send(new tos_fight_crouch());
        }
    }

    /// <summary>
    /// Unlike Crouch, this does not require the hero to be grounded. It restores the configured
    /// camera position.
    /// </summary>
    public virtual void Stand(bool sendMsg)
    {
        if (status.jump || !hero.heroData.alive)
            return;
        status.standOrCrouch = true;
        sceneCameraTarget.localPosition = hero.heroCfg.SceneCameraPos;

        if (sendMsg)
        {
            NetClient.Send(new tos_fight_stand());
        }
    }

    /// <summary>
    /// Ends any climb, jump or hook and leaves third view before the controller handles death.
    /// Turning active off also hides the first-view camera. The freeze count is cleared so a
    /// revived hero is not left stuck.
    /// </summary>
    public virtual void Die(Vector3 diePos, string aniName)
    {
        if (status.climb) ClimbFinished();

        if (status.jump) JumpFinished();

        if (status.hook) HookFinished();

        if (InThirdViewMode())
        {
            m_tvModel.Die();
            SwitchFV();
        }

        heroCtrl.Die();

        SetFvCamActive(false);
        active = false;
        m_freezeCount = 0;
        aniCtrl.SetBool("move", false);
        if (status.hitBack)
        {
            heroCtrl.hitBackCtrl.ClearHitBack();
        }
    }

    /// <summary>
    /// Resets gravity to the configured value with zero speed and lifts every movement, look, fire
    /// and skill restriction. Setting active to true reattaches the scene camera through the
    /// property. The load-done message is sent again only if SetGO has already run.
    /// </summary>
    public virtual void Revive()
    {
        if (m_tvModel != null)
            m_tvModel.SetActive(false);
        m_status.climb = false;
        gravity.SetGravity(m_hero.heroCfg.Gravity);
        gravity.SetSpeed(0);

        var heroMain = m_hero as HeroMain;

        heroMain.DelForbidMove();
        heroMain.DelForbidJump();
        heroMain.DelForbidLookAround();
        heroMain.DelForbidFire();
        heroMain.DelForbidSkill();
        aniCtrl.Play("idle", -1, 0f);
        if (m_hero.weaponMgr.curWeapon != null)
            m_hero.weaponMgr.curWeapon.modelUnitMgr.Visible(true, -1);

        active = true;

        if (m_loadDone)
        {
            NetClient.Send(new tos_fight_res_load_done());
        }
    }

    /// <summary>
    /// Returns early without a camera target. In FV the scene camera follows the target placed at
    /// the configured position with zero rotation. In TV it follows the hero's transform.
    /// </summary>
    public override void AttachSceneCamera()
    {
        base.AttachSceneCamera();
        if (sceneCameraTarget == null)
        {
            return;
        }

        sceneCameraTarget.localEulerAngles = Vector3.forward;

        if (viewMode == EUnitViewMode.FV)
        {
            sceneCameraTarget.localPosition = hero.heroCfg.SceneCameraPos;
            sceneCameraTarget.localEulerAngles = Vector3.zero;
            CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainFV>()
                .SetTarget(sceneCameraTarget);
        }
        else if (viewMode == EUnitViewMode.TV)
        {
            CameraManager.singleton.cameraCtrl.SwitchMode<ET.Client.SceneCameraMode_HeroMain>().SetTarget(transform);
        }
    }

    /// <summary>
    /// Runs only in first view. It creates or reuses the "SlotFVCamera" child, places it from
    /// config and builds the FV camera with the configured field of view. The slot's visibility
    /// then follows the current active state.
    /// </summary>
    protected virtual void InitFVCamera()
    {
        if (m_viewMode == EUnitViewMode.FV)
        {
            m_fvCameraSlot = GameObjectHelper.CreateChildIfNotExisted(transform, "SlotFVCamera").transform;
            m_fvCameraSlot.localPosition = hero.heroCfg.HeroCameraPos;
            m_fvCameraSlot.localEulerAngles = hero.heroCfg.HeroCameraRot;
            m_fvCamera = new FVCamera();
            m_fvCamera.Init(m_fvCameraSlot, m_hero.heroCfg.FVCameraFOV);
            SetFvCamActive(active);
        }
    }

    public void SetFvCamActive(bool value)
    {
        if (m_fvCameraSlot != null) ExtendFuncHelper.TrySetActive(m_fvCameraSlot.gameObject, value);
    }

    /// <summary>
    /// Falls back to the hero's position when no camera slot was created.
    /// </summary>
    public Vector3 GetFvCameraSlotPos()
    {
        if (m_fvCameraSlot == null)
        {
            return transform.position;
        }

        return m_fvCameraSlot.position;
    }

    public float ColliderHeight
    {
        get { return m_characterController.height; }
    }

    public float ColliderRadius
    {
        get { return m_characterController.radius; }
    }

    public HeroModelTv heroModelTv
    {
        get { return m_tvModel; }
        set { m_tvModel = value; }
    }

    /// <summary>
    /// Projects the move onto forward and right in the XZ plane and rounds each to -1, 0 or 1 with
    /// a 0.01 dead zone; walking diagonally forward-right gives (1,1). The current values then ease
    /// toward the targets by RATE_LERP×deltaTime per frame. With t=0.2, 0 rises to 0.2, then 0.36.
    /// </summary>
    private void UpdateMoveDirAnimation()
    {
        var moveDir = m_lastMoveDir;
        var forward = transform.forward;
        var right = transform.right;
        var dirForwardBack = 0;
        var degreeDir = forward.x * moveDir.x + forward.z * moveDir.z;
        if (degreeDir > 0.01f)
        {
            dirForwardBack = 1;
        }
        else if (degreeDir < -0.01f)
        {
            dirForwardBack = -1;
        }

        var dirLeftRight = 0;
        degreeDir = right.x * moveDir.x + right.z * moveDir.z;
        if (degreeDir > 0.01f)
        {
            dirLeftRight = 1;
        }
        else if (degreeDir < -0.01f)
        {
            dirLeftRight = -1;
        }

        m_targetDirForwardBack = dirForwardBack;
        m_targetDirLeftRight = dirLeftRight;

        if (m_curDirForwardBack == m_targetDirForwardBack && m_curDirLeftRight == m_targetDirLeftRight) return;

        var t = SConstValue.RATE_LERP * Time.deltaTime;
        var curDirForwardBack = Mathf.Lerp(m_curDirForwardBack, m_targetDirForwardBack, t);
        var curDirLeftRight = Mathf.Lerp(m_curDirLeftRight, m_targetDirLeftRight, t);
        aniCtrl.SetFloat("dirForwardBack", curDirForwardBack);
        aniCtrl.SetFloat("dirLeftRight", curDirLeftRight);
        m_curDirForwardBack = curDirForwardBack;
        m_curDirLeftRight = curDirLeftRight;
    }

    /// <summary>
    /// In TV the third-view camera target also takes the pitch rotX.
    /// </summary>
    public override void LookRotate(float rotX, float rotY)
    {
        base.LookRotate(rotX, rotY);
        if (m_viewMode == EUnitViewMode.TV)
        {
            m_tvModel.sceneCameraTarget.localEulerAngles = new Vector3(rotX, 0f, 0f);
        }
    }

    /// <summary>
    /// Does nothing unless the camera, status, hero, weapon manager, weapon and weapon config all
    /// exist. Switching, reloading or hit-back stops the camera animation. Otherwise the weapon's
    /// walk or idle camera clip plays every frame.
    /// </summary>
    private void UpdateCameraAnimation()
    {
        if (fvCamera == null || status == null || hero == null || hero.weaponMgr == null ||
            hero.weaponMgr.curWeapon == null ||
            hero.weaponMgr.curWeapon.config == null)
        {
            return;
        }

        if (status.switchWeapon || status.reloadWeapon || status.hitBack)
        {
            fvCamera.StopAni();
        }
        else
        {
            string ani;
            if (status.move)
            {
                ani = hero.weaponMgr.curWeapon.config.CameraWalkAni;
                fvCamera.PlayAni(ani);
            }
            else
            {
                ani = hero.weaponMgr.curWeapon.config.CameraIdleAni;
                fvCamera.PlayAni(ani);
            }
        }
    }

    public bool isGround
    {
        get { return m_isGrounded; }
    }

    public HeroMain hero
    {
        get { return m_hero as HeroMain; }
    }

    public HeroModelUnitCtrlMain heroCtrl
    {
        get { return m_heroCtrl as HeroModelUnitCtrlMain; }
    }

    public HeroStatusMain status
    {
        get { return m_status as HeroStatusMain; }
    }

    public Vector3 forward
    {
        get { return transform.forward; }
    }

    /// <summary>
    /// The switch methods set the weapon's layer from this after changing the view mode, so the new
    /// mode decides the layer.
    /// </summary>
    public override int layer
    {
        get
        {
            if (viewMode != EUnitViewMode.FV)
            {
                return Constant.HeroLayer;
            }

            return Constant.MainPlayerLayer;
        }
    }

    public FVCamera fvCamera
    {
        get { return m_fvCamera; }
    }

    public HeroGravity gravity
    {
        get { return m_gravity; }
        set { m_gravity = value; }
    }

    /// <summary>
    /// The same flag adds or removes both listeners, so InitMgr and Release stay paired.
    /// </summary>
    private void AddOrRemoveListeners(bool add)
    {
        GameDispatcher.AddOrRemoveEventListener<float>("mainplayer_change_gravity", OnChangeGravity, add);
        GameDispatcher.AddOrRemoveEventListener<bool>("mainplayer_freeze_pos", OnFreezePos, add);
    }

    private void OnChangeGravity(float value)
    {
        m_gravity.ChangeGravity(value);
    }

    /// <summary>
    /// Each call adjusts the nesting count by one and clears gravity speed, so the vertical
    /// velocity does not carry over after a freeze or an unfreeze. The count stays at zero when an
    /// unfreeze arrives after Die has reset it.
    /// </summary>
    private void OnFreezePos(bool freeze)
    {
        m_freezeCount = Mathf.Max(0, m_freezeCount + (freeze ? 1 : -1));
        m_gravity.ClearSpeed();
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        gravity.OnControllerColliderHit(hit);
    }

    #region SwitchView

    public override bool active
    {
        get { return base.active; }
        // Setting the value also shows or hides the first-view camera slot. Activating also
        // reattaches the scene camera.
        set
        {
            base.active = value;
            SetFvCamActive(active);
            if (value)
            {
                AttachSceneCamera();
            }
        }
    }

    protected virtual void CreateTVModel()
    {
        m_tvModel = new HeroModelTv();
        m_tvModel.Init(hero.heroModelCfg.ModelTV, hero);
    }

    /// <summary>
    /// Hides the first-view camera, detaches the current camera mode and switches to the revive
    /// camera. It then asks for a standing third-view model at the hero's position and facing. The
    /// loaded callback targets the camera only if revive mode is still current and the unit is not
    /// released, so a late load cannot take over another view.
    /// </summary>
    public void SwitchReviveView()
    {
        m_viewMode = EUnitViewMode.REVIVE;

        SetFvCamActive(false);
        if (CameraManager.singleton.cameraCtrl.curMode != null)
            CameraManager.singleton.cameraCtrl.curMode.SetTarget(null);
        var cameraCtrl = CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainRevive>();

        var slot = new UIEntityModel.UIEntityModelSlot
        {
            type = (int) UIEntityModel.SlotType.Hero,
            pos = position,
            face = forward,
            model = hero.heroModelCfg.ModelTV,
            isShowModel = true,
            isLoaded = false,
            animation = "stand"
        };
        UIModelManager.Instance.AddNewModelAction(slot);

        UIModelManager.Instance.AddModelLoadedListener(a =>
        {
            if (CameraManager.singleton.cameraCtrl.curMode != cameraCtrl
                || m_released)
            {
                return;
            }

            cameraCtrl.SetTarget(UIModelManager.Instance.GetTransform());
            hero.UpdateBuffEffect(UIModelManager.Instance.GetGameObject().transform);
        });
    }

    /// <summary>
    /// Acts only from REVIVE. If the revive camera is current, it is released and DelayDo runs
    /// after 0.15 s. That timer id is not stored, so SwitchFV cannot cancel it.
    /// </summary>
    public void SwitchFVFromReviveView()
    {
        if (m_viewMode != EUnitViewMode.REVIVE)
            return;

        m_viewMode = EUnitViewMode.FV;

        if (CameraManager.singleton.cameraCtrl.curMode is SceneCameraMode_HeroMainRevive)
        {
            var cameraCtrl = CameraManager.singleton.cameraCtrl.curMode as SceneCameraMode_HeroMainRevive;
            cameraCtrl.Release();
            const float delay = 0.15f;
            TimerManager.SetTimeOut(delay, DelayDo);
        }
    }

    /// <summary>
    /// Clears pending UI model actions and puts the first-view camera back. Buff effects then move
    /// back onto the hero's own transform.
    /// </summary>
    private void DelayDo()
    {
        UIModelManager.Instance.ClearActions();
        CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainFV>();
        AttachSceneCamera();
        SetFvCamActive(true);
        hero.UpdateBuffEffect(transform);
    }

    /// <summary>
    /// Does nothing when already in TV or when the third-view model is missing or not loaded. Any
    /// pending delayed FV switch is cancelled. The mode is set before the weapon layer, so layer
    /// returns HeroLayer, and aniCtrl now means the third-view animator.
    /// </summary>
    public void SwitchTV()
    {
        if (m_viewMode == EUnitViewMode.TV)
            return;

        if (heroModelTv == null || !heroModelTv.isLoaded) return;

        if (m_switchFvTimerId != -1)
        {
            TimerManager.RemoveTimeOut(m_switchFvTimerId);
            m_switchFvTimerId = -1;
        }

        m_viewMode = EUnitViewMode.TV;

        if (m_hero.weaponMgr != null && m_hero.weaponMgr.curWeapon != null)
        {
            m_hero.weaponMgr.curWeapon.Switch(true);
            m_hero.weaponMgr.curWeapon.SetLayer(layer);
        }

        ET.Client.SceneCameraMode_HeroMain cameraCtrl = CameraManager.singleton.cameraCtrl.SwitchMode<ET.Client.SceneCameraMode_HeroMain>();
        // Copies the first-view pose and camera-target pose onto the third-view model so the view
        // continues without a jump.
        heroModelTv.SetPoition(transform.localPosition, transform.eulerAngles, sceneCameraTarget.localPosition,
            sceneCameraTarget.localEulerAngles);
        cameraCtrl.SetTarget(m_tvModel.sceneCameraTarget);
        aniCtrl.SetBool("move", status.move);
        heroModelTv.SetActive(true);
        heroModelTv.ResetHorizAngle();

        m_hero.UpdateBuffEffect(heroModelTv);

        GameDispatcher.Dispatch<em_FightSceneCamera_Type>("hero_main_switch_view", em_FightSceneCamera_Type.TvMode);
    }

    /// <summary>
    /// Runs the same checks and steps as SwitchTV.
    /// </summary>
    public void SwitchTVZenyatta(float dis)
    {
        if (m_viewMode == EUnitViewMode.TV)
            return;

        if (heroModelTv == null || !heroModelTv.isLoaded) return;

        if (m_switchFvTimerId != -1)
        {
            TimerManager.RemoveTimeOut(m_switchFvTimerId);
            m_switchFvTimerId = -1;
        }

        m_viewMode = EUnitViewMode.TV;

        if (m_hero.weaponMgr != null && m_hero.weaponMgr.curWeapon != null)
        {
            m_hero.weaponMgr.curWeapon.Switch(true);
            m_hero.weaponMgr.curWeapon.SetLayer(layer);
        }

        var cameraMode = CameraManager.singleton.cameraCtrl.SwitchMode<ET.Client.SceneCameraMode_HeroMain>();
        heroModelTv.SetPoition(transform.localPosition, transform.eulerAngles, sceneCameraTarget.localPosition, sceneCameraTarget.localEulerAngles);
        cameraMode.SetTarget(m_tvModel.sceneCameraTarget);
        aniCtrl.SetBool("move", status.move);
        heroModelTv.SetActive(true);
        heroModelTv.ResetHorizAngle();

        m_hero.UpdateBuffEffect(heroModelTv);

        GameDispatcher.Dispatch<em_FightSceneCamera_Type>("hero_main_switch_view", em_FightSceneCamera_Type.TvMode);
    }

    /// <summary>
    /// Marks FV at once. If the TV camera mode is current, it is released and SwitchFV is scheduled
    /// in 0.15 s, with the id kept so SwitchTV or a direct SwitchFV can cancel it.
    /// </summary>
    public void SwitchFVDelay()
    {
        if (m_viewMode == EUnitViewMode.FV)
            return;

        m_viewMode = EUnitViewMode.FV;

        if (CameraManager.singleton.cameraCtrl.curMode is ET.Client.SceneCameraMode_HeroMain)
        {
            var cameraCtrl = CameraManager.singleton.cameraCtrl.curMode as ET.Client.SceneCameraMode_HeroMain;
            cameraCtrl.Release();

            const float delay = 0.15f;
            m_switchFvTimerId = TimerManager.SetTimeOut(delay, SwitchFV);
        }
        else
        {
            SwitchFV();
        }
    }

    /// <summary>
    /// Goes on only in two cases: a delayed switch is pending and the mode is already FV, which is
    /// the timer call; or no timer is pending and the mode is not FV, which is a direct switch from
    /// TV or REVIVE.
    /// </summary>
    public void SwitchFV()
    {
        if ((m_switchFvTimerId == -1 && m_viewMode == EUnitViewMode.FV)
            || (m_switchFvTimerId != -1 && m_viewMode != EUnitViewMode.FV))
        {
            return;
        }

        if (m_switchFvTimerId != -1)
        {
            TimerManager.RemoveTimeOut(m_switchFvTimerId);
            m_switchFvTimerId = -1;
        }

        m_viewMode = EUnitViewMode.FV;
        // Expects a current weapon and a third-view model to be present.
        m_hero.weaponMgr.curWeapon.Switch(true);
        m_hero.weaponMgr.curWeapon.SetLayer(layer);
        SceneCameraMode_HeroMainFV cameraCtrl = CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainFV>();
        // Takes the third-view camera's rotation so the first-view direction matches.
        sceneCameraTarget.localEulerAngles = m_tvModel.sceneCameraTarget.localEulerAngles;
        cameraCtrl.SetTarget(sceneCameraTarget);
        SetFvCamActive(true);
        heroModelTv.SetActive(false);
        aniCtrl.SetBool("move", status.move);
        // A jump in progress keeps its animation instead of being cut to idle.
        if (!status.jump)
        {
            aniCtrl.Play("idle", -1, 0f);
        }

        Physics.IgnoreLayerCollision(Constant.PlayerLayer, Constant.MainPlayerLayer, false);

        m_hero.UpdateBuffEffect(m_hero.modelUnit);

        GameDispatcher.Dispatch<em_FightSceneCamera_Type>("hero_main_switch_view", em_FightSceneCamera_Type.FvMode);
    }

    #endregion

    /// <summary>
    /// Outside FV, including REVIVE, this returns the third-view model's animator, so m_tvModel
    /// must be set whenever the mode is not FV.
    /// </summary>
    public override ActionCtrlAni aniCtrl
    {
        get
        {
            if (m_viewMode != EUnitViewMode.FV)
            {
                return m_tvModel.aniCtrl;
            }

            return base.aniCtrl;
        }
    }

    /// <summary>
    /// Unity reports Euler angles from 0 to 360, so a small upward pitch reads as about 350, not
    /// -10. REVIVE returns 0.
    /// </summary>
    protected virtual float GetPitchAngle()
    {
        var pitchAngle = 0f;
        if (m_viewMode == EUnitViewMode.FV)
        {
            pitchAngle = m_fvCameraSlot.localEulerAngles.x;
        }
        else if (m_viewMode == EUnitViewMode.TV)
        {
            pitchAngle = heroModelTv.sceneCameraTarget.localEulerAngles.x;
        }

        return pitchAngle;
    }

    public float ColliderStepOffset
    {
        get { return m_characterController.stepOffset; }
    }

    /// <summary>
    /// Only TV uses the third-view model's slots. FV and REVIVE use the base model's.
    /// </summary>
    public override Transform GetSlot(string slotName)
    {
        if (m_viewMode == EUnitViewMode.TV)
        {
            return m_tvModel.GetSlot(slotName);
        }

        return base.GetSlot(slotName);
    }

    /// <summary>
    /// After a hit-back the hero stands and the server is told.
    /// </summary>
    public override void HitBackFinished()
    {
        base.HitBackFinished();
        Stand(true);
    }

    /// <summary>
    /// Same probe as IsRayGrounded, but tested only against the car layer.
    /// </summary>
    public bool IsOnCar()
    {
        var radius = ColliderRadius;
        var raycastHit = new RaycastHit();
        var spherePos = position + Vector3.up * radius;
        if (Physics.SphereCast(spherePos, radius, Vector3.down, out raycastHit,
            MaxGroundDist,
            Constant.CarMask))
        {
            var deltaDist = raycastHit.distance;
            if (deltaDist <= HeroWalkableAngleY)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only while on the car and in no move action; this decides whether Update parents the
    /// hero to the car.
    /// </summary>
    private bool IsStayOnCar()
    {
        return IsOnCar() && moveState == MoveActionState.None;
    }
}
