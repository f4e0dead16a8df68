/*
 * Moves the main hero away from a point for a push back and ends the push when it runs out.
 * HitBack reads speed, time and accelerations from bullet or push-back config or from arguments.
 * It sets the flags on the model unit and picks one of two modes. Update then moves the unit each
 * frame: in the horizontal mode the push stops by speed or time, and in the vertical mode it stops
 * on landing. HitBackFinish clears the flags, and ClearHitBack resets the motion fields through
 * Reset.
 */
using UnityEngine;

public class HitBackCtrlMain : IManager
{

    private HeroModelUnitMain m_MUnit;

    /// <summary>
    /// 击退速度
    /// </summary>
    private float m_HitBackspeed;

    /// <summary>
    /// 击退总时间
    /// </summary>
    private float m_HitBacktime;

    /// <summary>
    /// 击退加速度
    /// </summary>
    private float m_HitBackacc;

    /// <summary>
    /// 击退Y速度
    /// </summary>
    private float m_HitBackSpeedY;

    /// <summary>
    /// 击退Y加速度
    /// </summary>
    private float m_HitBackAccY;

    /// <summary>
    /// 是否击退中
    /// </summary>
    private bool m_IsHitBacking = false;

    /// <summary>
    /// 击退y一步高度
    /// </summary>
    private float m_HitBackYDis;

    /// <summary>
    /// True selects the mode with a vertical arc. This happens only when the unit is not flying and
    /// speedY is nonzero.
    /// </summary>
    private bool oneTypeHitBack;

    public void Init(HeroModelUnitMain modelUnit)
    {
        m_MUnit = modelUnit;
    }

    /// <summary>
    /// 播放一次击退
    /// </summary>
    /// <param name="bulletId">子弹id 击退根据类型</param>
    /// <param name="centerPos">Presence中心点位置</param>
    public void HitBackByBullet(int bulletId, Vector3 centerPos)
    {
        ConfigBulletLine currentLine = ConfigManager.GetConfig<ConfigBullet>().GetLine(bulletId);

        if (currentLine != null)
        {
            HitBack(currentLine.HitBackId, centerPos);
        }
    }
    /// <summary>
    /// 播放一次击退
    /// </summary>
    /// <param name="hitBackId">击退形式id</param>
    /// <param name="centerPos">Presence中心点位置</param>
    public void HitBack(int hitBackId, Vector3 centerPos)
    {
        ConfigHitBackLine currentLine = ConfigManager.GetConfig<ConfigHitBack>().GetLine(hitBackId);

        if (currentLine != null)
        {
            HitBack(centerPos, currentLine.Speed, currentLine.HitBeckTime, currentLine.Acc, currentLine.SpeedY, currentLine.AccY);
        }
    }

    /// <summary>
    /// 播放一次击退
    /// </summary>
    public void HitBack(Vector3 centerPos, float hitBackSpeed, float hitBackTime, float acc = 0, float speedY = 0, float accY = 0)
    {
        // The push is treated as if it began at centerPos, so the time needed to cover the unit's
        // current distance from it is taken off the total.
        m_HitBackPos = centerPos;
        float dis = Vector3.Distance(centerPos, m_MUnit.position);

        float addTime = 0;
        //匀速
        if (acc == 0)
        {
            // Constant speed: 2 units at speed 5 take 0.4 s off the time.
            addTime = dis / hitBackSpeed;
            hitBackTime -= addTime;
        }
        else//匀加速
        {
            // Solves dis = v·t + ½·a·t² for t, which gives (√(v² + 2·a·dis) − v) / a. x2 is its
            // negation.
            float x1 = (Mathf.Sqrt(4 * hitBackSpeed * hitBackSpeed + 4 * acc * 2 * dis) - 2 * hitBackSpeed) / (2 * acc);
            float x2 = -(Mathf.Sqrt(4 * hitBackSpeed * hitBackSpeed + 4 * acc * 2 * dis) - 2 * hitBackSpeed) / (2 * acc);
            // The positive root is used. If neither root is positive, as when the root is NaN,
            // addTime stays 0. Example: v = 3, a = 2, dis = 4 give x1 = 1, so the time drops by 1
            // and the speed becomes 5.
            if(x1 > 0 && x2 > 0)
            {
                addTime = Mathf.Min(x1,x2);
            }
            else if(x1 > 0 && x2 < 0)
            {
                addTime = x1;
            }
            else if(x2 > 0 && x1 < 0)
            {
                addTime = x2;
            }
            hitBackTime -= addTime;
            hitBackSpeed += acc * addTime;
        }

        m_HitBackspeed = hitBackSpeed;
        m_HitBacktime = hitBackTime;
        m_HitBackacc = acc;

        m_HitBackAccY = accY;
        m_HitBackSpeedY = speedY;

        // The push is horizontal only. If the unit stands at centerPos, the direction normalizes
        // to zero and no horizontal movement results.
        m_HitBackdir = m_MUnit.position - centerPos;
        m_HitBackdir.y = 0;
        m_HitBackdir.Normalize();

        m_HitBackYDis = 0;
        m_MUnit.status.hitBack = true;
        m_IsHitBacking = true;
        // On the ground, any jump is ended first; a flying unit keeps the horizontal mode.
        if (!m_MUnit.status.fly)
        {
            m_MUnit.JumpFinished(); //Presence击退时跳跃无效

            if(speedY != 0)
            {
                oneTypeHitBack = true;

            }
            else
            {
                oneTypeHitBack = false;
            }
        }
        else
        {
            oneTypeHitBack = false;
        }

        m_MUnit.HitBack();
    }


