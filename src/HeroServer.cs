/*
 * Plays back server-sent hero updates smoothly by queueing them in m_actQueue and consuming them
 * one at a time. CachePos drops stale entries, enqueues the rest, and calls TweenNext when idle or
 * when a breakable entry is interrupted by a walk. TweenNext snaps when too many moves are queued
 * and speeds the queue up when it is backed up; otherwise it hands the next entry to ProcessTween,
 * which starts move-state animations and picks a tween time. Snaps and finished tweens end in
 * QuitToPos, which closes the old move state, runs the entry's non-move action and calls TweenNext
 * again until StopTween runs.
 */
using System;
using UnityEngine;

public class HeroServer : HeroBase
{
    public const string EVENT_TWEEN_POS_FINISHED = "event_tween_pos_finished";

    protected HeroActQueue m_actQueue;      //表现队列
    /// <summary>
    /// The entry being played. m_preTweenPosData is the one before it of any type, and
    /// m_preMoveData is the last movement entry (type 1) before it, used as the previous position
    /// and move state.
    /// </summary>
    protected HeroTweenData m_curTweenPosData;
    protected HeroTweenData m_preTweenPosData;

    protected HeroTweenData m_preMoveData;
    /// <summary>
    /// True while a queued move is tweening; when false, CachePos starts playback at once.
    /// </summary>
    protected bool m_tweening;

    protected float m_lastReceivePosTime;
    /// <summary>
    /// Index of the last entry played, truncated to short. A value of 0 means nothing has been
    /// played yet, and revive restores it.
    /// </summary>
    protected short m_lastTweenIndex;

    protected float m_lastAnglePitch;
    protected float m_clientMoveSpeed;

    protected float m_lastTweenTime;

    public override void Init(HeroInitParam param)
    {
        base.Init(param);

        m_actQueue = new HeroActQueue();
    }

    protected override void AddEvent()
    {
        base.AddEvent();
        AddEventListener(EVENT_TWEEN_POS_FINISHED, OnTweenFinished);
    }

    internal override void Handle_Actor_Heart(HeroActParam a)
    {
        // Messages are ignored while dead, before the model has loaded, or when the GM panel
        // disables scripted acts.
        if (!heroData.alive || modelUnit == null || !modelUnit.modelLoaded)
        {
            return;
        }

        if (GMPanel.singleton != null && !GMPanel.singleton.EnableScriptAct)
        {
            return;
        }

        CachePos(a);

        base.Handle_Actor_Heart(a);
    }

    #region skill

    /// <summary>
    /// Packets with index -1 skip the staleness check. Otherwise an index lower than the last one
    /// tweened is dropped, unless nothing has been tweened yet (index 0).
    /// </summary>
    internal virtual void CachePos(HeroActParam a)
    {
        if (a.index != -1)
        {
            if (m_lastTweenIndex != 0 && a.index < m_lastTweenIndex)
            {
                Logger.Error("CachePos 忽略过期坐标 index = " + a.index + " lastIndex = " + m_lastTweenIndex + " pos = " + a.pos + " prePos = " + (m_preMoveData == null ? "null" : m_preMoveData.pos.ToStrFloat()));
                return;
            }
        }

        a.aiNTween = isAI;//表现队列只给AI用服务器坐标
        m_actQueue.Enqueue(a);
        // Playback restarts now if idle, or if the current entry can be broken and the new one is
        // a walk. A breakable current entry first has its non-move action run without snapping its
        // position, and then the next entry is taken.
        if (!m_tweening || (m_curTweenPosData != null && m_curTweenPosData.canBreak && a.moveState == MoveActionState.Walk))
        {
            if (m_curTweenPosData != null && m_curTweenPosData.canBreak)
            {
                ToPos(m_curTweenPosData, false);
            }
            TweenNext();
        }
    }

