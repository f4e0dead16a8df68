/*
 * Runs the main hero's jump as a two-phase state machine driven by Update. Jump sets the launch
 * speed and gravity on the gravity component and enters the up phase. The up phase counts down to
 * the computed top time, then JumpAtTopPoint switches to the jump-down gravity. Landing then ends
 * the jump through OnJumpFinished, which restores the normal gravity. A Genji hero may jump once
 * more in the air.
 */
using UnityEngine;

public class JumpCtrlMain : IManager
{

    // 主角 跳跃动作
    private const string JumpUpState = "jump_up";
    private const string JumpDownState = "jump_down";
    private const string JumpCompleteState = "jump_complete";

    private HeroModelUnitMain m_MUnit;
    private string m_CurrentJumpState = JumpCompleteState;

    private float m_JumpSpeed;
    private float m_TimeToBeDown;

    private float m_Gravity;
    private float m_GravityJumpDown;

    private float sumTime;
    public void Init(HeroModelUnitMain modelUnit)
    {
        m_MUnit = modelUnit;
    }

    #region IManager impls

    public void Release()
    {
    }

    public void Reset()
    {
        m_CurrentJumpState = JumpCompleteState;
        m_TimeToBeDown = 0;
        sumTime = 0;
    }
    #endregion

    /// <summary>
    /// 跳
    /// </summary>
    public void Jump(float height, float gravity, float gravityJumpDown)
    {
        if (!m_MUnit.hero.heroData.alive)
        {
            return;
        }
        // A ground jump is refused while the unit is airborne or already in the Jump move state,
        // except for the double jump.
        if (m_MUnit.status.onAir || m_MUnit.moveState == MoveActionState.Jump)
        {
            // A second jump in the air is allowed only for Genji, once per jump, at twice
            // the height.
            if (m_MUnit.hero is HeroMainGenji && !m_MUnit.status.doubleJump)
            {            
                height *= 2;
                m_MUnit.status.doubleJump = true;
                m_MUnit.moveState = MoveActionState.DoubleJump;
            }
            else
            {
                return;
            }
        }
        else
        {
            m_MUnit.moveState = MoveActionState.Jump;
        }

        m_MUnit.status.jump = true;
        m_CurrentJumpState = JumpUpState;
        // From h = v² / 2g: with gravity 20 and height 1.8, v = √72 ≈ 8.49, and the top comes
        // after 8.49 / 20 ≈ 0.42 s. Doubling the height raises the speed by √2.
        m_JumpSpeed = Mathf.Sqrt(2 * gravity * height);
        m_TimeToBeDown = m_JumpSpeed / gravity;
        m_Gravity = gravity;
        m_GravityJumpDown = gravityJumpDown;
        // The launch speed is passed negated.
        m_MUnit.gravity.SetSpeed(-m_JumpSpeed);
        m_MUnit.gravity.SetGravity(m_Gravity);
        m_MUnit.Jump();
    }

    public void FinishedJump()
    {
        OnJumpFinished();
        Reset();
    }

    public void JumpAtTopPoint()
    {
        m_CurrentJumpState = JumpDownState;
        sumTime = 0;
        if (m_MUnit.status.doubleJump)
        {
            m_MUnit.moveState = MoveActionState.DoubleJump;
        }
        else
        {
            m_MUnit.moveState = MoveActionState.Jump;
        }
        m_MUnit.status.jump = true;
        m_MUnit.JumpAtTopPoint();
        // The fall uses its own gravity until OnJumpFinished restores the jump gravity.
        m_MUnit.gravity.SetGravity(m_GravityJumpDown);
    }

    /// <summary>
    /// 一个完整的跳跃结束了
    /// </summary>
    private void OnJumpFinished()
    {
        // The early return makes repeated calls harmless once the jump has already finished.
        if (m_CurrentJumpState == JumpCompleteState) { return; }
        m_CurrentJumpState = JumpCompleteState;
        m_MUnit.JumpFinished();
        m_MUnit.status.jump = false;
        m_MUnit.status.doubleJump = false;
        m_MUnit.moveState = MoveActionState.None;
        m_MUnit.gravity.SetGravity(m_Gravity);
    }

    public void Update()
    {
        if (m_CurrentJumpState == JumpUpState)
        {

            // The top point is found by time, not by the unit's actual height.
            m_TimeToBeDown -= Time.smoothDeltaTime;
            if (m_TimeToBeDown <= 0)
            {
                JumpAtTopPoint();
            }


        }
        else if (m_CurrentJumpState == JumpDownState)
        {
            // Landing is checked only in the down phase, so a ground contact during the up phase
            // does not end the jump.
            if (m_MUnit.isGround)
            {
                OnJumpFinished();
            }
        }
    }
}
