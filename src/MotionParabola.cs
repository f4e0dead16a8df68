/*
 * Moves a projectile from a start point along a direction. Normally it moves by Rigidbody velocity
 * with a hand-applied downward force; when m_isKinematic is set, it moves the transform each fixed
 * step instead. Init stores the parameters and must run before Fly, which places the bullet, sets
 * its velocity and default end point and arms updateState. FixedUpdate, OnCollisionEnter and
 * OnTriggerEnter each end the flight through OnMotionFinished. That method freezes the Rigidbody
 * and reports the end point, the hit and the flags to the caller's callback. Resilient configs
 * also run a PreventPenetrate component at the same speed.
 */
using UnityEngine;

public class MotionParabola : Motion
{
    #region field
    private ConfigMotionParabolaLine config;
    private MotionParabolaInitParam m_InitParam;
    private Collision lastCollision;
    private Vector3 lastFlyPosition;
    private float liveTime;
    private float curSpeed;
    /// <summary>
    /// None before Fly and after OnMotionFinished. Both contact handlers ignore contacts in that
    /// state, so a finished bullet does not report a second time.
    /// </summary>
    private E_UpdateState updateState;
    private PreventPenetrate m_PP;
    protected bool m_isKinematic;
    private float m_KinematicSpeed;
    private float m_CurKinematicSpeed;
    protected Collider m_collider;
    public bool m_showPostion = false;
    #endregion

    #region public method
    override protected void Awake()
    {
        base.Awake();
        m_PP = m_go.AddMissingComponent<PreventPenetrate>();
    }

    public void Init(MotionParabolaInitParam param)
    {
        m_InitParam = param;
        // With a unit direction, Fly can scale it by a speed or by MaxDistance directly.
        m_InitParam.flyDir.Normalize();
        config = param.cfg;

        if (config == null) { Logger.Error("MotionLine cfg is null"); return; }

        // Only rotation about X stays free for the physics body.
        rdBullet.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
    }

    protected override void Reset()
    {
        base.Reset();
        m_showPostion = false;
        lastCollision = null;
        lastFlyPosition = Vector3.zero;
        updateState = E_UpdateState.None;
    }

    public override void Fly()
    {
        base.Fly();
        m_showPostion = false;
        if (released) { return; }

        tranBullet.position = m_InitParam.startPos;
        tranBullet.eulerAngles = Vector3.zero;
        // ForwardType 2 keeps the bullet unrotated, while any other type faces it along the flight
        // direction.
        if (config.ForwardType != 2) { tranBullet.forward = m_InitParam.flyDir; }

        m_CurKinematicSpeed = 0;
        // Example: Speed 10 with addSpeed 2 gives a velocity of 12 units per second along flyDir.
        m_KinematicSpeed = config.Speed + m_InitParam.addSpeed;
        // Unity gravity is off because FixedUpdate applies config.Gravity itself.
        rdBullet.useGravity = false;
        m_isKinematic = false;
        rdBullet.isKinematic = m_isKinematic;
        SetCollidersTrigger(m_isKinematic);
        // The default end point is the full range. Start (0,0,0), direction (0,0,1) and
        // MaxDistance 20 give (0,0,20); a hit or an earlier stop overwrites it.
        lastFlyPosition = m_InitParam.flyDir * config.MaxDistance + m_InitParam.startPos;
        liveTime = 0f;

        updateState = E_UpdateState.FixedUpdate;
        rdBullet.velocity = m_KinematicSpeed * m_InitParam.flyDir;
        if (config.Resilient)
        {
            m_PP = GameObjectHelper.GetComponent<PreventPenetrate>(gameObject);
            m_PP.Speed = config.Speed + m_InitParam.addSpeed;
            m_PP.SpeedDecay = config.SpeedDecay;
            m_PP.StopInTopPoint = true;
            m_PP.enabled = true;
            m_PP.Run();
        }
    }

    protected override void OnMotionFinished()
    {
        base.OnMotionFinished();
        if (m_PP != null)
        {
            m_PP.Stop();
            m_PP.enabled = false;
        }
        if (rdBullet)
        {
            rdBullet.velocity = Vector3.zero;
            rdBullet.isKinematic = true;
        }
        if (config.ID == ShadowStepSkill.m_bulletId) { m_showPostion = true; }
        if (m_InitParam.callBack != null)
        {
            // The callback receives the end point, the last collision, the trigger collider as
            // terrain, and m_outDistance as isTerrain. FixedUpdate sets m_outDistance when the
            // range or time limit ended the flight.
            SMotionParam finishedInfo = new SMotionParam()
            {
                targetPos = lastFlyPosition,
                collision = lastCollision,
                terrain = m_collider,
                secondaryLayer = m_collisionIndex,
                isTerrain = m_outDistance,
            };
            m_InitParam.callBack(finishedInfo);
        }
        updateState = E_UpdateState.None;
    }

