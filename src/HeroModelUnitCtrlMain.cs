/*
 * Moves, turns and jumps the locally controlled hero, and applies its reactions to hit-back, drag
 * and hook. Init builds jump, hit-back, drag and hook sub-controllers. It registers them and an
 * input receiver with m_im, then subscribes to dispatcher events that Release removes again. Each
 * Update calls UpdateMove, which picks a direction and speed from input, from a forced setting or
 * from a stored airborne direction, and passes the frame's displacement to Move; auto-aim runs
 * after that. Nesting counters fed by disable events block movement and jumping. The Angel
 * subclass adds a fly controller and lets the jump key break a suspended guardian skill.
 */
using System;
using UnityEngine;

public class HeroModelUnitCtrlMain : HeroModelUnitCtrl {

    /// <summary>
    /// Direction used for movement while airborne with no input. UpdateMove clears it on landing
    /// and when input resumes.
    /// </summary>
    protected Vector3 m_tmpAutoMoveDirOnAir = Vector3.zero;
    HeroModelUnitInputReceiver m_inputReceiver;
    /// <summary>Seconds between two aim-target ray tests.</summary>
    const float AutoScanTime = 0.2f;
    protected JumpCtrlMain m_jumpCtrl;
    protected EptFloat m_moveSpeed;
    protected EptFloat m_speedAppend;
    protected HitBackCtrlMain m_hitBackCtrl;
    protected DragCtrlMain m_dragCtrl;
    HookCtrlMain m_hookCtrl;

    /// <summary>
    /// Adds deltaTime while auto-aim is enabled. It returns to 0 after each ray test and in Reset.
    /// </summary>
    protected float m_judgeScanTimeCounter = 0;
    /// <summary>
    /// Nesting count from "mainplayer_disable_move": each true adds one and each false removes one.
    /// UpdateMove runs only while the count is not above zero.
    /// </summary>
    protected int m_forbidMoveCounter = 0;
    /// <summary>
    /// Same nesting scheme for jumps, but a negative count is not logged. OnJumpKey blocks only
    /// while the count is above zero.
    /// </summary>
    protected int m_forbidJumpCounter = 0;
    /// <summary>
    /// m_isForceMove makes UpdateMove use m_tmpFixForceMove and m_forceMoveValue instead of input.
    /// m_isTmpMoveOnAir marks airborne drift as active. m_withToWorld makes forced moves pass true
    /// to Move.
    /// </summary>
    bool m_isForceMove = false, m_isTmpMoveOnAir = false, m_withToWorld = false;
    protected EptFloat m_forceMoveValue;           //managed moveSpeed by force
    protected Vector3 m_tmpFixForceMove;            //force move to a direction
    HeroModelUnitMain m_mainModelUnit;
    HeroModelUnitCtrlMain m_ctrl;
    float m_tmpMoveDirCounter;

    public override void Init(HeroBase hero, HeroModelUnit modelUnit) {
        base.Init(hero, modelUnit);
        m_jumpCtrl = new JumpCtrlMain();
        m_jumpCtrl.Init(modelUnitMain);
        m_im.Register(m_jumpCtrl);
        m_hitBackCtrl = new HitBackCtrlMain();
        m_hitBackCtrl.Init(modelUnitMain);
        m_im.Register(m_hitBackCtrl);
        m_dragCtrl = new DragCtrlMain();
        m_dragCtrl.Init(modelUnitMain);
        m_im.Register(m_dragCtrl);
        m_hookCtrl = new HookCtrlMain();
        m_hookCtrl.Init(modelUnitMain);
        m_im.Register(m_hookCtrl);

        m_inputReceiver = new HeroModelUnitInputReceiver();
        m_inputReceiver.onTurnToFace = OnLook;
        m_inputReceiver.onChangeAttackState = OnChangeAttackState;
        m_inputReceiver.onJumpOrStand = OnJumpKey;
        m_inputReceiver.onAimKey = OnAimDown;
        m_inputReceiver.onAimUpKey = OnAimUp;

        m_mainModelUnit = m_modelUnit as HeroModelUnitMain;
        // SetSpeed and ClearDownSpeed reach the jump controller through this cast of the model
        // unit's heroCtrl.
        m_ctrl = m_modelUnit.heroCtrl as HeroModelUnitCtrlMain;

        m_im.Register(m_inputReceiver);

        AutoAim.Init();
        AddTouchListener(true);

        // Each subscription here has a matching removal in Release; add and remove events in
        // pairs.
        GameDispatcher.AddEventListener("mainplayer_start_jump", OnJumpKey);
        GameDispatcher.AddEventListener<int, Vector3>("mainplayer_hit_back", OnHitBack);
        GameDispatcher.AddEventListener<int, Vector3>("mainplayer_Drag", OnDragByHitInfo);
        GameDispatcher.AddEventListener<Vector3>("car_move_position", CarMove);
        GameDispatcher.AddEventListener<bool>("in_car_trigger", OnInCarTrigger);
    }

