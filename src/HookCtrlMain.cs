/*
 * Pulls a hero toward a hook point over a limited time, and turns the hero's yaw in steps toward a
 * stored angle. HookByBullet applies any pending yaw and ends a hook in progress. It then loads
 * the bullet config whose DamageMinDis limits the pull range. Hook stores the target, arms the
 * hook and resets its timer. Update pulls the unit each frame while time remains, pausing beyond
 * the range, and calls HookFinish when the timer runs out.
 */
using System;
using UnityEngine;

public class HookCtrlMain : IManager
{
    private bool m_IsSpeedHook;

    private HeroModelUnit m_Unit;
    /// <summary>
    /// 钩锁持续时间 ，时间一过 ，强制钩锁结束
    /// </summary>
    private float m_TotalHookTime = 4;
    /// <summary>
    /// 钩锁基础速度
    /// </summary>
    private float hookSpeed = 6;
    /// <summary>
    /// 中心点位置
    /// </summary>
    private Vector3 NextLerpTie = Vector3.zero;
    /// <summary>
    /// 上升时间
    /// </summary>
    private float UpTime = 2;

    /// <summary>
    /// 上升高度
    /// </summary>
    private float UpHeight = 0;

    private float m_hookCDTime;

    private bool hook;

    private bool isHooking;

    private bool leftHookTimesNull;

    /// <summary>
    /// Read on every pull frame, before isHooking is tested, so a bullet line must have been loaded
    /// by HookByBullet before Update pulls.
    /// </summary>
    private ConfigBulletLine currentLine;

    private float currentHookTime;

    /// <summary>
    /// Called each frame of a pull that is not a speed hook, to get the current pull target; it
    /// must be set before such a hook runs.
    /// </summary>
    public Func<Vector3> GetCenter;

    private float hookViewTime;

    private float turnx;
    public void Init(HeroModelUnit modelUnit)
    {
        m_Unit = modelUnit;
    }
    bool m_isTurn = false;
    public void HookTurnToFace(float rotX,float rotY)
    {
        // Sets the camera pitch at once; the yaw is kept in turnx and applied by Update.
        m_isTurn = true;

        m_Unit.sceneCameraTarget.localEulerAngles = new Vector3(rotX, 0, 0);
        turnx = rotY;
        // Update turns 10 degrees a frame in turnx's direction: +10, -10, or 0 when there is no
        // turn.
        orginalTurnx = turnx == 0 ? 0 : 10f * turnx / Mathf.Abs(turnx);

        hookViewTime = Time.realtimeSinceStartup + 0.5f;
    }

    public void HookByBullet(int bulletId,Vector3 centerPos)
    {
        m_isTurn = false;
        // Any yaw still pending is applied in one step, and the stepped turn is stopped.
        if (!Mathf.Approximately(turnx, 0))
        {
            m_Unit.transform.Rotate(Vector3.up, turnx);
        }

        if (IsHook)
        {
            HookFinish();
        }

        currentLine = ConfigManager.GetConfig<ConfigBullet>().GetLine(bulletId);

        Hook(centerPos);
    }

    public void Hook(Vector3 centerPos)
    {
        // The pull time restarts at the full duration, 4 s by default.
        currentHookTime = m_TotalHookTime;

        Hook(centerPos, HookSpeed, UpTime, UpHeight);
    }

    /// <summary>
    /// Only centerPos is stored; the pull speed used by Update comes from hookSpeed.
    /// </summary>
    public void Hook(Vector3 centerPos, float HookSpeed, float speedY = 0, float accY = 0)
    {
        NextLerpTie = centerPos;

        hook = true;
        leftHookTimesNull = false;


        m_Unit.moveState = MoveActionState.Hook;
    }

    #region IManager impls

    public bool IsHook
    {
        get
        {
            return isHooking;
        }
    }

    public float HookSpeed
    {
        get
        {
            return hookSpeed;
        }

        set
        {
            hookSpeed = value;
        }
    }

    public float D_time
    {
        get
        {
            return m_TotalHookTime;
        }

        set
        {
            m_TotalHookTime = value;
        }
    }

    public bool IsSpeedHook
    {
        get
        {
            return m_IsSpeedHook;
        }

        set
        {
            m_IsSpeedHook = value;
        }
    }

    public void HookFinish()
    {
        isHooking = false;
        hook = false;
        // Clears the animator flag and unit state, and re-enables jumping for the main hero.
        m_Unit.aniCtrl.SetBool("behook", false);
        m_Unit.moveState = MoveActionState.None;
        m_Unit.status.hook = false;
        m_Unit.HookFinished();
        if (m_Unit.isHeroMain)
        {
            GameDispatcher.Dispatch<bool>("mainplayer_disable_jump", false);
        }
        needGravity = true;
        currentHookTime = m_TotalHookTime;
    }

    #endregion

    public void Release()
    {
    }

    public void Reset()
    {
        hookViewTime = 0;
        finalPoint = Vector3.zero;
        NextLerpTie = Vector3.zero;
        isHooking = false;
        hook = false;
        currentHookTime = m_TotalHookTime;
    }

    /// <summary>
    /// 当前移动方向
    /// </summary>
    private Vector3 currentMove = Vector3.zero;

    private Vector3 finalPoint = Vector3.zero;

    /// <summary>
    /// True while jumping is enabled. It guards the disable-jump event so it is sent once per pull
    /// start, and it is set back when the pull pauses or ends.
    /// </summary>
    private bool needGravity = true;

