/*
 * Provides the game's aim assist: it picks an enemy under the screen centre and turns the local
 * hero and its camera pitch towards that enemy. AddAutoTargetObject gives each other hero a
 * trigger capsule on the auto-target layer, and AutoAimTargetRayTest casts the centre ray against
 * those capsules to set AutoAimTarget. LookFollow, or AutoBattleAim for the auto-battle target,
 * then calls DoAutoAim each frame. DoAutoAim rotates the hero's yaw and the camera slot's pitch at
 * a rate from GetAngleAdjust. Update runs a follow-up trace timer and then a cooldown once aiming
 * stops, and Condition_CDed reads that cooldown to allow or block pitch correction. All state is
 * static, so Init must run before any screen-space query and Clear drops the cached camera and
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using BattleCore;

/// <summary>
/// 自动瞄向
/// </summary>
public static class AutoAim
{
    /// <summary>
    /// Vertical world-space offsets added to the head and hip bone positions, so the aim segment
    /// sits slightly below each bone.
    /// </summary>
    const float AIM_HEAD_POS_OFFEST_Y = -0.12f;
    const float AIM_HIPS_POS_OFFEST_Y = -0.08f;

    /// <summary>
    /// Two parallel sets of target plus head and hip bones: one for the auto-battle target and one
    /// for the manual aim-assist target. Each set is filled only by its property setter.
    /// </summary>
    static Transform m_bpAutoBattleTarget;
    static Transform m_bpAutoBattleHead;
    static Transform m_bpAutoBattleHips;
    static Transform m_bpAutoAimTarget;
    static Transform m_bpAutoAimHead;
    static Transform m_bpAutoAimHips;
    static Camera m_bMainCamera;
    /// <summary>
    /// Crosshair position in screen pixels. SetAimPos stores it as an offset added to the screen
    /// centre.
    /// </summary>
    static Vector2 m_vAimPos;
    static PanelSBattle sBattle_Psl;
    /// <summary>
    /// The previous frame's IsAutoAiming, used by Update to detect the frame on which aiming stops.
    /// </summary>
    static bool m_bWasAutoAiming;
    /// <summary>
    /// Becomes true once the player moves or touches the aim or move controls while a cooldown is
    /// pending; the cooldown only counts down while it is true.
    /// </summary>
    static bool m_bAimMove;
    /// <summary>
    /// Seconds the view has been off target; it counts up in DoAutoAim and is reset to 0 once
    /// aligned or when there is no target.
    /// </summary>
    static float m_fAutoAimTime;
    static float m_fAutoAimTraceTime;
    static float m_fAimCD;
    /// <summary>
    /// Seconds of manual aim-assist without player input; it raises the turn speed in
    /// GetAngleAdjust and is zeroed whenever the player is moving.
    /// </summary>
    static float m_fAutoAimAdjustTime;

    /// <summary>
    /// Does nothing when there is no local hero or no model. Otherwise it reuses or creates an
    /// "autoTarget" child, so calling it again on the same model keeps one target object.
    /// </summary>
    public static void AddAutoTargetObject(HeroModelUnit modelUnit)
    {
        if (HeroMain.singleton == null || modelUnit == null)
        {
            return;
        }

        Transform parent = modelUnit.transform;
        Transform autoTarget = parent.FindChild("autoTarget");
        if (autoTarget == null)
        {
            autoTarget = (new GameObject("autoTarget")).transform;
        }

        autoTarget.SetParent(parent.transform);
        autoTarget.localPosition = Vector3.zero;
        // The auto-target layer is what lets the RaycastAll in AutoAimTargetRayTest, masked by
        // LAYER_MASK_AUTOTARGET, hit this object.
        autoTarget.gameObject.layer = SGameSetting.LAYER_VALUE_AUTOTARGET;
        // The capsule is a trigger, so it is hit by raycasts without blocking movement.
        // AutoAimSpace resizes it later.
        CapsuleCollider col = ExtendFuncHelper.AddMissingComponent<CapsuleCollider>(autoTarget.gameObject);
        col.isTrigger = true;
        (modelUnit as HeroModelUnitOther).AddCollider(col);
        var autoAimSpace = ExtendFuncHelper.AddMissingComponent<AutoAimSpace>(autoTarget.gameObject);
        autoAimSpace.Init(modelUnit.hero);
    }

    /// <summary>
    /// 是否可以自动瞄向
    /// </summary>
    public static bool IsCanAutoAim
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// 开关
    /// </summary>
    public static bool Enable
    {
        get
        {
            return m_bEnable;
        }
        set
        {
            m_bEnable = value;
        }
    }

    public static bool IsLockTarget
    {
        get
        {
            return (AutoAimTarget != null);
        }
    }

    /// <summary>
    /// 是否正在自动瞄向
    /// </summary>
    public static bool IsAutoAiming
    {
        get
        {
            return m_fAutoAimTime > 0f;
        }
    }

    /// <summary>
    /// 是否已经冷却
    /// </summary>
    static bool Condition_CDed
    {
        // True when no cooldown is pending, or when one is set but has not started counting
        // because the player has not moved since. Pitch correction in DoAutoAim is held back only
        // while a running cooldown is ticking.
        get
        {
            return m_fAimCD <= 0f || (m_fAimCD > 0f && !m_bAimMove);
        }
    }

    /// <summary>
    /// 是否拥有自动瞄向需要的武器
    /// </summary>
    static bool Condition_HasWeapon
    {
        get
        {
            if (HeroMain.singleton == null)
            {
                return false;
            }

            var weapon = HeroMain.singleton.weaponMgr.curWeapon;

            return false;
        }
    }

    /// <summary>
    /// 是否聚焦模式
    /// </summary>
    static bool Condition_FocusMode
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// 是否安全瞄向
    /// </summary>
    static bool Condition_SafeAim
    {
        get
        {
            return false;
        }
    }

    static bool Condition_AutoMove
    {
        get
        {
            // The battle panel is fetched lazily. While it is missing, or not initialised on the
            // call that fetches it, the player counts as not moving.
            if (sBattle_Psl == null)
            {
                sBattle_Psl = UIManager.GetPanel<PanelSBattle>();
                if (sBattle_Psl == null || !sBattle_Psl.IsInited())
                {
                    return false;
                }
            }

            if (HeroMain.singleton == null || HeroMain.singleton.status == null)
            {
                return false;
            }
            
            // A finger id of -1 means no touch is assigned. Holding the aim or joystick finger, or
            // the hero's move flag, counts as player-driven movement.
            return sBattle_Psl.m_iAimFingerId != -1
                || sBattle_Psl.m_iJoyFingerId != -1
                || HeroMain.singleton.status.move;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        // The camera is cached here and used by TargetScreenPos, AutoAimTargetRay and
        // ScreenCenterRay, so those need Init to run first.
        m_bMainCamera = global::CameraManager.singleton.camera;
        sBattle_Psl = UIManager.GetPanel<PanelSBattle>();
        SetAimPos(Vector2.zero);
    }

    /// <summary>
    /// 清理缓存
    /// </summary>
    public static void Clear()
    {
        sBattle_Psl = null;
        m_bMainCamera = null;
        // Setting through the property also clears the cached head and hip bones.
        AutoAimTarget = null;
    }

    /// <summary>
    /// 自动瞄向追踪时间
    /// </summary>
    static void Start_Trace()
    {
        // The trace period comes from the first row of the role constants. A zero trace time skips
        // straight to the cooldown.
        m_fAutoAimTraceTime = ConfigManager.GetConfig<ConfigRoleConst>().m_dataArr[0].autoAimTraceTime;
        if (m_fAutoAimTraceTime == 0f)
        {
            Start_AimCD();
        }
    }

    /// <summary>
    /// 自动瞄向冷却时间
    /// </summary>
    static void Start_AimCD()
    {
        // A positive cooldown starts paused (m_bAimMove false) until Update sees the player move.
        m_fAimCD = ConfigManager.GetConfig<ConfigRoleConst>().m_dataArr[0].autoAimCoolDownTime;
        if (m_fAimCD > 0f)
        {
            m_bAimMove = false;
        }
    }

    /// <summary>
    /// 取准星偏离量
    /// </summary>
    /// <param name="vPos"></param>
    static void SetAimPos(Vector2 vPos)
    {
        // Example: on a 1920x1080 screen, passing zero stores (960, 540), the exact centre;
        // GetCurAimPos subtracts the centre again to get the offset back.
        m_vAimPos = vPos + new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
    }

    /// <summary>
    /// 取准星偏离量(用于界面显示)
    /// </summary>
    public static Vector2 GetCurAimPos()
    {
        Vector2 vPos = m_vAimPos - new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        return vPos;
    }
    public static Ray CurAimRay
    {
        get
        {
            return CameraManager.singleton.camera.ScreenPointToRay(m_vAimPos);
        }
    }

    public static Ray AutoAimTargetRay
    {
        get
        {
            // A ray through the assisted aim point on the target. DoAutoAim uses its direction as
            // the desired view direction.
            return m_bMainCamera.ScreenPointToRay(TargetScreenPos);
        }
    }

    public static Ray ScreenCenterRay
    {
        get
        {
            return m_bMainCamera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f));
        }
    }

    /// <summary>
    /// 自动瞄准屏幕位置
    /// </summary>
    public static Vector2 CrossHairUIPos
    {
        get
        {
            // The aim point as an offset from the screen centre, in pixels, for positioning the
            // crosshair UI.
            Vector2 v = (Vector2)TargetScreenPos - new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
            return v;
        }
    }

    /// <summary>
    /// 自动战斗锁定的目标
    /// </summary>
    public static Transform AutoBattleTarget
    {
        get
        {
            return m_bpAutoBattleTarget;
        }
        set
        {
            // Head and hip bones are looked up only when the target changes. A target without a
            // "Bip_Head" or "Bip_Hips" child uses its own root for that point.
            if (value != m_bpAutoBattleTarget)
            {
                if (value == null)
                {
                    m_bpAutoBattleHead = null;
                    m_bpAutoBattleHips = null;
                }
                else
                {
                    m_bpAutoBattleHead = GameObjectHelper.FindChildByTraverse(value, "Bip_Head");
                    if (m_bpAutoBattleHead == null)
                    {
                        m_bpAutoBattleHead = value;
                    }
                    m_bpAutoBattleHips = GameObjectHelper.FindChildByTraverse(value, "Bip_Hips");
                    if (m_bpAutoBattleHips == null)
                    {
                        m_bpAutoBattleHips = value;
                    }
                }
            }
            m_bpAutoBattleTarget = value;
        }
    }

    /// <summary>
    /// 自动瞄准锁定的目标
    /// </summary>
    public static Transform AutoAimTarget
    {
        get
        {
            return m_bpAutoAimTarget;
        }
        set
        {
            if (value != m_bpAutoAimTarget)
            {
                if (value == null)
                {
                    m_bpAutoAimHead = null;
                    m_bpAutoAimHips = null;
                }
                else
                {
                    // As with the auto-battle target, a missing bone falls back to the target root.
                    m_bpAutoAimHead = GameObjectHelper.FindChildByTraverse(value, "Bip_Head");
                    if (m_bpAutoAimHead == null)
                    {
                        m_bpAutoAimHead = value;
                    }
                    m_bpAutoAimHips = GameObjectHelper.FindChildByTraverse(value, "Bip_Hips");
                    if (m_bpAutoAimHips == null)
                    {
                        m_bpAutoAimHips = value;
                    }
                }
            }
            m_bpAutoAimTarget = value;
        }
    }

    static Vector3 AIM_HEAD_POS_OFFEST
    {
        get
        {
            Vector3 v = m_bpAutoAimHead.position + new Vector3(0f, AIM_HEAD_POS_OFFEST_Y, 0f);
            return v;
        }
    }

    static Vector3 AIM_HIPS_POS_OFFEST
    {
        get
        {
            Vector3 v = m_bpAutoAimHips.position + new Vector3(0f, AIM_HIPS_POS_OFFEST_Y, 0f);
            return v;
        }
    }

    /// <summary>
    /// 目标屏幕位置
    /// </summary>
    public static Vector3 TargetScreenPos
    {
        get
        {
            // With no locked target, or with assist disabled, the plain screen centre is returned.
            if (AutoAimTarget != null && Enable)
            {
                Vector3 vCenter = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f);
                Vector3 vHeadPos = m_bMainCamera.WorldToScreenPoint(AIM_HEAD_POS_OFFEST);
                Vector3 vHipPos = m_bMainCamera.WorldToScreenPoint(AIM_HIPS_POS_OFFEST);

                Vector3 vResult = new Vector3();

                if (Condition_FocusMode)
                {
                    vResult.y = vCenter.y;
                    vResult.x = vHeadPos.x;
                    vResult.z = vHeadPos.z;
                }
                else
                {
                    // The screen-centre height is clamped between the projected hip and head, and
                    // x and z are interpolated along the hip-to-head segment at that height.
                    // Example: hip y 300, head y 500, centre y 540 clamps to 500 (t = 1, head x);
                    // a centre y of 400 gives t = 0.5, the midpoint of the two x values.
                    vResult.y = Mathf.Clamp(vCenter.y, vHipPos.y, vHeadPos.y);
                    vResult.x = Mathf.Lerp(vHipPos.x, vHeadPos.x, (vResult.y - vHipPos.y) / (vHeadPos.y - vHipPos.y));
                    vResult.z = Mathf.Lerp(vHipPos.z, vHeadPos.z, (vResult.y - vHipPos.y) / (vHeadPos.y - vHipPos.y));
                }

                // A negative z means the point is behind the camera, where WorldToScreenPoint
                // mirrors x, so x is flipped.
                if (vResult.z < 0)
                {
                    vResult.x = -vResult.x;
                }

                return vResult;
            }

            return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f);
        }
    }

    /// <summary>
    /// 当前目标是否一个可以自动瞄准的目标
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public static bool IsAutoAimTarget(Transform target)
    {
        GameObject target_go = target.gameObject;
        // The hero is looked up by the hash code of the transform's GameObject, so the transform
        // passed in should be the hero's root object.
        HeroBase target_play = global::졶.WorldManager.singleton.GetHeroByHash(target_go.GetHashCode());
        return IsAutoAimTarget(target_play);
    }

    static List<Transform> cached_aim_ray_results = new List<Transform>(10);

    /// <summary>
    /// 是否自动瞄准目标
    /// </summary>
    /// <param name="bpTarget"></param>
    /// <returns></returns>
    public static bool IsAutoAimTarget(HeroBase bpTarget)
    {
        // Line of sight is tested from the camera slot position rather than from the camera
        // itself.
        Vector3 v = CameraManager.singleton.positionSlot;
        if (bpTarget != null && bpTarget.canBeAttacked && bpTarget.isVisible)
        {
            if (bpTarget.isEnemy || HeroMain.singleton.heroCfg.ID == 1011)
            {
                // The target counts as visible when either the face or the centre point has no
                // building between it and the camera slot; both must be blocked to reject it.
                bool no_collide = !Physics.Linecast(v, bpTarget.face, SGameSetting.LAYER_MASK_BUILDING)
                    || !Physics.Linecast(v, bpTarget.centerPos, SGameSetting.LAYER_MASK_BUILDING);
                return no_collide;
            }
        }

        return false;
    }

    public static bool IsHitPosAimTarget(Vector3 centerPos, HeroBase bpTarget)
    {
        if (bpTarget != null && bpTarget.canBeAttacked && bpTarget.isVisible)
        {         
            // Same visibility rule as above, but measured from a caller-supplied position.
            bool no_collide = !Physics.Linecast(centerPos, bpTarget.face, SGameSetting.LAYER_MASK_BUILDING)
                || !Physics.Linecast(centerPos, bpTarget.centerPos, SGameSetting.LAYER_MASK_BUILDING);
            return no_collide;
        }

        return false;
    }

    /// <summary>
    /// 自动瞄向射线测试(准星)
    /// </summary>
    public static void AutoAimTargetRayTest()
    {
        RaycastHit[] rays = null;
        if (IsCanAutoAim)
        {
            // The ray through the screen centre reaches 1000 units and only hits auto-target
            // capsules.
            rays = Physics.RaycastAll(ScreenCenterRay, 1000f, SGameSetting.LAYER_MASK_AUTOTARGET);
        }
        if (rays != null && rays.Length > 0)
        {
            // Results are stored in a reused list to avoid allocating each call. Clearing first
            // leaves stale slots beyond this hit count as null, and only the first rays.Length
            // slots are read below.
            for (int i = 0; i < cached_aim_ray_results.Count; i++)
            {
                cached_aim_ray_results[i] = null;
            }

            int j = rays.Length;
            for (int i = 0; i < rays.Length; i++)
            {
                if (i >= cached_aim_ray_results.Count)
                {
                    // Each hit is stored as its root transform, which is the hero model that owns
                    // the autoTarget child.
                    cached_aim_ray_results.Add(rays[i].transform.root);
                }
                else
                {
                    cached_aim_ray_results[i] = rays[i].transform.root;
                }
            }

            int idx = -1;
            // Every entry must pass IsAutoAimTarget; among those, the one closest to the screen
            // centre horizontally is chosen.
            Vector3 q = m_bMainCamera.WorldToScreenPoint(cached_aim_ray_results[0].position);
            // The first entry is always checked. Later entries are checked only when they are
            // closer to the centre column than the best so far. Example with centre x 960: hits
            // projecting to x 1000 and 940 give distances 40 and 20, so the second replaces the
            // first if it passes the target check.
            for (int i = 0; i < j; i++)
            {
                Transform target = cached_aim_ray_results[i].root;
                Vector3 t = m_bMainCamera.WorldToScreenPoint(target.position);
                if (idx < 0 || Mathf.Abs(t.x - Screen.width*0.5f) < Mathf.Abs(q.x - Screen.width * 0.5f))
                {
                    if (IsAutoAimTarget(target))
                    {
                        idx = i;
                        q = t;
                    }
                }
            }
            // Only an entry that passed the target check is locked.
            if (idx >= 0)
            {
                // Switching to a different target clears any cooldown, so the new target gets full
                // pitch correction at once.
                if (cached_aim_ray_results[idx] != AutoAimTarget)
                {
                    m_fAimCD = 0f;
                    m_bAimMove = false;
                }

                AutoAimTarget = cached_aim_ray_results[idx];
                return;
            }
        }
        // Reached when nothing was hit or no hit passed the target check, which unlocks the
        // target.
        AutoAimTarget = null;
    }


    static bool m_bEnable = true;

    /// <summary>
    /// 逻辑驱动
    /// </summary>
    public static void Update()
    {
        // Outside battle, or without a local hero, no timers advance.
        if (! UIManager.IsBattle() || HeroMain.singleton == null)
        {
            return;
        }

        // Resets the crosshair to the screen centre every frame.
        SetAimPos(Vector2.zero);
        // While the trace timer runs, nothing else happens; when it reaches zero it is clamped and
        // the cooldown starts.
        if (m_fAutoAimTraceTime > 0f)
        {
            m_fAutoAimTraceTime -= Time.deltaTime;
            if (m_fAutoAimTraceTime <= 0f)
            {
                m_fAutoAimTraceTime = 0f;
                Start_AimCD();
            }
        }

        ////自动瞄向CD
        if (m_fAimCD > 0f)
        {
            // The cooldown drains only after the player has moved; until then each frame checks
            // for movement to start it.
            if (m_bAimMove)
            {
                m_fAimCD -= Time.deltaTime;
                if (m_fAimCD <= 0f)
                {
                    m_fAimCD = 0f;
                }
            }
            else
            {
                if (Condition_AutoMove)
                {
                    m_bAimMove = true;
                }
            }
        }

        // Fires once, on the frame IsAutoAiming goes from true to false, and starts the trace and
        // then cooldown sequence.
        if (!IsAutoAiming && m_bWasAutoAiming)
        {
            Start_Trace();
        }
        m_bWasAutoAiming = IsAutoAiming;
    }

    /// <summary>
    /// Turns the hero's yaw and the camera slot's pitch towards the target. Correction waits until
    /// the view has been off target for AIM_START_TIME. A null target only resets the aiming timer.
    /// </summary>
    public static void DoAutoAim(Transform target,bool isAutoBattle)
    {
        if(target!=null)
        {
            HeroMain hero = HeroMain.singleton;
            if (isAutoBattle)
            {
                Vector3 aimAngle;
                Vector3 dirRight;
                Quaternion qForward;
                Transform player_forward;
                Vector3 cameratargetangle;
              
                // Auto-battle aims from the camera slot towards the cached auto-battle hips bone,
                // which the AutoBattleTarget setter must have filled; the target argument only
                // gates this branch.
                aimAngle = Quaternion.LookRotation((m_bpAutoBattleHips.position - CameraManager.singleton.positionSlot).normalized).eulerAngles;
                dirRight = hero.eulerAngles;
                qForward = Quaternion.Euler(dirRight);
                player_forward = hero.modelUnit.sceneCameraTarget;
                cameratargetangle = player_forward.localEulerAngles;
                // Differences use raw Euler angles, so 359° and 1° read as 358°. RotateTowards
                // still turns the short 2° way, and the aim stays active until both differences
                // are within 0.1°.
                float ey = Mathf.Abs(dirRight.y - aimAngle.y);
                float ex = Mathf.Abs(cameratargetangle.x - aimAngle.x);
                if (ey > 0.1f || ex > 0.1f)
                {
                    m_fAutoAimTime += Time.deltaTime;
                    m_fAutoAimAdjustTime += Time.deltaTime;
                    // Turning starts only after AIM_START_TIME of continuous misalignment, so
                    // brief offsets are not corrected.
                    if (m_fAutoAimTime >= AutoAimConst.AIM_START_TIME)
                    {
                        float m_fEachFrameAdjust = GetAngleAdjust(isAutoBattle);
                        if (ey > 0.1f)
                        {
                            dirRight.y = aimAngle.y;
                            Quaternion qRight = Quaternion.Euler(dirRight);
                            // Only the y angle is replaced before rotating, so the hero keeps its
                            // pitch and roll and turns by at most the per-frame step.
                            hero.eulerAngles = Quaternion.RotateTowards(qForward, qRight, m_fEachFrameAdjust).eulerAngles;
                        }
                        // Pitch goes to the camera slot, not the hero. In auto-battle it is always
                        // applied; otherwise it needs focus mode off and Condition_CDed true.
                        if (ex > 0.1f && (isAutoBattle || !Condition_FocusMode && Condition_CDed))
                        {
                            cameratargetangle.x = aimAngle.x;
                            player_forward.localEulerAngles = Quaternion.RotateTowards(player_forward.localRotation, Quaternion.Euler(cameratargetangle), m_fEachFrameAdjust).eulerAngles;
                        }
                    }
                }
                else
                {
                    // Aligned within 0.1°: the reset makes IsAutoAiming false, and Update then
                    // starts the trace timer.
                    m_fAutoAimTime = 0f;
                }
                return;
            }
            else
            {
                Vector3 aimAngle;
                Vector3 dirRight;
                Quaternion qForward;
                Transform player_forward;
                Vector3 cameratargetangle;

                // Manual assist aims along the ray through TargetScreenPos, that is, the clamped
                // point on the hip-to-head segment.
                aimAngle = Quaternion.LookRotation(AutoAimTargetRay.direction).eulerAngles;
                dirRight = hero.eulerAngles;
                qForward = Quaternion.Euler(dirRight);
                player_forward = hero.modelUnit.sceneCameraTarget;
                cameratargetangle = player_forward.localEulerAngles;
                float ey = Mathf.Abs(dirRight.y - aimAngle.y);
                float ex = Mathf.Abs(cameratargetangle.x - aimAngle.x);
                if (ey > 0.1f || ex > 0.1f)
                {
                    m_fAutoAimTime += Time.deltaTime;
                    // Player movement zeroes the adjust time, so the speed ramp in GetAngleAdjust
                    // restarts once the player stops.
                    if (Condition_AutoMove)
                    {
                        m_fAutoAimAdjustTime = 0f;
                    }
                    else
                    {
                        m_fAutoAimAdjustTime += Time.deltaTime;
                    }
                    if (m_fAutoAimTime >= AutoAimConst.AIM_START_TIME)
                    {
                        float m_fEachFrameAdjust = GetAngleAdjust(isAutoBattle);
                        if (ey > 0.1f)
                        {
                            dirRight.y = aimAngle.y;
                            Quaternion qRight = Quaternion.Euler(dirRight);
                            hero.eulerAngles = Quaternion.RotateTowards(qForward, qRight, m_fEachFrameAdjust).eulerAngles;
                        }
                        if (ex > 0.1f && (isAutoBattle || !Condition_FocusMode && Condition_CDed))
                        {
                            cameratargetangle.x = aimAngle.x;
                            player_forward.localEulerAngles = Quaternion.RotateTowards(player_forward.localRotation, Quaternion.Euler(cameratargetangle), m_fEachFrameAdjust).eulerAngles;
                        }
                    }
                }
                else
                {
                    m_fAutoAimTime = 0f;
                }
                return;
            }
        }
        else
        {
            m_fAutoAimTime = 0f;

            return;
        }
    }

    /// <summary>
    /// Returns the maximum degrees to turn this frame: a fixed rate per second for auto-battle or
    /// while moving, otherwise a rate that ramps with idle aiming time. Each result is scaled by
    /// Time.deltaTime.
    /// </summary>
    static float GetAngleAdjust(bool isAutoBattle)
    {
        if (isAutoBattle)
        {
            return AutoAimConst.AIM_ANGLE_INC_AUTO_BATTLE * Time.deltaTime;
        }
        if (Condition_AutoMove)
        {
            return AutoAimConst.AIM_ANGLE_INC_MOVE * Time.deltaTime;
        }
        // Example: an adjust time 0.5 s past AIM_ADVANCE_ADJUST_TIME_AIM gives 0.5 extra, so the
        // rate is AIM_INC + 0.5 × AIM_INC_RATE, capped at AIM_INC_MAX. Before that point the extra
        // term is 0 and the rate is AIM_INC.
        float additionaltime = Mathf.Max(m_fAutoAimAdjustTime - AutoAimConst.AIM_ADVANCE_ADJUST_TIME_AIM, 0f);
        float m_fEachFrameAdjust = Mathf.Min(AutoAimConst.AIM_INC + additionaltime * AutoAimConst.AIM_INC_RATE, AutoAimConst.AIM_INC_MAX);
        // With assist disabled, the separate AIM_ANGLE_INC_PRE rate is used instead of the ramp.
        float angle_max = (m_bEnable ? m_fEachFrameAdjust : AutoAimConst.AIM_ANGLE_INC_PRE) * Time.deltaTime;

        return angle_max;
    }

    /// <summary>
    /// 自动战斗瞄准
    /// </summary>
    public static void AutoBattleAim()
    {
        // Auto-battle has priority. The aiming timer is reset only when neither an auto-battle nor
        // an aim-assist target exists, so LookFollow's timer is left alone.
        if (m_bpAutoBattleTarget != null)
        {
            DoAutoAim(m_bpAutoBattleTarget, true);
        }
        else
        {
            if (m_bpAutoAimTarget == null)
            {
                m_fAutoAimTime = 0f;
            }
        }
    }

    /// <summary>
    /// 非自动战斗时瞄向自动瞄准锁定的目标
    /// </summary>
    public static void LookFollow()
    {
        // Does nothing while an auto-battle target is set, leaving turning to AutoBattleAim.
        if (m_bpAutoBattleTarget == null)
        {
            if (m_bpAutoAimTarget != null)
            {
                DoAutoAim(m_bpAutoAimTarget, false);
            }
            else
            {
                m_fAutoAimTime = 0f;
            }
        }
    }
}