    /// <summary>
    /// Undoes the subscriptions from Init, including the disable-move and disable-jump pair through
    /// AddTouchListener(false).
    /// </summary>
    public override void Release() {
        base.Release();
        AddTouchListener(false);

        GameDispatcher.RemoveEventListener("mainplayer_start_jump", OnJumpKey);
        GameDispatcher.RemoveEventListener<int, Vector3>("mainplayer_hit_back", OnHitBack);
        GameDispatcher.RemoveEventListener<int, Vector3>("mainplayer_Drag", OnDragByHitInfo);
        GameDispatcher.RemoveEventListener<Vector3>("car_move_position", CarMove);
        GameDispatcher.RemoveEventListener<bool>("in_car_trigger", OnInCarTrigger);
    }

    /// <summary>
    /// Clears the move-forbid counter and the scan timer; m_forbidJumpCounter keeps its value.
    /// </summary>
    public override void Reset() {
        base.Reset();
        m_forbidMoveCounter = 0;
        m_judgeScanTimeCounter = 0;
    }

    public override void RegEvent() {
        base.RegEvent();
    }

    public override void Update() {
        base.Update();
        UpdateMove();
        if (AutoAim.Enable) {
            AutoAim.Update();
            m_judgeScanTimeCounter += Time.deltaTime;
            // The ray test for an aim target runs once per AutoScanTime, not every
            // frame; LookFollow still runs every frame.
            if (m_judgeScanTimeCounter >= AutoScanTime) {
                // Setting the timer to 0 rather than subtracting drops any overshoot. At 60 fps
                // (about 0.0167 s a frame) the test runs roughly every 12–13 frames.
                m_judgeScanTimeCounter = 0;
                AutoAim.AutoAimTargetRayTest();
            }
            AutoAim.LookFollow();
        }
    }

    /// <summary>
    /// Uses the same handlers for adding and removing, so passing false undoes passing true.
    /// </summary>
    private void AddTouchListener(bool register) {
        GameDispatcher.AddOrRemoveEventListener<bool>("mainplayer_disable_move", DisableMove, register);
        GameDispatcher.AddOrRemoveEventListener<bool>("mainplayer_disable_jump", DisableJump, register);
    }

    public Vector3 GetTmpAutoMoveDirOnAir() {
        return m_tmpAutoMoveDirOnAir;
    }
    public void SetTmpAutoMoveDirOnAir(Vector3 val) {
        m_tmpAutoMoveDirOnAir = val;
    }
    /// <summary>
    /// Ends any running jump before setting the gravity speed; ClearSpeed passes 0.
    /// </summary>
    public void SetSpeed(float val) {
        this.m_ctrl.jumpCtrl.FinishedJump();
        m_mainModelUnit.gravity.SetSpeed(val);
    }
    public void ClearSpeed() {
        SetSpeed(0);
    }
    /// <summary>
    /// Ends the jump, then zeroes the gravity speed only when it is positive; zero or negative
    /// speeds are kept.
    /// </summary>
    public void ClearDownSpeed() {
        this.m_ctrl.jumpCtrl.FinishedJump();
        if (m_mainModelUnit.gravity.GetSpeed() > 0) m_mainModelUnit.gravity.SetSpeed(0);
    }

    public virtual void Die() {
        jumpCtrl.FinishedJump();
    }

