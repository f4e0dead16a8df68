/*
 * Holds a line projectile at zero speed for 2 seconds after each flight starts, then moves it at
 * speed 12, and finishes it when a battle round starts. The speed only moves it while it is
 * kinematic, because a dynamic body's velocity is set once in Fly.
 */
using UnityEngine;

public class MotionDragonArrow : MotionLine
{
    private float m_flyTime;
    private float m_flyStartTime = 2f;

    protected override void Awake()
    {
        base.Awake();
        m_flyTime = Time.timeSinceLevelLoad;
        GameDispatcher.AddEventListener("game_battle_round_start", OnRoundStart);
    }

    protected override void Reset()
    {
        base.Reset();
        m_flyTime = -1;
    }
    
    private void OnRoundStart()
    {
        OnMotionFinished();
    }

    protected override void Update()
    {
        // Reset marks the start time with -1, so the first Update after Fly records when the
        // 2-second hold begins.
        if (m_flyTime == -1)
        {
            m_flyTime = Time.timeSinceLevelLoad;
        }
        
        if (Time.timeSinceLevelLoad - m_flyTime <= m_flyStartTime)
        {
            m_speed = 0;
        }
        else
        {
            m_speed = 12;
        }

        base.Update();
    }

    protected override void OnMotionFinished()
    {
        //使炮弹不继续工作
        m_outDistance = true;
        
        base.OnMotionFinished();
        GameDispatcher.RemoveEventListener("game_battle_round_start", OnRoundStart);
    }
}
