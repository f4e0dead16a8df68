/*
 * Limits a line projectile to 8 seconds from the start of each flight and then finishes it. Its
 * finish always stops flight and reports to the callback, skipping the base checks for
 * penetration, terrain layers and velocity.
 */
using UnityEngine;


public class MotionDragonBoom : MotionLine
{
    private float m_lifeStart;
    private float m_lifeInterval = 8f;

    protected override void Awake()
    {
        base.Awake();
        m_lifeStart = Time.timeSinceLevelLoad;
    }

    protected override void Reset()
    {
        base.Reset();
        m_lifeStart = -1;
    }

    protected override void Update()
    {
        base.Update();
        
        // Reset sets -1, so the first Update after Fly starts the 8-second clock; once past 8
        // seconds, every later Update finishes again.
        if (m_lifeStart == -1)
        {
            m_lifeStart = Time.timeSinceLevelLoad;
        }

        if (Time.timeSinceLevelLoad - m_lifeStart > m_lifeInterval)
        {
            OnMotionFinished();
        }
    }

    protected override void OnMotionFinished()
    {
        m_flying = false;
        if (m_initParam.callBack != null)
        {
            SMotionParam hitInfo = new SMotionParam() { targetPos = m_hitPos, collision = m_collision, terrain = m_collider, secondaryLayer = m_collisionIndex, isTerrain = m_outDistance };
            m_initParam.callBack(hitInfo);
        }
    }
}