    protected override void OnCollisionEnter(Collision collision)
    {
        if (updateState == E_UpdateState.None) { return; }
        // 発射キャラ自身へは飛ばない
        if (m_InitParam.hero == null || m_InitParam.hero.modelUnit == null) { return; }
        if (m_InitParam.hero.modelUnit.IsColliderSelf(collision.gameObject.GetInstanceID())) { return; }
        base.OnCollisionEnter(collision);

        lastCollision = collision;

        if (config.Resilient)
        {
            // A resilient bullet that touches a collider while below that collider's top bound
            // keeps flying, though lastCollision is still recorded. Only a contact at or above the
            // top ends the flight.
            if (m_tran.position.y < collision.collider.bounds.max.y) { return; }
        }
        lastFlyPosition = collision.contacts[0].point;
        OnMotionFinished();
    }

    protected override void OnTriggerEnter(Collider collider)
    {
        if (updateState == E_UpdateState.None) { return; }
        if (m_InitParam.hero == null || m_InitParam.hero.modelUnit == null) { return; }
        // 発射キャラ自身へは飛ばない
        if (m_InitParam.hero.modelUnit.IsColliderSelf(collider.gameObject.GetInstanceID())) { return; }
        base.OnTriggerEnter(collider);

        m_collider = collider;
        // Triggers carry no contact point, so the bullet's current position becomes the end point.
        lastFlyPosition = tranBullet.position;
        OnMotionFinished();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (m_flying)
        {
            liveTime += Time.fixedDeltaTime;
            if (m_isKinematic)
            {
                // モデルの位置更新
                tranBullet.position += m_KinematicSpeed * Time.deltaTime * m_InitParam.flyDir;
            }
            float distance = Vector3.Magnitude(tranBullet.position - m_InitParam.startPos);
            // The flight ends at MaxDistance from the start or after 5 seconds of fixed time,
            // whichever comes first.
            if (distance >= config.MaxDistance || liveTime >= 5f)
            {
                m_outDistance = true;
                lastFlyPosition = tranBullet.position;
                OnMotionFinished();
                return;
            }

            if (config.Gravity != 0)
            {
                // In kinematic mode the vertical speed falls by Gravity per second and the
                // position moves by half that speed. For example, Gravity 10 with a step of 0.02
                // gives speed -0.2 after the first step and a drop of 0.002. Otherwise a constant
                // force of -Gravity is added on Y each step.
                if (m_isKinematic)
                {
                    m_CurKinematicSpeed -= config.Gravity * Time.deltaTime;
                    tranBullet.position += new Vector3(0, m_CurKinematicSpeed * 0.5f, 0) * Time.deltaTime;
                }
                else { rdBullet.AddForce(new Vector3(0, -config.Gravity, 0)); }
            }

            // 飞行角度随着飞行的方向变化
            if (config.ForwardType == 1)
            {
                if (m_isKinematic)
                {
                    tranBullet.forward = (tranBullet.position - m_InitParam.startPos).normalized;
                }
                else
                {
                    Vector3 dir = rdBullet.velocity.normalized;
                    if (dir != Vector3.zero) { tranBullet.forward = dir; }

                    // A squared speed of 0.02 is about 0.14 units per second, so a bullet that has
                    // nearly stopped ends here.
                    if (rdBullet.velocity.sqrMagnitude <= 0.02f)
                    {
                        lastFlyPosition = tranBullet.position;
                        OnMotionFinished();
                    }
                }
            }
            else if (config.ForwardType == 2)
            {
                tranBullet.eulerAngles = Vector3.zero;

                float speed = rdBullet.velocity.sqrMagnitude;
                if (speed <= 0.02f)
                {
                    lastFlyPosition = tranBullet.position;
                    OnMotionFinished();
                }
            }
        }
    }

    private Vector3 GetRemoveVerctor(Vector3 norNormal, Vector3 vec, bool norVec)
    {
        // Subtracts vec's projection onto norNormal, leaving the part that lies in the plane.
        // Example: normal (0,2,0) and vec (3,4,0) give a dot of 8, divided by 4 that is 2, and
        // subtracting (0,4,0) leaves (3,0,0). norNormal must be non-zero.
        Vector3 targetVec = vec - ((vec.x * norNormal.x + vec.y * norNormal.y + vec.z * norNormal.z) / norNormal.sqrMagnitude) * norNormal;
        return norVec ? targetVec.normalized : targetVec;
    }
    #endregion
}
