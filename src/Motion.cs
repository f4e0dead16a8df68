/*
 * Drives projectiles as Unity rigidbodies. Motion sets up a gravity-free, rotation-locked body
 * with continuous collision detection and caches its child colliders. It handles the release, fly
 * and reset lifecycle and counts each collision or trigger hit. MotionLine is set up by Init and
 * launched by Fly. From then on it moves in a straight line, either by a velocity change on a
 * dynamic body or by stepping a kinematic one in Update. It ends on a hit or when it passes its
 * distance limit, and reports each finish through the init callback.
 */
using UnityEngine;

using System.Collections.Generic;


public class Motion : MonoBehaviour
{
    protected GameObject m_go;
    protected Transform m_tran;

    protected Rigidbody m_rd;

    Collider[] m_colliders;

    /// <summary>
    /// Once set by Release, Fly does nothing and Update no longer reports idle finishes.
    /// </summary>
    bool m_released = false;

    protected bool m_flying = false;
    /// <summary>
    /// Counts accepted hits since the last Reset; MotionLine passes it on as the hit info's
    /// secondaryLayer.
    /// </summary>
    protected int m_collisionIndex = 0;

    /// <summary>
    /// Set when the projectile ran past its distance limit; it also forces OnMotionFinished to stop
    /// a penetrating bullet.
    /// </summary>
    protected bool m_outDistance = false;

    /// <summary>
    /// The null check makes setup run once, even if Awake is reached again through a subclass.
    /// </summary>
    protected virtual void Awake()
    {
        if (m_go != null)
            return;

        m_go = gameObject;
        m_tran = transform;

        m_rd = m_go.AddMissingComponent<Rigidbody>();
        m_rd.mass = 1;
        m_rd.drag = 0;
        m_rd.angularDrag = 0;
        m_rd.useGravity = false;
        m_rd.isKinematic = false;
        m_rd.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        m_rd.constraints = RigidbodyConstraints.FreezeRotation;
        //连续运动碰撞模式:持续的分析对象彼此的碰撞。它不允许对象穿过其他对象而不被探测到。
        //连续动态检测方式：持续的分析对象彼此碰撞，(并且检测)速度非常快的其他对象

        m_colliders = m_go.GetComponentsInChildren<Collider>();
    }
    protected virtual void Reset()
    {
        m_released = false;
        m_collisionIndex = 0;
        m_outDistance = false;
    }
    public virtual void Release()
    {
        m_released = true;
    }
    /// <summary>
    /// Reset runs before the flying flag is set, so hit count, distance flag and hit data start
    /// clean on each flight.
    /// </summary>
    public virtual void Fly()
    {
        if (m_released)
            return;
        Reset();
        m_flying = true;
    }
    protected virtual void OnMotionFinished()
    {
        m_flying = false;

    }
    protected virtual void Update()
    {
    }

    protected virtual void FixedUpdate()
    {

    }
    protected virtual void OnCollisionEnter(Collision collision)
    {
        m_collisionIndex++;
    }
    protected virtual void OnTriggerEnter(Collider collider)
    {
        m_collisionIndex++;
    }
    protected void EnableColliders(bool val)
    {
        if (colliders == null) return;
        for (int i = 0; i < colliders.Length; ++i)
        {
            colliders[i].enabled = val;
        }
    }
    protected void SetCollidersTrigger(bool val)
    {
        if (colliders == null) return;
        for (int i = 0; i < colliders.Length; ++i)
        {
            colliders[i].isTrigger = val;
        }
    }

    protected GameObject goBullet { get { return m_go; } }
    protected Transform tranBullet { get { return m_tran; } }
    protected Rigidbody rdBullet { get { return m_rd; } }
    protected Collider[] colliders { get { return m_colliders; } }
    protected bool released { get { return m_released; } }
}
public class MotionLine : Motion
{
    /// <summary>A first-view flight speed that, when positive, replaces the configured one.</summary>
    public static float bulletSpeed;

    /// <summary>
    /// Holds the speeds and distance limit for this projectile; Init must give a non-null value
    /// before Fly or Update use it.
    /// </summary>
    protected ConfigMotionLineLine m_cfg;

    protected MotionLineInitParam m_initParam;

    protected Collision m_collision;

    protected Vector3 m_hitPos;

    /// <summary>
    /// Set in Init from bulletSpeed, Speed or Speed2; subclasses overwrite it per frame, and it
    /// only moves a kinematic bullet after Fly.
    /// </summary>
    protected float m_speed;

    /// <summary>
    /// True when the bullet has no physics or is penetrable; such a bullet moves itself and its
    /// colliders act as triggers.
    /// </summary>
    protected bool m_isKinematic;

    /// <summary>
    /// 撞击的物体
    /// </summary>
    protected Collider m_collider;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Must be called before Fly. It normalizes the stored fly direction so that speed times
    /// direction gives the per-second motion. A first-view hero uses Speed or the static override,
    /// and any other hero uses Speed2.
    /// </summary>
    public void Init(MotionLineInitParam param)
    {
        m_initParam = param;
        m_initParam.flyDir.Normalize();
        m_cfg = param.cfg;
        if(m_cfg == null){
        	Logger.Error("MotionLine cfg is null");
        	return;
     	}
        if (param.hero.isFV)
        {
             // A positive bulletSpeed overrides the configured first-view speed.
             if (bulletSpeed > 0)
                 m_speed = bulletSpeed;
             else
                 m_speed = m_cfg.Speed;
        } else
             m_speed = m_cfg.Speed2;
        m_collision = null;
        m_collider = null;
    }

    protected override void Reset()
    {
        base.Reset();
        m_collision = null;
        m_collider = null;
        m_hitPos = Vector3.zero;
    }