    #region IManager impls

    public bool IsHitBacking
    {
        get
        {
            return m_IsHitBacking;
        }
    }

    public void HitBackFinish()
    {
        // The model unit's HitBackFinished runs only when the unit is not flying.
        m_IsHitBacking = false;
        m_MUnit.status.hitBack = false;
        if (!m_MUnit.status.fly)
        {
            m_MUnit.HitBackFinished();
        }
    }

    public void Release()
    {
    }

    public void Reset()
    {
        ClearHitBack();
    }

    public void ClearHitBack()
    {
        // The vertical fields are left alone; HitBack sets them again before they are next used.
        if (m_MUnit != null)
        {
            m_MUnit.status.hitBack = false;
        }
        m_HitBackspeed = 0;
        m_HitBacktime = 0;
        m_HitBackacc = 0;
        m_HitBackdir = Vector3.zero;
        m_HitBackPos = Vector3.zero;
        m_IsHitBacking = false;
    }

    #endregion

    private Vector3 m_HitBackdir = Vector3.zero;

    /// <summary>
    /// 中心点位置
    /// </summary>
    private Vector3 m_HitBackPos = Vector3.zero;

    public void Update()
    {
        if (!IsHitBacking)
        {
            return;
        }

        if (!oneTypeHitBack)
        {
            // The horizontal push ends when speed reaches zero or below; without acc it also ends
            // when m_HitBacktime runs out, otherwise a negative acc is what brings it to a stop.
            if (m_HitBackspeed > 0 && (m_HitBackacc != 0 || m_HitBacktime > 0))
            {
                float dt = Time.smoothDeltaTime;
                m_HitBacktime -= dt;
                // The distance is v·dt + ½·a·dt². Example: v = 5, a = -10, dt = 0.02 give 0.1 −
                // 0.002 = 0.098.
                float distance = m_HitBackspeed * dt + 0.5f * m_HitBackacc * dt * dt;
                m_HitBackspeed += dt * m_HitBackacc;
                Vector3 moveVec = m_HitBackdir * distance;

                if (moveVec != Vector3.zero)
                {
                    m_MUnit.Move(moveVec, false);
                }
            }
            else if (m_IsHitBacking)
            {
                HitBackFinish();
            }
        }
        else
        {
            // The vertical mode ignores the remaining time. It ends on ground only after some
            // vertical distance has built up, so standing on the ground at the first frame does
            // not end it.
            if (m_MUnit.isGround && m_HitBackYDis > 0)
            {
                if (m_IsHitBacking)
                {
                    HitBackFinish();
                }
            }
            else
            {   //Y轴当前帧初始速度

                float dt = Time.smoothDeltaTime;
                m_HitBacktime -= dt;
                // Horizontal speed stays constant in this mode; only the vertical speed takes the
                // acceleration.
                float disXZ = m_HitBackspeed * dt;
                float disY = m_HitBackSpeedY * dt + 0.5f * m_HitBackAccY * dt * dt;
                m_HitBackSpeedY += dt * m_HitBackAccY;

                Vector3 moveVec = m_HitBackdir * disXZ;
                moveVec.y = disY;
                m_HitBackYDis += Mathf.Abs(disY);

                if (moveVec != Vector3.zero)
                {
                    m_MUnit.Move(moveVec, false);
                }
            }
        }
    }
}
