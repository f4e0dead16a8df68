/*
 * A hover skill driven by an energy meter. For the main hero, MPUseSkill starts hovering if there
 * is enough energy. Each frame UpdateSwing then pushes the gravity change through
 * "mainplayer_change_gravity" events, moves the hero sideways and drains energy, and releasing the
 * key restores gravity. Update refills energy while the hero is not flying and drives the
 * SuspensionSkillUI bar. State changes (1 start, 2 restoring, 3 consuming) and the current energy
 * go to the server as motion messages. For other heroes, SetMotion stores those values and Update
 * replays restore or consume locally to animate their bar. sumSuspensionValue holds the total
 * gravity change, so RestoreGravityChange can undo exactly that amount.
 */
using System;
using UnityEngine;
public class SuspensionSkill : SkillBase
{
    private float m_gravityNegaVal = 15f;               // 重力负补偿值
    /// <summary>
    /// Set from the "minSuspensionUnit" config key; used as the energy level below which hovering
    /// force stops.
    /// </summary>
    private float m_gravtyDownTime = 1f;

    private float energy;                               // 当前能量值
    private float maxEngery = 150;                      // 最大能量值
    /// <summary>
    /// The cost to start hovering is maxEngery times this value, e.g. 150 * 0.0833 = 12.5 energy.
    /// </summary>
    private float consumeFrame = 0.083333336f;          // 消耗能量值花了几帧
    private float consumeUnit = 12f;                    // 消耗多少能量    
    private float restoreUnit = 12f;                    // 增加能量速度
    private float suspensionSpeed = 5.5f;               // 飞翔速度
    /// <summary>
    /// Upward speed cap used to scale, and finally remove, the gravity change in UpdateSwing.
    /// </summary>
    private float m_maxUpSpeedFromServer = 5.5f;


    private Vector3 lastMoveValue = Vector3.zero;

    private float sumSuspensionValue = 0f;              //记录累加悬浮力，当某种时刻需要清理时进行清理
    private float sumSuspensionTime = 0f;               // 一共悬浮了多久
    private float gravityTime;
    /// <summary>
    /// Static, so it is shared by every SuspensionSkill instance; OnEnded and OnDead reset it.
    /// </summary>
    public static bool skillusing = false;              // 是否使用者正在按使用键
    private bool isUsing = false;                       // 是否正在使用中，但是会有开始结束时间的延时
    private bool usingDisalbeMove = false;              // 是否在悬浮中将摇杆禁用(偏移方向=施法前按下方向)
    private SuspensionSkillUI suspensionSkillUI;        // UI
    /// <summary>
    /// The last action value sent, used to skip sending the same value again.
    /// </summary>
    private int lastAcitionValue = 0;
    /// <summary>
    /// Set by SetMotion for non-main heroes and replayed in Update.
    /// </summary>
    private int lastAcitionValueForOther = 0;           // 从服务器取回来的值
    #region init
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        this.energy = this.maxEngery;
        // lastAcitionValue starts at 0, so this first call always records 1 and, for the main
        // hero, sends a motion message.
        this.UpdateAcitionValue(1);                             // 恢复于本地不为0