    public override void Fly()
    {
        
        base.Fly();
        if (released)
            return;

        // Penetrable bullets become kinematic triggers, so they pass through hits and raise
        // OnTriggerEnter instead of bouncing off.
        m_isKinematic = m_initParam.noPhysics || m_cfg.Penetrable;
        rdBullet.isKinematic = m_isKinematic;
        //附上碰撞体
        EnableColliders( ! m_initParam.noPhysics);
        SetCollidersTrigger(m_isKinematic);

        tranBullet.position = m_initParam.startPos;
        // Rotation is cleared before forward is set, so the bullet always faces flyDir with no
        // leftover roll.
        tranBullet.eulerAngles = Vector3.zero;
        tranBullet.forward = m_initParam.flyDir;

        if (!m_isKinematic)
        {
            Vector3 lastVelocity = m_speed * m_initParam.flyDir;

            // Zeroing the velocity first makes the velocity change land exactly on speed times
            // direction: speed 50 along (0,0,1) gives (0,0,50).
            rdBullet.velocity = Vector3.zero;
            rdBullet.AddForce(lastVelocity, ForceMode.VelocityChange);
        }
        // Hit tracking starts empty on each flight, so the same target can be hit again after a
        // relaunch.
        m_hitPlayers.Clear();
        
    }
    /// <summary>
    /// The callback runs on every call, but flight only stops when the bullet is not penetrable,
    /// ran out of distance, or hit a collider on the map or air-wall layer. A penetrating bullet
    /// that hits a player reports the hit and keeps flying.
    /// </summary>
    protected override void OnMotionFinished()
    {
        if (m_cfg == null)
            return;

        if (!m_cfg.Penetrable || m_outDistance ||(m_collider != null && (m_collider.gameObject.layer == Constant.MapLayer || m_collider.gameObject.layer == Constant.AirWall)))
        {
            m_flying = false;
            if (!m_isKinematic)
                rdBullet.velocity = Vector3.zero;
        }
        if (m_initParam.callBack != null)
        {
            SMotionParam hitInfo = new SMotionParam() { targetPos = m_hitPos, collision = m_collision, terrain = m_collider, secondaryLayer = m_collisionIndex, isTerrain = m_outDistance };
            m_initParam.callBack(hitInfo);
        }
    }
    /// <summary>
    /// Collisions with the shooter's own colliders are dropped before they are counted.
    /// </summary>
    protected override void OnCollisionEnter(Collision collision)
    {
        if (m_initParam.hero == null || m_initParam.hero.modelUnit == null)
            return;
        if (m_initParam.hero.modelUnit.IsColliderSelf(collision.gameObject.GetInstanceID()))
            return;//跳过自己
       
        base.OnCollisionEnter(collision);

        m_collision = collision;
        m_collider = null;
        m_hitPos = tranBullet.position;
        OnMotionFinished();
    }
    protected override void OnTriggerEnter(Collider collider)
    {
        if (m_initParam.hero == null || m_initParam.hero.modelUnit == null)
            return;

        if (m_initParam.hero.modelUnit.IsColliderSelf(collider.gameObject.GetInstanceID()))
            return;//跳过自己

        base.OnTriggerEnter(collider);

        m_collision = null;
        m_collider = collider;
        m_hitPos = tranBullet.position;

        // Map hits always finish. Other hits are deduplicated per flight by the root object's ID,
        // or by the collider's own transform when its name starts with "shield", so each shield
        // counts apart from its owner.
        if (collider.gameObject.layer != Constant.MapLayer)
        {
            Transform root;
            if(collider.name.StartsWith("shield"))
                root = collider.transform;
            else
                root = collider.transform.root;
            int hashCode = root.GetInstanceID();
            if (m_hitPlayers.Contains(hashCode))
            {
                // A repeat hit on the same target clears the collider and returns without
                // reporting.
                m_collider = null;
                return;
            }
            m_hitPlayers.Add(hashCode);
        }
        OnMotionFinished();
    }
    /// <summary>
    /// A kinematic bullet advances by speed times frame time; a dynamic one is moved by physics,
    /// and only its distance is checked here.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (m_flying)
        {
            if (m_isKinematic)
            {
                tranBullet.position += m_speed * Time.deltaTime * m_initParam.flyDir;
            }

            float dis = Vector3.Magnitude(tranBullet.position - m_initParam.startPos);
            // The per-shot distance is checked first, but MaxDistance still caps it. With distance
            // 30 and MaxDistance 50 the bullet stops at 30; with distance 80 it stops at 50.
            // Either way it is snapped back onto the line at the limit.
            if (m_initParam.distance > 0 && dis > m_initParam.distance)
            {
                m_outDistance = true;
                tranBullet.position = m_initParam.startPos + m_initParam.flyDir * m_initParam.distance;
                m_hitPos = tranBullet.position;
                m_collider = null;
                m_collision = null;
                OnMotionFinished();
            }
            else if (dis >= m_cfg.MaxDistance )
            {
                m_outDistance = true;
                tranBullet.position = m_initParam.startPos + m_initParam.flyDir * m_cfg.MaxDistance;
                m_hitPos = tranBullet.position;
                m_collider = null;
                m_collision = null;
                OnMotionFinished();
            }
        }
        else if (!released)
        {
            // While not flying and not released, a finish with no collider or collision is
            // reported on each frame this state lasts.
            m_collider = null;
            m_collision = null;
            OnMotionFinished();
        }
    }

    /// <summary>
    /// Instance IDs of targets already hit during the current flight.
    /// </summary>
    protected HashSet<int> m_hitPlayers = new HashSet<int>();
}