    public void Update()
    {
        if (!m_Unit.hero.heroData.alive)
        {
            m_isTurn = false;
            hook = false;
        }
        if (m_isTurn)
        {
            float oldTurnx = turnx;
            // Example with turnx = 25: the first frame leaves 15 and turns 10, the second leaves 5
            // and turns 10. The third would leave -5; the sign change adds the step back and turns
            // the last 5, for 25 in all.
            turnx -= orginalTurnx;
            if (Mathf.Approximately(turnx, 0))
            {
                m_isTurn = false;
            }
            if (turnx * oldTurnx <= 0)
            {
                turnx += orginalTurnx;
                m_Unit.transform.Rotate(Vector3.up, turnx);
                m_isTurn = false;
                turnx = 0;
            }
            else
            {
                m_Unit.transform.Rotate(Vector3.up, orginalTurnx);
            }
            
        }
        if (!hook)
        {
            return;
        }
        if (currentHookTime > 0)
        {
            // Unlike the other controllers, the hook uses Time.deltaTime. It is kept in
            // m_hookCDTime for the step sizes below.
            m_hookCDTime = Time.deltaTime;
            currentHookTime -= m_hookCDTime;

            Vector3 centerPos = m_Unit.position;

            // The range check uses the point on the unit's vertical span nearest the target
            // height. With position y 0, height 2 and target y 5, it uses y 2.
            if (NextLerpTie.y > m_Unit.position.y + m_Unit.height)
            {
                centerPos.y = m_Unit.position.y + m_Unit.height;
            }
            else if (NextLerpTie.y < m_Unit.position.y)
            {
                centerPos.y = m_Unit.position.y;
            }
            else
            {
                centerPos.y = NextLerpTie.y;
            }

            // Beyond DamageMinDis the pull stops at once but hook stays true, so it can resume if
            // the unit comes back within range before the time runs out. The check starts with the
            // first pull (isHooking), as until then NextLerpTie may be the caller's placeholder.
            if ((centerPos - NextLerpTie).sqrMagnitude > currentLine.DamageMinDis * currentLine.DamageMinDis && isHooking)
            {
                if (!m_Unit.status.hook)
                {
                    return;
                }
                m_Unit.moveState = MoveActionState.None;
                m_Unit.status.hook = false;
                m_Unit.HookFinished();

                if (m_Unit.isHeroMain)
                {
                    GameDispatcher.Dispatch<bool>("mainplayer_disable_jump", false);
                }
                needGravity = true;
                return;
            }
            else
            {
                if (needGravity)
                {
                    if (m_Unit.isHeroMain)
                    {
                        GameDispatcher.Dispatch<bool>("mainplayer_disable_jump", true);
                    }
                    needGravity = false;
                }

                m_Unit.status.hook = true;
                isHooking = true;

                // A speed hook moves at hookSpeed toward the fixed point set by Hook.
                if (IsSpeedHook)
                {
                    currentMove = (NextLerpTie - m_Unit.centerPos).normalized * hookSpeed * m_hookCDTime;
                }
                else if (currentHookTime > 0)
                {
                    NextLerpTie = GetCenter();
                    finalPoint = NextLerpTie - m_Unit.centerPos;

                    float dis = finalPoint.magnitude;
                    // Otherwise the target is refetched and the speed is the lower of hookSpeed
                    // and the distance over the remaining time. Example: 12 units, 3 s left,
                    // hookSpeed 6 give speed 4, or 0.08 at dt 0.02. The step never passes the
                    // target.
                    currentMove = finalPoint.normalized * Mathf.Min(dis, Mathf.Min(hookSpeed, finalPoint.magnitude / currentHookTime) * m_hookCDTime);
                    if (Logger.IsShowLog)
                    {
                        float v = Mathf.Min(hookSpeed, finalPoint.magnitude / currentHookTime);
                        Logger.Log("剩余长度: {0},拖拽速度:{1},实际拖拽长度:{2}", dis, v, currentMove.magnitude);
                    }
                }
                else
                {
                    // When the timer reaches zero this frame, the unit jumps the full remaining
                    // distance.
                    NextLerpTie = GetCenter();
                    finalPoint = NextLerpTie - m_Unit.centerPos;
                    if (Logger.IsShowLog)
                    {
                        m_hookCDTime += currentHookTime;
                        Logger.Log("最后一次 剩余长度: {0},剩余时间:{1}", finalPoint.magnitude, m_hookCDTime);
                    }
                    currentMove = finalPoint;
                }
                // Gravity on the main hero is turned off for the pull unless a forced move is
                // active.
                if (m_Unit.isHeroMain && !(m_Unit as HeroModelUnitMain).hero.heroCtrl.IsForceMove())
                {
                    (m_Unit as HeroModelUnitMain).gravity.SetGravity(0);
                }
                if (currentMove != Vector3.zero)
                {
                    if (m_Unit.isHeroMain)
                    {
                        float dts = currentMove.magnitude;
                        Logger.Log("HookMove __{0}__{1}__{2}__ len:{3}", currentMove.x, currentMove.y, currentMove.z, dts);
                        // A single step of the main hero is capped at 5 units. Other units are
                        // placed directly at the new position.
                        if (dts > 5)
                            currentMove = currentMove.normalized * 5;
                        m_Unit.Move(currentMove, false);
                    }
                    else
                    {
                        m_Unit.SetPosNow(currentMove + m_Unit.position);
                    }
                }
            }
        }
        else
        {
            // When the time has run out, the hook is disarmed. HookFinish runs only if a pull
            // actually started.
            hook = false;

            if (isHooking)
            {
                HookFinish();
            }
        }
    }

    private float orginalTurnx = 0;
}