    void OnChangeAttackState(bool attack) {
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="deltaX"></param>
    /// <param name="deltaY"></param>
    protected virtual void OnLook(float deltaX, float deltaY) {
        // ForbidLookAround drops the whole input, while the two axis flags zero only their own
        // delta.
        if (heroMain.ForbidLookAround)
            return;

        if (heroMain.ForbidLookLeftRight)
            deltaX = 0;

        if (heroMain.ForbidLookUpDown)
            deltaY = 0;

        //rotate camera
        float newX = modelUnitMain.sceneCameraTargetLocalEuler.x - deltaY;
        // The pitch is wrapped into -180..180 and then limited to ±90. Example: euler x 350 with
        // deltaY 5 gives 345, which wraps to -15. Example: x 80 with deltaY -20 gives 100, which
        // becomes 90.
        if (newX > 180) newX -= 360;
        else if (newX < -180) newX += 360;

        if (newX > 90)
            newX = 90;
        else if (newX < -90)
            newX = -90;

        newX = Mathf.Clamp(newX, -90, 90);
        modelUnitMain.LookRotate(newX, deltaX);
    }

    public virtual void TouchLookRotate(float pitch, float yaw)
    {
        // Yaw becomes deltaX, and pitch is negated into deltaY, so newX in OnLook becomes the
        // current pitch plus pitch.
        OnLook(yaw, -pitch);
    }

    /// <summary>
    /// for aim
    /// </summary>
    private void OnAimDown() {
    }

    private void OnAimUp() {
    }

    void OnInCarTrigger(bool trigger)
    {
        if (trigger)
        {
            // Pushes the hero 0.5 units away from the car along the car-to-hero line, because each
            // component of the unit vector is halved. If the hero stands exactly at the car
            // position, normalized is zero and the hero does not move.
            Vector3 newPos = Vector3.Scale((m_modelUnit.position - RoadDataManager.singleton.m_car.m_transform.position).normalized, new Vector3(0.5f, 0.5f, 0.5f));
            m_modelUnit.SetPosNow(newPos + m_modelUnit.position);
        }
    }

    private void CarMove(Vector3 newPosOffset) {
    }

    private bool InOnCar() {
        // True only while standing on the car with no move action running.
        return modelUnitMain.IsOnCar() && modelUnitMain.moveState == MoveActionState.None;
    }

    private void OnHitBack(int enitityId, Vector3 fullHitOffset) {
        m_hitBackCtrl.HitBackByBullet(enitityId, fullHitOffset);
    }

    private void OnDragByHitInfo(int enitityId, Vector3 fullHitOffset) {
        // Only entity id 809 starts a drag; every other id is ignored. The jump ends and drag
        // speed and time are set before DragByBullet reads them.
        if (enitityId != 809) 
            return;

        jumpCtrl.FinishedJump();
        m_dragCtrl.IsSpeedDrag = true;
        m_dragCtrl.DragSpeed = 9;//模拟击飞伤害
        m_dragCtrl.D_time = 4;//气动时间

        m_dragCtrl.DragByBullet(enitityId, fullHitOffset);
    }

    void DisableMove(bool disable) {
        if (disable) {
            m_forbidMoveCounter++;
        } else {
            m_forbidMoveCounter--;
            if (m_forbidMoveCounter < 0) {
                // Logged when a false arrives without a matching earlier true; the counter stays
                // negative.
                Logger.Error("错误，禁止移动加减次数不一致");
            }
        }
    }

    void DisableJump(bool disable) {
        if (disable) {
            m_forbidJumpCounter++;
        } else {
            m_forbidJumpCounter--;
        }
    }

    public virtual void OnJumpKey() {
        if (heroMain.ForbidJump)
            return;

        if (m_forbidJumpCounter > 0)
            return;

        // Passes the configured jump height and gravity, plus twice the gravity as the third
        // argument. Example: gravity 20 passes 20 and 40.
        m_jumpCtrl.Jump(heroMain.heroCfg.JumpHeight, heroMain.heroCfg.Gravity, heroMain.heroCfg.Gravity * 2.0f);
    }

    /// <summary>
    /// update move
    /// </summary>
    void UpdateMove()
    {
        // ForbidMove is skipped during a forced move. A dead hero or a positive forbid counter
        // stops even forced moves.
        if (heroMain.ForbidMove && !m_isForceMove)
        {
            return;
        }

        if (!heroMain.heroData.alive || m_forbidMoveCounter > 0)
        {
            return;
        }

        HeroStatusMain status = modelUnitMain.status;

        if (modelUnitMain.isGround && m_isTmpMoveOnAir)
        {
            m_isTmpMoveOnAir = false;
            m_tmpAutoMoveDirOnAir = Vector3.zero;
        }

        // The input direction from the receiver. Its length later scales the distance together
        // with the speed.
        Vector3 moveDir = m_inputReceiver.GetTurnMove();

        if (modelUnitMain.status.hitBack)
            moveDir = Vector3.zero;

        if (!m_isForceMove) {
            if (moveDir == Vector3.zero) {
                if (!m_isTmpMoveOnAir) {
                    // Drift starts only on a frame with no input while airborne and with a stored
                    // direction set.
                    if (!modelUnitMain.isGround && m_tmpAutoMoveDirOnAir != Vector3.zero) { //start
                        m_isTmpMoveOnAir = true;
                    }
                }
                if (m_isTmpMoveOnAir) {  //空中使用预设方向角度移动
                    moveDir = m_tmpAutoMoveDirOnAir;
                } else {
                    // The stop work runs once per stop: status.move goes false,
                    // "mainplayer_moving" false is sent, and the animator flag clears outside
                    // third-view mode. moveState is reset only when not on air.
                    if (status.move) {
                        status.move = false;

                        if (!status.onAir)
                            modelUnitMain.moveState = MoveActionState.None;

                        GameDispatcher.Dispatch("mainplayer_moving", false);
                        if (!modelUnitMain.InThirdViewMode()) modelUnitMain.aniCtrl.SetBool("move", false);
                    }
                    return;
                }
            } else if (m_isTmpMoveOnAir) {
                m_tmpAutoMoveDirOnAir = Vector3.zero;
                m_isTmpMoveOnAir = false;
            }

            // The drift direction also goes through GetMoveSpeed, so a negative z still applies
            // the backward factor.
            m_moveSpeed = (EptFloat)GetMoveSpeed(moveDir);
        } else {
            moveDir = m_tmpFixForceMove;
            m_moveSpeed = m_forceMoveValue;
        }

        MoveSpeedMonitor.Report((float)m_moveSpeed);
        // Example: direction (0,0,1), speed 5 and smoothDeltaTime 0.02 give a step of 0.1 units.
        moveDir = moveDir * (float)m_moveSpeed * Time.smoothDeltaTime;

        // Move gets true for normal movement and for forced moves with m_withToWorld, and false
        // for other forced moves.
        if (m_isForceMove && m_withToWorld) {
            heroMain.modelUnit.Move(moveDir, true);
        } else
            heroMain.modelUnit.Move(moveDir, !m_isForceMove);

        //update status
        if (!status.move) {
            status.move = true;
            GameDispatcher.Dispatch("mainplayer_moving", true);
            if (!status.fly && !modelUnitMain.InThirdViewMode()) modelUnitMain.aniCtrl.SetBool("move", true);
        }
    }


    /// <summary>
    /// Only the sign of dir.z matters here. Example: stand speed 4 with MoveSpeedPro 0.25 gives 5;
    /// a backward factor of 0.6 gives 3; SpeedModify 1.2 gives 3.6; SpeedFactor 0.5 gives 5.4.
    /// </summary>
    protected float GetMoveSpeed(Vector3 dir) {
        float speed = 0;
        //base speed
        speed = heroMain.status.standOrCrouch ?
                 (float)heroMain.heroProperty.StandMoveSpeed * (1.0f + (float)heroMain.heroProperty.MoveSpeedPro) :
                (float)heroMain.heroProperty.CrouchMoveSpeed * (1.0f + (float)heroMain.heroProperty.MoveSpeedPro);

        //较低倍数的速度
        if (dir.z < 0) {
            speed = speed * SGlobalConfig.gameSetting.MoveBackSpeedFactor;
        }

        //hero cfg speed respective
        if (heroMain.m_speedModify) {
            speed *= (float)heroMain.heroCfg.SpeedModify;
        }
        speed = ((float)global::졶.WorldManager.singleton.GetPlayModel().SpeedFactor + 1) * speed;
        return speed;
    }

    public void buffpeed(float speed)
    {

    }
    public float Getbuffpeed()
    {
        return (float)m_speedAppend;
    }
    public void SetBuffpeed(float speed)
    {
        m_speedAppend = (EptFloat)speed;
    }

    /// <summary>
    /// Calling with only false also sets the speed to 0 and the direction to zero through the
    /// defaults. The direction is not normalized, so its length scales the distance.
    /// </summary>
    public void SetForceMoveOnAir(bool val, float moveSpeed = 0, Vector3 dir = new Vector3(), bool withToWorld = false) {
        m_isForceMove = val;
        m_forceMoveValue = (EptFloat)moveSpeed;
        m_tmpMoveDirCounter = 0;
        m_tmpFixForceMove = dir;
        m_withToWorld = withToWorld;
    }

    public bool IsForceMove() {
        return m_isForceMove;
    }

    public HeroMain heroMain {
        get {
            return m_hero as HeroMain;
        }
    }

    public HeroModelUnitMain modelUnitMain {
        get {
            return m_modelUnit as HeroModelUnitMain;
        }
    }

    public Vector3 moveDir {
        get {
            return m_inputReceiver.GetTurnMove();
        }
    }

    /// <summary>
    /// Keeps the last moving frame's speed after stopping, because the stop branch returns before
    /// m_moveSpeed is reassigned.
    /// </summary>
    public override float moveSpeed {
        get {
            return (float)m_moveSpeed;
        }
    }

    public JumpCtrlMain jumpCtrl {
        get {
            return m_jumpCtrl;
        }
    }

    public HitBackCtrlMain hitBackCtrl {
        get {
            return m_hitBackCtrl;
        }
    }

    public DragCtrlMain dragCtrl {
        get {
            return m_dragCtrl;
        }
    }

    public override void DealHook(HeroBase hero) {
        base.DealHook(hero);

        // Example: own face (0,0,1) and toHooker (1,0,0) give a 90° angle with cross y = 1, so the
        // angle stays +90. A hooker on the other side gives -90.
        Vector3 toHooker = hero.centerPos - m_hero.centerPos;
        toHooker.Normalize();
        var vec = hero.face;
        float angle = Vector3.Angle(m_hero.face, toHooker);
        Vector3 cross = Vector3.Cross(m_hero.face, toHooker);
        if (cross.y < 0)
            angle = -angle;
        m_modelUnit.aniCtrl.SetBool("behook", true);
        m_hookCtrl.HookTurnToFace(toHooker.x, angle);

        TimerManager.SetTimeOut(0.5f, () => {
            m_jumpCtrl.FinishedJump();
            m_hookCtrl.IsSpeedHook = false;
            m_hookCtrl.D_time = ConfigManager.GetConfig<ConfigSSkill>().GetLine(10122).BackSwingTime;
            m_hookCtrl.HookSpeed = (ConfigManager.GetConfig<ConfigMotionLine>().GetLine(1202).MaxDistance + 1.5f * HookSkill.HookFaceDistance) / m_hookCtrl.D_time;
            // Runs each time it is called, reassigning the captured vec. If the hooker's face does
            // not point along toHooker, the target lies in front of the hooker. Otherwise it uses
            // the horizontal perpendicular of toHooker that is closer to the hooker's face.
            m_hookCtrl.GetCenter = () => {
                Vector3 dir;
                float temp = Vector3.Dot(hero.face, toHooker);
                if (temp <= 0.0f) {
                    vec = hero.face;
                } else {
                    dir = new Vector3(toHooker.z, toHooker.y, -toHooker.x);
                    if (Vector3.Dot(hero.face, dir) > 0.0f) {
                        vec = dir;
                    } else {
                        vec = new Vector3(-toHooker.z, toHooker.y, toHooker.x);
                    }
                }
                // Target offset is capped at HookFaceDistance. A ground hit along the ray, cast
                // only scale long, replaces the target.
                float scale = Mathf.Min(Vector3.Distance(m_hero.centerPos, hero.centerPos), HookSkill.HookFaceDistance);
                Vector3 t = hero.centerPos + vec * scale;

                Ray ray = new Ray(m_hero.centerPos, t - m_hero.centerPos);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, scale, Constant.GroundMask)) {
                    return hit.point;
                }

                return t;
            };
            m_hookCtrl.HookByBullet(1202, Vector3.zero);
        });
    }
}