    void TweenNext()
    {
        // When too many moves are queued for the AI or player limit, the hero snaps to the entry
        // DequeueLastPos returns. SetPosNow ends in QuitToPos, which calls TweenNext again for
        // anything left.
        int maxTweenPosNum = isAI ? SGlobalConfig.gameSetting.AIPosQueueMaxNum : SGlobalConfig.gameSetting.PosQueueMaxNum;
        if (m_actQueue.moveCount >= maxTweenPosNum)
        {
            Logger.Warning("队列中包太多瞬移到最后一个位置 MoveCnt = " + m_actQueue.moveCount + " MaxNum = " + maxTweenPosNum);
            HeroTweenData lastData = m_actQueue.DequeueLastPos();
            m_preTweenPosData = m_curTweenPosData;
            if (m_curTweenPosData != null && m_curTweenPosData.type == 1)
            {
                m_preMoveData = m_curTweenPosData;
            }
            m_curTweenPosData = lastData;
            SetPosNow(lastData, true);
            return;
        }

        int movePosCnt = m_actQueue.moveCount;
        if (movePosCnt > 0)
        {
            if (movePosCnt > SGlobalConfig.gameSetting.PosQueueNormalNum)
            {
                float leftPosSpeedUpFactor = isAI ? SGlobalConfig.gameSetting.AITweenSpeedUpFactor : SGlobalConfig.gameSetting.TweenSpeedUpFactor;
                // Playback speeds up in proportion to the backlog. With a factor of 1.5, a normal
                // count of 4 and 6 queued moves, the speed-up is 1.5 × 6 / 4 = 2.25; at or below
                // the normal count it resets to 1.
                float tweenSpeedUp = leftPosSpeedUpFactor * movePosCnt / SGlobalConfig.gameSetting.PosQueueNormalNum;
                m_actQueue.SpeedUp(tweenSpeedUp);
            }
            else
            {
                m_actQueue.SpeedUp(1);
            }
        }

        HeroTweenData nextData = m_actQueue.Dequeue();
        if (nextData != null)
        {
            // An entry marked noTween has its action run at once without moving, and the next
            // entry follows immediately.
            if (nextData.noTween)
            {
                ToPos(nextData, false);
                TweenNext();
                return;
            }
                
            ToPos(nextData);
            return;
        }

        //当有人跳跳到没有表现队列的状态，但是服务器队列已经没包，需要手动再加一个地面包
        HeroTweenData lastMove = (m_curTweenPosData != null && m_curTweenPosData.type == 1) ? m_curTweenPosData : m_preMoveData;
        if (lastMove != null && lastMove.moveState == MoveActionState.Jump)
        {
            Logger.Warning("跳跃没包，手动加包 index = " + m_lastTweenIndex);
            Vector3 pos = global::졶.SceneManager.GetGround(position);
            // Synthetic landing entry. Angle values of 4399 make ProcessTween leave rotation and
            // pitch alone, maxSpeed -1 skips the distance check, and canBreak lets the next walk
            // interrupt it. While still jumping, fakeJumpGroundData times the landing from its
            // distance, and it also stops a following Jump entry from starting a new jump.
            nextData = new HeroTweenData()
            {
                type = 1,
                pos = pos,
                angleY = 4399,
                anglePitch = 4399,
                clientSpeed = -1,
                maxSpeed = -1,
                index = m_lastTweenIndex,
                canBreak = true,
                moveState = MoveActionState.Walk,
                fakeJumpGroundData = true
            };
            ToPos(nextData);
            return;
        }
            
        // Reached only when the queue is empty and the last movement was not a jump.
        StopTween();
    }

    /// <summary>
    /// Shifts the history before processing. Only movement entries become m_preMoveData, so fire or
    /// reload entries do not replace the previous position.
    /// </summary>
    internal void ToPos(HeroTweenData tweenData)
    {
        m_tweening = true;
        m_preTweenPosData = m_curTweenPosData;
        if (m_curTweenPosData != null && m_curTweenPosData.type == 1)
        {
            m_preMoveData = m_curTweenPosData;
        }
        m_curTweenPosData = tweenData;

        ProcessTween(tweenData);
    }

