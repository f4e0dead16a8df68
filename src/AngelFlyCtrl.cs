/*
 * Flies a hero's model unit in a straight, gravity-free line toward a point, advanced frame by
 * frame from Update. Fly sets up the flight state. For the main hero it also zeroes gravity and
 * adds fire, jump and move bans. FlyFinish clears that state, removes the bans, resets gravity
 * and, unless forced, tells the hero's guardian angel skill the flight is done. Init must run
 * first so m_modelUnit is set.
 */
using UnityEngine;

public class AngelFlyCtrl : IManager
{
    private HeroModelUnit m_modelUnit;
    private bool m_updating;
    private bool m_flying;
    private float m_speed;
    private float m_elapsed;
    /// <summary>
    /// Slowing starts inside this distance of the target; Update compares it squared, so 5 means a
    /// squared distance of 25.
    /// </summary>
    private float m_decelerateDistance = 5f;
    private float m_decelerateTime = 1f;
    private float m_deceleration;
    private Vector3 m_targetPos;
    private float m_deltaTime;
    /// <summary>
    /// The flight ends after 3.5 seconds of accumulated smoothDeltaTime even if the target was
    /// never reached.
    /// </summary>
    private float m_maxFlyTime = 3.5f;
    private Vector3 m_direction;
    private float m_flyTimer;
    private Vector3 m_cachedPos;
    private Vector3 m_moveDelta = Vector3.zero;
    public void Init(HeroModelUnit modelUnit)
    {
        m_modelUnit = modelUnit;
    }
    public void FlyToTarget(Vector3 targetPos)
    {
        // Force-finishing first releases the bans the previous Fly added, so Add and Del calls
        // stay paired, and it skips the done notification.
        if (IsFlying)
        {
            FlyFinish(true);
        }
        m_updating = true;
        Fly(targetPos, 15f, this.m_decelerateDistance, this.m_decelerateTime);
    }
    public void Fly(Vector3 targetPos, float flySpeed, float decelerateDis = 0f, float decelerateTime = 0f)
    {
        // The flight stops 0.8 units short, on the side the unit comes from; e.g. from the origin
        // toward (10,0,0) the stored target is (9.2,0,0).
        this.m_targetPos = targetPos + (m_modelUnit.position - targetPos).normalized * 0.8f;
        this.m_speed = flySpeed;
        this.m_elapsed = 0f;
        this.m_updating = true;
        this.m_flying = true;
        // From FlyToTarget this is (15 - 5/1) * 2 = 20 units per second squared, so speed drops
        // from 15 to the finish limit of 1 after 0.7 s of slowing.
        this.m_deceleration = (flySpeed - decelerateDis / decelerateTime) * 2f;
        m_modelUnit.status.fly = true;
        m_modelUnit.moveState = MoveActionState.Fly;
        if (m_modelUnit.isHeroMain)
        {
            (m_modelUnit as HeroModelUnitMain).gravity.SetGravity(0f);
            (m_modelUnit as HeroModelUnitMain).gravity.ClearSpeed();
            HeroMain.singleton.AddForbidFire();
            HeroMain.singleton.AddForbidJump();
            HeroMain.singleton.AddForbidMove();
        }
    }
    public void Release()
    {
        if (IsFlying)
        {
            FlyFinish(true);
        }
    }
    public void Reset()
    {
        if (IsFlying)
        {
            FlyFinish(true);
        }
    }
    public void Update()
    {
        if (!this.m_updating)
        {
            return;
        }
        this.m_deltaTime = Time.smoothDeltaTime;
        // Distance is measured from position, while the heading below uses centerPos; coming
        // within 1 unit of the adjusted target counts as arrival.
        float sqrMagnitude = (m_modelUnit.position - this.m_targetPos).sqrMagnitude;
        if (sqrMagnitude < 1f)
        {
            this.FlyFinish(false);
            return;
        }
        this.m_elapsed += this.m_deltaTime;
        if (this.m_elapsed > this.m_maxFlyTime)
        {
            this.FlyFinish(false);
            return;
        }
        if (sqrMagnitude < this.m_decelerateDistance * this.m_decelerateDistance)
        {
            this.m_speed -= this.m_deceleration * this.m_deltaTime;
            if (this.m_speed <= 1f)
            {
                this.FlyFinish(false);
                return;
            }
        }
        if (m_modelUnit.isHeroMain)
        {
            (m_modelUnit as HeroModelUnitMain).gravity.SetGravity(0f);
        }
        this.m_direction = this.m_targetPos - m_modelUnit.centerPos;
        this.m_direction.Normalize();
        // The step is speed times frame time along the normalized heading; in this method only the
        // main hero's unit is moved.
        this.m_moveDelta = this.m_direction * this.m_speed * this.m_deltaTime;
        if (this.m_moveDelta != Vector3.zero)
        {
            if (m_modelUnit.isHeroMain)
            {
                m_modelUnit.Move(this.m_moveDelta, false);
                return;
            }
        }
        else
        {
            // A zero step ends the flight as a normal, unforced finish.
            this.FlyFinish(false);
        }
    }
    public bool IsFlying
    {
        get
        {
            return this.m_flying;
        }
    }
    /// <summary>
    /// Within this class, FlyToTarget, Release and Reset make forced calls, and those skip
    /// OnFlyToTargetDone. Arrival, timeout, speed falling to 1 or a zero step send it to the
    /// HeroMainAngel or HeroOtherAngel skill.
    /// </summary>
    public void FlyFinish(bool force = false)
    {
        this.m_updating = false;
        this.m_flying = false;
        this.m_flyTimer = 0f;
        m_modelUnit.moveState = MoveActionState.None;
        m_modelUnit.status.fly = false;
        if (m_modelUnit.isHeroMain)
        {
            HeroMain.singleton.DelForbidFire();
            HeroMain.singleton.DelForbidJump();
            HeroMain.singleton.DelForbidMove();
            (m_modelUnit as HeroModelUnitMain).gravity.Reset();
            if (!force)
            {
                (m_modelUnit.hero as HeroMainAngel).guardianAngelSkill.OnFlyToTargetDone();
                return;
            }
        }
        else if (!force)
        {
            (m_modelUnit.hero as HeroOtherAngel).guardianAngelSkill.OnFlyToTargetDone();
        }
    }
}