        // Config and UI are set up only for the main hero or in watch mode; other heroes keep the
        // field defaults and have no bar.
        if (this.m_hero.isHeroMain || global::졶.WorldManager.singleton.IsWatch())
        {
            // Private Props
            if (this.suspensionSpeed == 0f)
                this.suspensionSpeed = this.m_hero.heroData.standMoveSpeed;

            // Config Props
            TDSSKillInfo skillLine = SGlobalConfig.skill.GetLine(skillID);
            if (skillLine != null && !string.IsNullOrEmpty(skillLine.CfgParms))
            {
                // The format is "key|value" entries separated by ';' with spaces removed, e.g.
                // "maxEngery|200;consumeUnit|20". Unknown keys and entries without exactly one '|'
                // are ignored, and float.Parse throws on a value that is not a number.
                string[] arr = skillLine.CfgParms.Replace(" ", "").Split(';');
                for (int i = 0, max = arr.Length; i < max; ++i)
                {
                    string temp = arr[i];
                    if (!string.IsNullOrEmpty(temp))
                    {
                        string[] itemArr = temp.Split('|');
                        if (itemArr.Length == 2)
                        {
                            if (itemArr[0] == "suspensionStrength")
                                this.m_gravityNegaVal = float.Parse(itemArr[1], System.Globalization.CultureInfo.InvariantCulture);
                            else if (itemArr[0] == "minSuspensionUnit")
                                this.m_gravtyDownTime = float.Parse(itemArr[1], System.Globalization.CultureInfo.InvariantCulture);
                            else if (itemArr[0] == "maxEngery")
                                this.maxEngery = float.Parse(itemArr[1], System.Globalization.CultureInfo.InvariantCulture);
                            else if (itemArr[0] == "consumeUnit")
                                this.consumeUnit = float.Parse(itemArr[1], System.Globalization.CultureInfo.InvariantCulture);
                            else if (itemArr[0] == "restoreUnit")
                                this.restoreUnit = float.Parse(itemArr[1], System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                }
            }

            // UI
            if (this.suspensionSkillUI == null)
            {
                this.suspensionSkillUI = new SuspensionSkillUI();
                this.suspensionSkillUI.Init(@"UI/SkillUI/SuspensionSkillUI");
                // Bar speeds are the fraction of a full bar per second, matching the energy rates;
                // 12 / 150 gives 0.08 per second.
                this.suspensionSkillUI.SetFillSpeed(restoreUnit / maxEngery, consumeUnit / maxEngery);
            }
        }
    }
    #endregion
    #region public override
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
        if (m_hero.isHeroMain == false)
            return;

        // Only starts hovering when not already hovering; repeat uses while hovering change
        // nothing.
        if (this.isUsing == false)
        {   // 之前为开始悬浮，且本次技能可用
            // With the defaults, at least 12.5 energy is needed; with less, the skill goes
            // straight to back-swing.
            if (this.energy < this.maxEngery * this.consumeFrame)
            {   // 能量不足了
                this.m_action.status = EActionStatus.BackSwinging;
                return;
            }

            this.isUsing = true;
            this.sumSuspensionValue = 0f;
            this.usingDisalbeMove = false;
            // The remembered air direction is what UpdateSwing falls back to when there is no
            // stick input.
            this.lastMoveValue = this.heroModelUnitCtrlMain.GetTmpAutoMoveDirOnAir(); // 记录上次方向 
            // 费用
            this.energy -= this.maxEngery * this.consumeFrame;
            if (this.energy < 0)
                this.energy = 0f;

            this.UpdateAcitionValue(1);                                 // 开启挥舞动作
            // 下落的倒计时
            if (this.heroModelUnitMain.isGround)
            {
                // From the ground, UpdateSwing waits gravityTime before hovering. In the air the
                // wait is skipped and gravity is paused at once.
                this.sumSuspensionTime = 0f;
            }
            else
            {
                this.sumSuspensionTime = this.gravityTime;
                this.PauseGrav();
            }
        }
    }


    public override void Update()
    {
        base.Update();
        // 主角状态
        if (m_hero.isFV)
        {
            // In this branch, a non-main hero's energy is simulated from the action value received
            // in SetMotion: 2 restores and 3 consumes. The bar is hidden while that hero's
            // JumpSkill is swinging.
            if (m_hero.isHeroMain == false)
            {
                if (this.suspensionSkillUI != null)
                {
                    // 显示ui
                    JumpSkill main_jump = m_hero.skillMgr.GetSkill<JumpSkill>();

                    if (main_jump.action.status != EActionStatus.Swinging)
                    {
                        if (this.lastAcitionValueForOther == 2)
                            this.RestoreEnergy();
                        else if (lastAcitionValueForOther == 3)
                            this.ConsumeEnergy();

                        // 不是满的则显示
                        bool showUI = this.energy < this.maxEngery;
                        suspensionSkillUI.Show(showUI);
                        suspensionSkillUI.SetEnergy(this.energy / this.maxEngery);

                        if (suspensionSkillUI.isShow)
                            suspensionSkillUI.Update();
                    }
                    else
                    {
                        suspensionSkillUI.Show(false);
                    }
                }
                return;
            }
        }
        else
        {
            // In watch mode, the bar of a hero that isn't isFV is hidden.
            if (global::졶.WorldManager.singleton.IsWatch())
            {
                this.suspensionSkillUI.Show(false);
            }
        }
        if (m_hero.isHeroMain == false)
            return;

        // 主角才执行的逻辑
        JumpSkill jump = m_heroMain.skillMgr.GetSkill<JumpSkill>();
        // 恢复能量
        if (this.energy < this.maxEngery)
        {
            // Energy refills only while not flying. RestoreEnergy does not clamp, so energy can
            // end a little above maxEngery, and the bar hides once it is full.
            if (m_hero.status.fly == false)
            {
                if (this.suspensionSkillUI.isShow == false)
                    this.suspensionSkillUI.Show(jump.action.status != EActionStatus.Swinging);
                this.RestoreEnergy();
            }
            this.suspensionSkillUI.SetEnergy(this.energy / this.maxEngery);
            if (this.energy >= this.maxEngery)
            {
                this.suspensionSkillUI.Show(false);
            }
        }
        if (this.suspensionSkillUI != null)
            this.suspensionSkillUI.Update();
        // Once hovering has stopped and the hero lands, the fly state and animation are cleared.
        if (this.isUsing == false && this.heroModelUnitMain.isGround && m_hero.status.fly == true)
        {
            m_hero.status.fly = false;
            this.heroModelUnit.aniCtrl.SetBool("fly", false);
            this.heroModelUnit.moveState = MoveActionState.None;
        }
    }
     

    public override void Release()
    {
        base.Release();
        if (this.suspensionSkillUI != null)
            this.suspensionSkillUI.Release();
    }

    protected override void UpdateSwing()
    {
        if (m_hero.isHeroMain == false)
            return;

        if (this.isUsing == false)
            return;

        JumpSkill jump = m_heroMain.skillMgr.GetSkill<JumpSkill>();

        // 结束挥舞
        if (this.IsShortcutPressed() == false && !skillusing)
        {   
            // Hovering ends when neither the shortcut nor skillusing is held. Movement is
            // unlocked, gravity is restored, and the current stick direction is kept as the
            // automatic air direction.
            this.isUsing = false;
            this.DisableMove(false);
            this.RestoreGravityChange();

            if (heroModelUnitCtrlMain != null && heroModelUnitCtrlMain.moveDir != Vector3.zero)
            {
                heroModelUnitCtrlMain.SetTmpAutoMoveDirOnAir(heroModelUnitCtrlMain.moveDir);
            }
            this.action.status = EActionStatus.BackSwinging;
            
            SoundManager.Instance.StopUISound("suspensionSound");
            return;
        }

        // 延时执行
        if (this.sumSuspensionTime < this.gravityTime)
        {
            // The take-off delay runs only while skillusing is off; when skillusing is on, the
            // delay is cut short and gravity is paused right away.
            if (!skillusing)
            {
                this.sumSuspensionTime += Time.deltaTime;
                if (this.sumSuspensionTime >= this.gravityTime)
                {
                    this.PauseGrav();
                }
                return;
            }
            else
            {
                this.sumSuspensionTime = this.gravityTime;
                this.PauseGrav();
            } 
        }

        // 飞翔
        m_hero.status.fly = true;
        heroModelUnit.status.fly = true;
        this.heroModelUnit.moveState = MoveActionState.Fly;
        this.heroModelUnit.aniCtrl.SetBool("fly", true);

        // Touching the ground drops the carried direction so the hero doesn't keep drifting.
        if (heroModelUnitMain != null && heroModelUnitMain.isGround)
        { 
            lastMoveValue = Vector3.zero;
        }
        Vector3 moveDir = heroModelUnitCtrlMain.moveDir;
        if (moveDir == Vector3.zero)
            moveDir = lastMoveValue;
        lastMoveValue = moveDir;
        // Sideways motion at suspensionSpeed units per second, e.g. 5.5 * 0.0167 ≈ 0.09 per frame
        // at 60 fps.
        Vector3 newMoveValue = moveDir * suspensionSpeed * Time.smoothDeltaTime;
        heroModelUnitMain.Move(newMoveValue, true);

        // sumSuspensionValue of 0 means no gravity change has been applied during this hover yet,
        // so low energy simply skips the force.
        if (this.sumSuspensionValue == 0 && this.energy < m_gravtyDownTime)
        {   // 未开始悬浮且悬浮减速为0则不继续后续了
            return;
        }

        // 悬浮力
        if (this.energy < m_gravtyDownTime)
        {   // 能量不足-结束悬浮
            this.RestoreGravityChange();
        }
        else
        {
            this.suspensionSkillUI.Show(skillusing && jump.action.status != EActionStatus.Swinging);
            float gravity = this.heroModelUnitMain.gravity.GetSpeed();
            // A vertical speed at or above about zero is cleared and given the full force. Below
            // -m_maxUpSpeedFromServer, the whole gravity change is undone. In between, the force
            // shrinks linearly: at -2.75 it is -15 * (1 - 0.5 * 0.5) = -11.25, and at -5.5 it is
            // -7.5. Each call adds to sumSuspensionValue.
            if (gravity >= -0.001)
            {
                this.heroModelUnitMain.gravity.ClearSpeed();
                ChangeGravity(-this.m_gravityNegaVal);
                Debug.LogError(this.heroModelUnitMain.gravity.GetSpeed());
            }
            else if (gravity < -m_maxUpSpeedFromServer)
            {
                this.RestoreGravityChange();
            }
            else
            {
                ChangeGravity(-m_gravityNegaVal * (1 - (gravity / -m_maxUpSpeedFromServer) * 0.5f));
            }
            SoundManager.Instance.PlayLoopUISound("suspensionSound", 1f);
            // Energy drains only on frames where the force branch runs.
            this.ConsumeEnergy();
        }
    }

    protected override void OnEnded()
    {
        base.OnEnded();
        this.DisableMove(false);
        this.RestoreGravityChange();
        SuspensionSkill.skillusing = false;
        this.isUsing = false;
    }

    /// <summary>
    /// Hides the bar and undoes the movement lock and gravity change.
    /// </summary>
    public override void OnDead()
    {
        base.OnDead();
        if (this.suspensionSkillUI != null)
        {
            this.suspensionSkillUI.Show(false);
        }
        this.DisableMove(false);
        this.RestoreGravityChange();
        SuspensionSkill.skillusing = false;
    }
    #endregion

    #region private function
    protected void ConsumeEnergy()
    {
        // Drain is consumeUnit per second, e.g. 12 * 0.0167 ≈ 0.2 per frame, clamped at 0.
        this.energy -= this.consumeUnit * Time.deltaTime;
        if (this.energy < 0)
            this.energy = 0f;

        this.UpdateAcitionValue(3);
    }

    protected void RestoreEnergy()
    {
        // Adds restoreUnit per second and reports state 2, but only while below max.
        if (this.energy < this.maxEngery)
        {
            this.energy += this.restoreUnit * Time.deltaTime;
            this.UpdateAcitionValue(2);
        }
    }

    // 广播动作值
    private void UpdateAcitionValue(int val)
    {
        // Only changes are sent, so a steady stretch of consuming or restoring sends a single
        // message.
        if (this.lastAcitionValue == val)
            return;

        this.lastAcitionValue = val;
        // The message carries this object's hash code as the id, a 10 s window, and parameters
        // [Skillid, action value, energy truncated to int].
        if (this.m_hero.isHeroMain)
        {
            // 广播动作值
            tos_fight_add_motion changePropMessage = new tos_fight_add_motion()
            {
                motion = new p_motion_info
                {
                    id = this.GetHashCode(),
                    start_time = Time.realtimeSinceStartup,
                    end_time = Time.realtimeSinceStartup + 10f,
                    type = 1,
                    motion_params = new int[] { this.Skillid, val, (int)this.energy },
                }
            };
            NetClient.Send(changePropMessage);
        }
    }

    public override void SetMotion(int[] motionParams, bool addOrRemove)
    {
        // Only remote copies take these values, which must include at least three entries; the
        // main hero keeps its own energy.
        base.SetMotion(motionParams, addOrRemove);
        if (this.m_hero.isHeroMain == false)
        {
            this.energy = motionParams[2];
            this.lastAcitionValueForOther = motionParams[1];
        }
    }

    // 加下落重力补偿
    protected void ChangeGravity(float val)
    {
        // Each change is both dispatched and added to the running total, so later undo calls can
        // reverse the whole amount.
        GameDispatcher.Dispatch<float>("mainplayer_change_gravity", val);
        this.sumSuspensionValue += val;
    }

    // 还原
    protected void RestoreGravityChange()
    {
        // Reverses the whole accumulated change with one event and resets the total, so repeat
        // calls do nothing.
        if (this.sumSuspensionValue != 0f)
        {
            GameDispatcher.Dispatch<float>("mainplayer_change_gravity", -this.sumSuspensionValue);
            this.sumSuspensionValue = 0f;
        }
    }

    protected void PauseGrav()
    {
        // Clears the current fall speed, puts the hero into the fly state and animation, and locks
        // stick movement.
        heroModelUnitCtrlMain.ClearDownSpeed();
        m_hero.status.fly = true;

        heroModelUnit.status.fly = true;
        this.heroModelUnit.moveState = MoveActionState.Fly;
        this.heroModelUnit.aniCtrl.SetBool("fly", true);

        // 操作禁用时选择冻结上次速度
        this.DisableMove(true);
    }

    private void DisableMove(bool disable)
    {
        // The event is sent only when the lock state changes.
        if (disable != this.usingDisalbeMove)
        {
            this.usingDisalbeMove = disable;
            GameDispatcher.Dispatch<bool>("mainplayer_disable_move", disable);
        }
    }

    public void ShowSkillUI(bool isShow)
    {
        if (this.suspensionSkillUI != null)
        {
            // For the main hero the bar stays hidden while JumpSkill is swinging, whatever isShow
            // says.
            if (m_hero.isHeroMain)
            {
                JumpSkill main_jump = m_heroMain.skillMgr.GetSkill<JumpSkill>();
                this.suspensionSkillUI.Show(isShow && main_jump.action.status != EActionStatus.Swinging);
            }
            else
            {
                this.suspensionSkillUI.Show(isShow);
            }
        }
    }
    public void ResetEngery()
    {
        // Empties the meter; Update then refills it while the hero is not flying.
        this.energy = 0;
    }

    public override void ClearState()
    {
        base.ClearState();
        // Refills only when a UI exists, which Init creates only for the main hero or in watch
        // mode.
        if (this.suspensionSkillUI != null)// 适配PC
            this.energy = this.maxEngery;
    }



    #endregion
}