    internal virtual void ProcessTween(HeroTweenData tweenData)
    {
        float maxSpeed = tweenData.maxSpeed;
        m_lastTweenIndex = (short)tweenData.index;

        // Only movement entries drive state changes. None or Conveye ends any active climb, jump,
        // fly, drag or hook. Jump and DoubleJump start only when the previous movement was a real
        // entry in a different state, and Hitback only when the previous movement was not a jump;
        // with no previous movement, none of the three start.
        if (tweenData.type == 1)
        {
            switch (tweenData.moveState)
            {
                case MoveActionState.None:
                case MoveActionState.Conveye:
                    if (status.climb)
                    {
                        ClimbFinish();
                    }
                    if (status.jump)
                    {
                        OnJumpFinished();
                    }
                    if (status.fly)
                    {
                        status.fly = false;
                        if (heroCfg.HasWing)
                        {
                            modelUnit.aniCtrl.SetBool("fly", false);
                        }
                        OnJumpFinished();
                    }
                    if (status.drag)
                    {
                        DragFinish();
                    }
                    if (status.hook)
                    {
                        HookFinish();
                    }
                    PlayMoveAni(false);
                    break;
                case MoveActionState.Walk:    
                    if (status.fly)
                    {
                        status.fly = false;
                        if (heroCfg.HasWing)
                        {
                            modelUnit.aniCtrl.SetBool("fly", false);
                        }
                        OnJumpFinished();
                    }
                    if (status.hook)
                    {
                        HookFinish();
                    }
                    if (m_preMoveData == null)
                    {
                        PlayMoveOrStandAni(tweenData.pos, position);
                    }
                    else
                    {
                        PlayMoveOrStandAni(tweenData.pos, m_preMoveData.pos);
                    }
                    break;
                case MoveActionState.Jump:
                    if (m_preMoveData != null && !m_preMoveData.fakeJumpGroundData && m_preMoveData.moveState != MoveActionState.Jump)
                    {
                        if (status.climb)
                        {
                            ClimbFinish();
                        }
                        Jump();
                    }
                    break;
                case MoveActionState.DoubleJump:
                    if (m_preMoveData != null && !m_preMoveData.fakeJumpGroundData && m_preMoveData.moveState != MoveActionState.DoubleJump)
                    {
                        if (status.climb)
                        {
                            ClimbFinish();
                        }
                        moveState = MoveActionState.DoubleJump;
                        Jump();
                    }
                    break;
                case MoveActionState.Fly:
                    Fly();
                    if (m_preMoveData == null)
                    {
                        PlayMoveOrStandAni(tweenData.pos, position);
                    }
                    else
                    {
                        PlayMoveOrStandAni(tweenData.pos, m_preMoveData.pos);
                    }
                    break;
                case MoveActionState.Hitback:
                    if (m_preMoveData != null && m_preMoveData.moveState != MoveActionState.Jump)
                    {
                        HitBack();
                    }
                    break;
                case MoveActionState.Climb:
                    Climb();
                    break;
                case MoveActionState.Drag:
                    Drag();
                    break;
                case MoveActionState.Hook:
                    Hook();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        float tweenPosTime = 0;
        float tweenRotTime = 0;
        Vector3 pos = tweenData.pos;

        // Conveye and over-long moves snap with time 0; with OPPosDelayTime 0.5 and maxSpeed 8,
        // any move of 4 units or more snaps. While jumping, a synthetic landing takes distance ×
        // TweenFakeJumpSpeed, a walk after a jump takes TweenJumpGroundTime, other moves take
        // TweenJumpTime, and a non-move entry gets -2. Otherwise the entry's own tweenTime is
        // used, and rotation takes the same time.
        if (position != pos)
        {
            if (m_curTweenPosData.moveState == MoveActionState.Conveye)
            {
                tweenPosTime = 0;
            }
            else if (maxSpeed > 0 && Vector3.SqrMagnitude(pos - position) >= Mathf.Pow(SGlobalConfig.gameSetting.OPPosDelayTime * maxSpeed, 2))
            {
                tweenPosTime = 0;
                Logger.Error("本次移动距离过大，直接瞬移 " + Vector3.Distance(pos, position) + " >= " + SGlobalConfig.gameSetting.OPPosDelayTime * maxSpeed);
            }
            else
            {
                if (status.jump)
                {
                    if (m_curTweenPosData.type == 1)
                    {
                        if (m_curTweenPosData.fakeJumpGroundData)
                        {
                            tweenPosTime = Vector3.Distance(position, pos) * SGlobalConfig.gameSetting.TweenFakeJumpSpeed;
                        }
                        else if (m_preTweenPosData != null && m_preTweenPosData.moveState == MoveActionState.Jump && m_curTweenPosData.moveState == MoveActionState.Walk)
                        {
                            tweenPosTime = SGlobalConfig.gameSetting.TweenJumpGroundTime;
                        }
                        else
                        {
                            tweenPosTime = SGlobalConfig.gameSetting.TweenJumpTime;
                        }
                    }
                    else
                    {
                        tweenPosTime = -2;
                    }
                }
                else
                {
                    tweenPosTime = tweenData.tweenTime;
                }
                tweenRotTime = tweenPosTime;
            }
        }
        else if (tweenData.angleY != 4399 && tweenData.angleY != eulerAngles.y)
        {
            tweenRotTime = SGlobalConfig.gameSetting.TweenTime;
        }

        if (tweenData.angleY != 4399 && tweenData.angleY != eulerAngles.y)
        {
            ToRot(tweenRotTime, tweenData.angleY);
        }

        if (tweenData.anglePitch != 4399)
        {
            m_lastAnglePitch = tweenData.anglePitch;
            modelUnit.SetPitchAngle(m_lastAnglePitch, tweenRotTime);
        }
       
        m_lastTweenTime = tweenPosTime;
        // An unchanged position leaves the time at 0, so it goes through SetPosNow along with
        // every snap; only -2 reaches OnTweenFinished directly. Both paths end in QuitToPos.
        if (position == pos || tweenPosTime == -2 || tweenPosTime == 0)
        {
            if (tweenPosTime == 0)
            {
                SetPosNow(tweenData, false);
            }
            else
            {
                OnTweenFinished();
            }  
        }
        else
        {
            if (tweenPosTime > 0)
            {
                // Speed is distance over time; for example, 3 units in 0.25 s gives 12.
                clientMoveSpeed = Vector3.Magnitude(tweenData.pos - position) / tweenPosTime;
            }
            else if (tweenPosTime < 0)
            {
                // Any other negative time is logged and treated as 0.
                Logger.Error("TweenTime Error " + tweenPosTime + " " + tweenData.tweenTime + " " + tweenData.speedUpFactor);
                tweenPosTime = 0f;
            }
            status.move = true;
            moveState = MoveActionState.Walk;
            ToPos(tweenPosTime, pos);
        }
    }

    private void OnTweenFinished()
    {
        QuitToPos(false);
    }

    /// <summary>
    /// Clears m_tweening, so a snap counts as a finished tween.
    /// </summary>
    public override void SetPosNow(Vector3 pos)
    {
        base.SetPosNow(pos);
        m_tweening = false;
    }

    void QuitToPos(bool isMapEnd)
    {
        m_tweening = false;
        // A dead hero stops here, so the queue does not advance until revive clears it.
        if (!heroData.alive)
        {
            return;
        }

        HeroTweenData preData = m_preMoveData;
        HeroTweenData curData = m_curTweenPosData;
        // When the current movement entry is in a different state from the previous movement, the
        // finish hook for the old state runs; for example, a climb followed by a walk calls
        // ClimbFinish.
        if (preData != null && curData != null && curData.type == 1)
        {
            switch (preData.moveState)
            {
                case MoveActionState.None:
                    break;
                case MoveActionState.Walk:
                    break;
                case MoveActionState.Fly:
                    break;
                case MoveActionState.Conveye:
                    break;
                case MoveActionState.Jump:
                case MoveActionState.DoubleJump:
                    if (curData.moveState != MoveActionState.Jump && curData.moveState != MoveActionState.DoubleJump)
                    {
                        OnJumpFinished();
                    }
                    break;
                case MoveActionState.Hitback:
                    if (curData.moveState != MoveActionState.Hitback)
                    {
                        HitBackFinish();
                    }
                    break;
                case MoveActionState.Climb:
                    if (curData.moveState != MoveActionState.Climb)
                    {
                        ClimbFinish();
                    }
                    break;
                case MoveActionState.Drag:
                    if (curData.moveState != MoveActionState.Drag)
                    {
                        DragFinish();
                    }
                    break;
                case MoveActionState.Hook:
                    if (curData.moveState != MoveActionState.Hook)
                    {
                        HookFinish();
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        // Runs the current entry's non-move action and marks the hero idle if no moves remain. It
        // then continues with TweenNext, which closes the playback loop.
        ToPos(m_curTweenPosData, false);

        if (m_actQueue.moveCount <= 0)
        {
            status.move = false;
            moveState = MoveActionState.None;
        }
        TweenNext();
    }

    /// <summary>
    /// Dispatches a queued non-move entry to its protocol handler. Movement entries (type 1) and
    /// unlisted types do nothing here.
    /// </summary>
    void ToPos(HeroTweenData tweenData, bool snapPos)
    {
        m_tweening = false;
        if (tweenData != null)
        {
            if (snapPos)
            {
                SetPosNow(tweenData, true);
            }

            switch (tweenData.type)
            {
                case 1:
                    break;
                case 2:
                    Proto_Fire(tweenData.fireProto);
                    if (tweenData.cameraRot != GameDefine.GameConst.INVALID_POSITION)
                    {
                        FireCameraRot(tweenData.cameraRot);
                    }
                    // Clearing a fire entry that is current means a later ToPos(m_curTweenPosData,
                    // false) from CachePos or QuitToPos cannot fire it a second time.
                    if (tweenData == m_curTweenPosData)
                    {
                        m_curTweenPosData = null;
                    }
                    break;
                case 6:
                    Proto_SwitchWeapon(tweenData.switchWeaponProto);
                    break;
                case 3:
                    Proto_Reload(tweenData.relodProto);
                    break;
                case 4:
                    Proto_WeaponMotion(tweenData.weaponMotionProto);
                    break;
                case 5:
                    Proto_CancelSkill(tweenData.cancelSkillProto);
                    break;
                case 7:
                    Proto_AddMotion(tweenData.addMotionProto);
                    break;
                case 8:
                    Proto_DelMotion(tweenData.delMotionProto);
                    break;
            }
        }
    }

    /// <summary>
    /// Empty hook, called only when the fire entry carries a camera rotation other than
    /// INVALID_POSITION.
    /// </summary>
    protected virtual void FireCameraRot(Vector3 rot)
    {
        
    }

    void StopTween()
    {
        m_actQueue.Clear();
        modelUnit.StopTween();
        m_tweening = false;

        // Plays the standing animation only if the last entry was a movement.
        if (m_curTweenPosData != null && m_curTweenPosData.type == 1)
        {
            PlayMoveAni(false);
        }
    }

    /// <summary>
    /// Records the entry's index, snaps to its position (and rotation when asked), then continues
    /// the queue through QuitToPos. A null entry, such as one from an empty queue, does nothing.
    /// </summary>
    void SetPosNow(HeroTweenData tp, bool snapRot)
    {
        if (tp == null)
        {
            return;
        }

        m_lastTweenIndex = (short)tp.index;
        bool isNoPosChange = position == tp.pos;

        SetPosNow(tp.pos);
        if (snapRot)
        {
            SetRotNow(tp.angleY);
        }

        QuitToPos(isNoPosChange);
    }

    /// <summary>
    /// The target is recorded in heroData as the server position before the model starts tweening
    /// toward it.
    /// </summary>
    void ToPos(float time, Vector3 pos)
    {
        heroData.SetServerPos(pos);
        modelUnit.TweenPos(time, pos);
    }

    void ToRot(float time, float angle)
    {
        heroData.SetServerRot(angle);
        modelUnit.TweenRot(time, angle);
    }
    #endregion

    public float clientMoveSpeed
    {
        get
        {
            return m_clientMoveSpeed;
        }
        set
        {
            m_clientMoveSpeed = value;
        }
    }

    /// <summary>
    /// Each state hook forwards to the model unit and is virtual so subclasses can replace it.
    /// </summary>
    protected virtual void Jump()
    {
        modelUnit.Jump();
    }

    protected virtual void Fly()
    {
        modelUnit.Fly();
    }

    protected virtual void Climb()
    {
        modelUnit.Climb();
    }

    protected virtual void Drag()
    {
        modelUnit.Drag();
    }

    protected virtual void Hook()
    {
        modelUnit.Hook();
    }

    protected virtual void OnJumpFinished()
    {
        modelUnit.JumpFinished();
    }

    protected virtual void HitBack()
    {
        modelUnit.HitBack();
    }

    protected virtual void HitBackFinish()
    {
        modelUnit.HitBackFinished();
    }

    protected virtual void ClimbFinish()
    {
        modelUnit.ClimbFinished();
    }

    protected virtual void DragFinish()
    {
        modelUnit.DragFinished();
    }

    protected virtual void HookFinish()
    {
        modelUnit.HookFinished();
    }

    /// <summary>
    /// Resets playback so indices start over. After a revive, an entry with index 1 is accepted
    /// even if the last one played before death was 500.
    /// </summary>
    public override void Proto_Revive(HeroReviveParam param)
    {
        base.Proto_Revive(param);

        m_tweening = false;
        m_lastTweenIndex = 0;
        m_actQueue.Clear();
    }

    public void GameRoundEnd()
    {
        if (heroData.alive && !released)
        {
            // Snapping runs QuitToPos and may start another tween, so StopTween follows to clear
            // the queue. Only then is the hero dropped to the ground and every special state
            // ended.
            SetPosNow(m_actQueue.DequeueLastPos(), true);
            StopTween();

            FallOnTheGround();

            OnJumpFinished();
            HitBackFinish();
            ClimbFinish();
            DragFinish();
        }
    }

    public bool isModelLoaded
    {
        get
        {
            return heroData != null && modelUnit != null && modelUnit.modelLoaded;
        }
    }

    public virtual void FallOnTheGround()
    {
        // The ground lookup starts 0.3 units above the current position.
        position = global::졶.SceneManager.GetGround(position + new Vector3(0, 0.3f, 0));
    }

    /// <summary>
    /// Empty in this class; HeroOther forwards both hooks to its model unit.
    /// </summary>
    protected virtual void PlayMoveOrStandAni(Vector3 targetPos, Vector3 prePos)
    {
    }

    protected virtual void PlayMoveAni(bool isMove)
    {
    }
}
