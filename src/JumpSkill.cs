/*
 * Runs a timed hover jump with an on-screen gauge. On the main hero a cast launches upward at
 * m_speed (Up); when vertical speed reaches zero, gravity is switched off and the hero hovers for
 * m_keepTime (Up_Keep), then gravity returns (Down). Landing or a break sets Down_Keep, and the
 * next swing update hands the action to back-swing. State changes update the local gauge and send
 * a motion packet, which SetMotion replays into other clients' gauges. A freeze-position event
 * pauses the state machine and changes the gauge rates.
 */
using UnityEngine;

public class JumpSkill : SkillBase
{
    /// <summary>
    /// UpdateSwing advances Up to Up_Keep to Down and turns Down_Keep into Invalid; Update and
    /// OnBreaked move any state to Down_Keep.
    /// </summary>
    private enum JumpState
    {
        Invalid,

        Up,

        Up_Keep,

        Down,

        Down_Keep,
    }
    private float m_speed = 18f;
    private float m_keepTime = 8f;
    private JumpState m_jumpState;
    private float m_upDuration;
    /// <summary>
    /// Seconds spent in the current Up or Up_Keep phase; reset on each transition.
    /// </summary>
    private float m_upTimePass;
    private float m_downSpeed;
    private float m_keepSpeed;
    private JumpSkillUI m_jumpUI;
    /// <summary>
    /// Set by the freeze-position event; while true, UpdateSwing and CastRuningSkill return at
    /// once.
    /// </summary>
    private bool m_pause;
    /// <summary>
    /// Visibility of the gauge for non-main heroes, set by OPUseSkill and SetMotion and applied in
    /// Update.
    /// </summary>
    private bool m_show;
    /// <summary>
    /// Launch time of the main hero's cast; CastRuningSkill breaks the skill once a second has
    /// passed since it.
    /// </summary>
    private float m_beginTime = -1f;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        // The gauge is created only for the main hero or in watch mode; for other heroes m_jumpUI
        // stays null.
        if (m_hero.isHeroMain || global::졶.WorldManager.singleton.IsWatch())
        {
            m_jumpUI = new JumpSkillUI();
            m_jumpUI.Init("UI/SkillUI/JumpSkillUI");
            if(m_hero.isHeroMain)
            {
                // Climb time is speed over gravity: with gravity 36, 18 / 36 = 0.5 s, so
                // m_downSpeed = 1 / 0.5 = 2 per second, and m_keepSpeed = 1 / 8 = 0.125 per
                // second.
                m_upDuration = m_speed / heroModelUnitMain.gravity.GetGravity();
            }
            else
            {
                // Other heroes take gravity from their config instead of the main model's gravity
                // component.
                m_upDuration = m_speed / m_hero.heroCfg.Gravity;
            }
            m_downSpeed = 1f / m_upDuration;
            m_keepSpeed = 1f / m_keepTime;
            m_jumpUI.SetAddSpeed(m_downSpeed);
            m_jumpUI.SetReduceSpeed(m_keepSpeed);
        }
        if(m_hero.isHeroMain)
        {
            AddOrRemoveEventListeners(true);
        }
    }
    public override void Release()
    {
        base.Release();
        if (m_jumpUI != null)
        {
            m_jumpUI.Release();
        }
        if(m_hero.isHeroMain)
        {
            AddOrRemoveEventListeners(false);
        }
    }
    protected void AddOrRemoveEventListeners(bool addOrRemove)
    {
        GameDispatcher.AddOrRemoveEventListener<bool>("mainplayer_freeze_pos", OnMainPlayerFreezePos, addOrRemove);
    }
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
        if(m_hero.isHeroMain)
        {
            // A hero being knocked back has the knockback cleared instead of getting the forward
            // auto-move.
            if (heroModelUnit.status.hitBack)
            {
                heroModelUnitCtrlMain.hitBackCtrl.ClearHitBack();
            }
            else
            {
                heroModelUnitCtrlMain.SetTmpAutoMoveDirOnAir(Vector3.forward);
            }
            // Negative speed is upward here; the Up state ends once gravity brings the speed to
            // zero or above.
            heroModelUnitCtrlMain.SetSpeed(-m_speed);
            heroModelUnit.status.fly = true;
            heroModelUnit.moveState = MoveActionState.Fly;
            heroModelUnit.aniCtrl.Play("fly", true);
            m_jumpState = JumpState.Up;
            m_jumpUI.SetAddSpeed(m_downSpeed);
            m_upTimePass = 0f;
            // The suspension skill's gauge is hidden and its energy reset, so only this gauge
            // shows during the jump.
            m_hero.skillMgr.GetSkill<SuspensionSkill>().ShowSkillUI(false);
            m_hero.skillMgr.GetSkill<SuspensionSkill>().ResetEngery();
            m_jumpUI.Show(true);
            m_jumpUI.SetFillAmount(0f, 1f);
            GameDispatcher.Dispatch<int, string>("ui_update_skill_icon", m_skillid, SkillInfo.SkillIcon + "_2");
            GameDispatcher.Dispatch<int, bool>("ui_show_skill_cd", m_skillid, false);
            GameDispatcher.Dispatch("mainplayer_fly");
            m_beginTime = UnityEngine.Time.timeSinceLevelLoad;
        }
    }
    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
        if(m_hero.isFV)
        {
            m_jumpUI.SetAddSpeed(m_downSpeed);
            m_jumpUI.Show(true);
            m_jumpUI.SetFillAmount(0f, 1f);
            m_show = true;
            m_hero.skillMgr.GetSkill<SuspensionSkill>().ShowSkillUI(false);
            m_hero.skillMgr.GetSkill<SuspensionSkill>().ResetEngery();
        }
    }
    public override void CastRuningSkill()
    {
        if(m_pause)
        {
            return;
        }
        // When called at least one second after launch, breaks the skill and resets m_beginTime to
        // -1.
        if(UnityEngine.Time.timeSinceLevelLoad - m_beginTime >= 1f)
        {
            BreakSkill();
            m_beginTime = -1f;
        }
    }
    public override void Update()
    {
        base.Update();
        if (m_hero.isFV)
        {
            if (m_jumpUI != null)
            {
                if (!m_hero.isHeroMain)
                {
                    m_jumpUI.Show(m_show);
                }
                if (m_jumpUI.isShow)
                {
                    m_jumpUI.Update();
                }
            }
        }
        else if (m_jumpUI != null)
        {
            m_jumpUI.Show(false);
        }
        if(!m_hero.isHeroMain)
        {
            return;
        }
        // Landing while flying ends the flight and sets Down_Keep, which the next UpdateSwing
        // turns into back-swing.
        if( heroModelUnitMain.isGround  && m_hero.status.fly)
        {
            m_hero.status.fly = false;
            heroModelUnit.moveState = MoveActionState.None;
            m_jumpState = JumpState.Down_Keep;
            heroModelUnit.aniCtrl.Play("fly", false);
        }
    }
    protected override void OnBreaked()
    {
        base.OnBreaked();
        action.status = EActionStatus.None;
        if(m_hero.isHeroMain)
        {
            heroModelUnitCtrlMain.SetSpeed(-0.001f);
            heroModelUnitCtrlMain.SetTmpAutoMoveDirOnAir(Vector3.zero);
            heroModelUnitMain.gravity.SetGravity(m_hero.heroCfg.Gravity);
            heroModelUnitMain.aniCtrl.Play("JumpEnd", -1, 0f);
            // A break during the climb drains the gauge at 1 / elapsed climb time, for example
            // 0.25 s climbed gives 4 per second. A break during the hover drains at 20 times the
            // hover rate, 0.125 × 20 = 2.5 per second.
            if (m_jumpState == JumpState.Up)
            {
                m_jumpUI.SetReduceSpeed(1f / m_upTimePass);
                m_jumpUI.ChangeFillAmount(0f);
                SyncJumpSkill(0, 1f / m_upTimePass, m_downSpeed, false);
            }
            else if (m_jumpState == JumpState.Up_Keep) 
            {
                m_jumpUI.SetReduceSpeed(m_keepSpeed * 20f);
                m_jumpUI.ChangeFillAmount(0f);
                SyncJumpSkill(0, m_keepSpeed * 20f, m_downSpeed, false);
            }
            m_jumpState = JumpState.Down_Keep;
            m_pause = false;
        }    
    }

    /// <summary>
    /// Sends the gauge state as a one-second motion keyed by this object's hash code. Rates are
    /// scaled by 1000 into ints, so 0.125 becomes 125, and SetMotion divides them back. The params
    /// are skill id, progress, drain rate, fill rate, show flag and reset flag.
    /// </summary>
    private void SyncJumpSkill(int progress, float downSpeed, float upSpeed, bool show, bool resetProcess = false)
    {
        if (m_hero.isHeroMain)
        {
			tos_fight_add_motion jumpMotion = new tos_fight_add_motion()
            {
                motion = new p_motion_info()
                {
                    id = GetHashCode(),
                    start_time = UnityEngine.Time.realtimeSinceStartup,
                    end_time = UnityEngine.Time.realtimeSinceStartup + 1f,
                    type = 1,
                    motion_params = new int[] { Skillid, progress, (int)(downSpeed * 1000f), (int)(upSpeed * 1000f), show ? 1 : 0, resetProcess ? 1 : 0 }
                }
            };
            NetLayer.Send(jumpMotion);
        }
    }
    public override void SetMotion(int[] motionParams, bool addOrRemove)
    {
        base.SetMotion(motionParams, addOrRemove);
        // Only a six-value motion from SyncJumpSkill is applied. Index 5 chooses between setting
        // progress from index 1 and resetting the fill, indexes 2 and 3 become the rates, and
        // index 4 drives visibility.
        if (!m_hero.isHeroMain && m_jumpUI != null && motionParams.Length == 6)
        {
            if (motionParams[5] == 0)
            {
                m_jumpUI.ChangeFillAmount(motionParams[1]);
            }
            else
            {
                m_jumpUI.SetFillAmount(1f, 0f);
            }
            m_jumpUI.SetReduceSpeed(motionParams[2] / 1000f);
            m_jumpUI.SetAddSpeed(motionParams[3] / 1000f);
            m_jumpUI.Show(m_hero.isFV && motionParams[4] == 1);
            m_show = motionParams[4] == 1;
        }
    }

    protected override void OnEnded()
    {
        base.OnEnded();
        if(m_hero.isHeroMain)
        {
            heroModelUnitCtrlMain.SetTmpAutoMoveDirOnAir(Vector3.zero);
            heroModelUnitMain.gravity.SetGravity(m_hero.heroCfg.Gravity);
            GameDispatcher.Dispatch<int, string>("ui_update_skill_icon", m_skillid, SkillInfo.SkillIcon);
            GameDispatcher.Dispatch<int, bool>("ui_show_skill_cd", m_skillid, true);
            GameDispatcher.Dispatch("mainplayer_fly_end");
        }
    }
    public override void OnDead()
    {
        base.OnDead();
        if (m_jumpUI != null)
        {
            m_jumpUI.Show(false);
        }
    }
    protected override void UpdateSwing()
    {
        if(!m_hero.isHeroMain)
        {
            return;
        }
        if(m_pause)
        {
            return;
        }
        if(m_jumpState == JumpState.Up)
        {
            m_upTimePass += UnityEngine.Time.deltaTime;
            // At the apex, hovering is made by zeroing gravity and keeping a tiny speed; the timer
            // restarts for the hover and the gauge switches to draining at m_keepSpeed.
            if(heroModelUnitMain.gravity.GetSpeed() >= 0f)
            {
                heroModelUnitMain.gravity.SetSpeed(-0.001f);
                heroModelUnitMain.gravity.SetGravity(0f);
                m_jumpState = JumpState.Up_Keep;
                m_upTimePass = 0f;
                heroModelUnitCtrlMain.SetTmpAutoMoveDirOnAir(Vector3.zero);
                m_jumpUI.SetReduceSpeed(m_keepSpeed);
                m_jumpUI.SetFillAmount(1f, 0f);
                SyncJumpSkill(0, m_keepSpeed, m_downSpeed, m_jumpUI.isShow, false);
                return;
            }
        }
        else if (m_jumpState == JumpState.Up_Keep)
        {
            m_upTimePass += UnityEngine.Time.deltaTime;
            // After m_keepTime seconds of hovering, gravity returns and the icon and cooldown
            // display revert; landing is then caught in Update.
            if (m_upTimePass >= m_keepTime)
            {
                heroModelUnitMain.aniCtrl.Play("JumpEnd", -1, 0f);
                m_upTimePass = 0f;
                m_jumpState = JumpState.Down;
                heroModelUnitMain.gravity.SetGravity(m_hero.heroCfg.Gravity);
                GameDispatcher.Dispatch<int, string>("ui_update_skill_icon", m_skillid, SkillInfo.SkillIcon);
                GameDispatcher.Dispatch<int, bool>("ui_show_skill_cd", m_skillid, true);
                return;
            }
        }
        else if (m_jumpState == JumpState.Down_Keep)
        {
            // Runs once, since the state becomes Invalid: it hides the gauge, passes the action to
            // back-swing and syncs the hidden gauge.
            m_jumpUI.Show(false);
            m_jumpState = JumpState.Invalid;
            action.status = EActionStatus.BackSwinging;
            SyncJumpSkill(0, m_keepSpeed, m_downSpeed, m_jumpUI.isShow, false);
        }
    }
    /// <summary>
    /// The argument is the freeze flag. Freezing stops the state machine and sets the gauge to no
    /// drain, refilling at ten times the climb rate; unfreezing restores the hover drain. Neither
    /// applies once the jump is in Down_Keep.
    /// </summary>
    private void OnMainPlayerFreezePos(bool pos)
    {
        m_pause = pos;
        if(pos)
        {
            if (m_jumpState != JumpState.Down_Keep)
            {
                m_jumpUI.SetReduceSpeed(0f);
                m_jumpUI.SetAddSpeed(m_downSpeed * 10f);
                SyncJumpSkill(0, 0f, m_downSpeed * 10f, m_jumpUI.isShow, false);
            }
        }
        else
        {
            if (m_jumpState != JumpState.Down_Keep)
            {
                m_jumpUI.SetReduceSpeed(m_keepSpeed);
                SyncJumpSkill(0, m_keepSpeed, m_downSpeed, m_jumpUI.isShow, false);
            }
        }
    }
    public override void ClearState()
    {
        base.ClearState();
    }
}
