/*
 * Applies gravity to a hero's model unit. Each Update adds gravity times smoothDeltaTime to a
 * speed where positive means downward, decides whether the unit is resting, and moves it by that
 * speed. Resting means grounded with the same floored height as on the previous frame. Landing
 * after more than 0.3 s of not resting plays a sound and dispatches the speed. Init must run first
 * because Reset reads the hero's config.
 */
using UnityEngine;

/// <summary>
/// 角色重力
/// </summary>
public class HeroGravity
{
    const float TOUCH_GROUND_MIN_FALL_TIME = 0.3f;
    const int HEIGHT_PRECISION = 100000;
    HeroMain m_hero;
    HeroModelUnitMain m_modelUnit;

    float m_speed;
    float m_fallTime;
    int m_lastHeight;

    float m_gravity = 10;
    bool m_lastLanded = true;

    public void Init(HeroMain hero, HeroModelUnitMain modelUnit)
    {
        m_hero = hero;
        m_modelUnit = modelUnit;
        Reset();
    }

    /// <summary>
    /// 还原重力系数（游戏开始，复活的时候触发）
    /// </summary>
    public void Reset()
    {
        m_gravity = m_hero.heroCfg.Gravity;
        if (m_gravity == 0)
        {
            // A configured gravity of zero is replaced rather than used.
            m_gravity = 졶.젎.젣();
        }
        m_speed = 0;
        m_lastLanded = true;
        m_fallTime = 0;
    }

    /// <summary>
    /// 重力系数修改系数
    /// </summary>
    /// <param name="gravity"></param>
    public void SetGravity(float gravity)
    {
        m_gravity = gravity;
    }

    public float GetGravity()
    {
        return m_gravity;
    }

    /// <summary>
    /// 重力系数修改
    /// </summary>
    /// <param name="val"></param>
    public void ChangeGravity(float val)
    {
        m_gravity += val;
    }

    public float GetSpeed()
    {
        return m_speed;
    }

    /// <summary>
    /// 速度修改
    /// </summary>
    /// <param name="val"></param>
    public void SetSpeed(float val)
    {
        m_speed = val;
    }

    /// <summary>
    /// 速度修改
    /// </summary>
    /// <param name="val"></param>
    public void ChangeSpeed(float val)
    {
        m_speed += val;
    }

    /// <summary>
    /// 速度比例修改
    /// </summary>
    /// <param name="val"></param>
    public void ScaleSpeed(float val)
    {
        m_speed *= val;
    }

    /// <summary>
    /// 速度清空
    /// </summary>
    public void ClearSpeed()
    {
        // Leaves a tiny upward speed instead of zero; the next Update adds gravity on top of it.
        m_speed = -0.001f;
    }

    /// <summary>
    /// 碰撞回调
    /// </summary>
    /// <param name="hit"></param>
    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (m_hero is 졶.졧)
        {
            (m_hero as 졶.졧).OnControllerColliderHit(hit);
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Update()
    {
        m_speed += m_gravity * Time.smoothDeltaTime;

        bool groud = m_modelUnit.isGround;
        bool isfall = false;

        // Example: y = 1.234567 floors to 123456, so height changes under 0.00001 count as not
        // moving.
        int test = Mathf.FloorToInt(m_modelUnit.position.y * 100000);//计算等于 = 高度
        if (groud && m_lastHeight == test)//不动
        {
            isfall = true;
        }
        else
        {
            isfall = false;
        }
        m_lastHeight = test;

        if (isfall)
        {
            // Fires only when the previous frame was not resting, so the initial true in
            // m_lastLanded blocks a landing right after Reset. The speed is dispatched before it
            // is cleared below.
            if (m_lastLanded != isfall && m_fallTime > TOUCH_GROUND_MIN_FALL_TIME)
            {
                m_modelUnit.PlayTouchGroudSound();
                GameDispatcher.Dispatch("mainplayer_touch_ground", m_speed);
            }
            //防止不断叠加
            if (m_speed > 0)
            {
                // Only downward speed is cleared; upward speed set through SetSpeed or ChangeSpeed
                // survives resting frames.
                m_speed = 0;
            }
            m_fallTime = 0;

        }
        else
        {
            m_fallTime += Time.deltaTime;
        }

        if (m_speed != 0)
        {
            m_modelUnit.Move(Vector3.down * m_speed * Time.smoothDeltaTime, false);
        }
        m_lastLanded = isfall;
    }
}