/// <summary>
/// heroAngel stays null if the hero is not a HeroMainAngel; OnJumpKey checks for that.
/// </summary>
public class HeroModelUnitCtrlMainAngel : HeroModelUnitCtrlMain {
    HeroMainAngel heroAngel;
    AngelFlyCtrl m_angelFlyCtrl;

    public override void Init(HeroBase hero, HeroModelUnit modelUnit) {
        base.Init(hero, modelUnit);

        heroAngel = hero as HeroMainAngel;

        m_angelFlyCtrl = new AngelFlyCtrl();
        m_angelFlyCtrl.Init(modelUnitMain);
        m_im.Register(m_angelFlyCtrl);
    }

    public override void OnJumpKey() {
        // While the guardian skill is suspended, the jump key breaks the skill instead of jumping.
        if (heroAngel != null && heroAngel.guardianAngelSkill != null && heroAngel.guardianAngelSkill.isSuspend) {
            heroAngel.guardianAngelSkill.BreakSkill();
        } else
            base.OnJumpKey();
        
    }

    /// <summary>
    /// Ends the jump through the base method, then finishes any flight with FlyFinish(true).
    /// </summary>
    public override void Die() {
        base.Die();
        ClearState();
    }

    public override void ClearState() {
        if (angelFlyCtrl.IsFlying)
            angelFlyCtrl.FlyFinish(true);
    }

    public AngelFlyCtrl angelFlyCtrl {
        get {
            return m_angelFlyCtrl;
        }
    }
}
