/*
 * Rush skill that lasts only while the main hero keeps moving forward. During Casting or Swinging,
 * UpdateInput runs every frame and moves the action to BackSwinging on death, on releasing
 * forward, on pressing Skill1 again, or on holding S without Skill1. While a cast is active, the
 * skill also listens for "skill_use_keycode" and ends when a different skill key is used. Update
 * auto-casts the skill once forward has been held for 3 seconds. The "leien_fire" and
 * "leien_cast_skill" events, dispatched by SWeaponGun76 and SLeienSkillManager, restart that hold
 * timer.
 */
using UnityEngine;
public class RushSkill : SkillBase
{
    /// <summary>
    /// While the main hero has this buff, holding forward never starts or continues the auto-rush
    /// timer.
    /// </summary>
    private const int AutoRushBlockBuffId = 10011;
    /// <summary>
    /// Real time at which forward started being held; -1 means the timer is not running.
    /// </summary>
    private float forwardHoldStartTime = -1;
    /// <summary>
    /// Set when the auto cast fires and cleared only in OnEnded, so holding forward past 3 seconds
    /// casts once rather than every frame.
    /// </summary>
    private bool autoRushTriggered;

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        if (m_hero.isHeroMain)
        {
            // Listeners are registered only for the main hero, and Release removes them under the
            // same condition.
            GameDispatcher.AddEventListener("leien_fire", ResetForwardHold);
            GameDispatcher.AddEventListener("leien_cast_skill", ResetForwardHold);
        }
    }

    public override void Release()
    {
        base.Release();
        if (m_hero.isHeroMain)
        {
            GameDispatcher.RemoveEventListener("leien_fire", ResetForwardHold);
            GameDispatcher.RemoveEventListener("leien_cast_skill", ResetForwardHold);
        }
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        base.CastSkill(target, param);
        if (m_hero.isHeroMain)
        {
            // Added on every cast and removed in OnEnded, so the listener exists only for the life
            // of one rush.
            GameDispatcher.AddEventListener<KeyCode>("skill_use_keycode", OnSkillKeyUsed);
        }
    }

    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
        if (m_hero.isFV)
        {
            heroModelUnit.aniCtrl.졶("rush", true);
        }
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
        heroModelUnit.aniCtrl.졶("rush", true);
    }

    protected override void UpdateCast()
    {
        base.UpdateCast();
        if (m_hero.isHeroMain)
        {
            UpdateInput();
        }
    }

    protected override void UpdateSwing()
    {
        base.UpdateSwing();
        if (m_hero.isHeroMain)
        {
            UpdateInput();
        }
    }

    private void OnSkillKeyUsed(KeyCode a)
    {
        if (action.status == EActionStatus.Casting || action.status == EActionStatus.Swinging)
        {
            // Any skill key other than Skill1 ends the rush early.
            if (a != SGameSetting.KeyCode_Skill1)
            {
                action.status = EActionStatus.BackSwinging;
            }
        }
    }

    protected override void OnEnded()
    {
        autoRushTriggered = false;
        forwardHoldStartTime = -1f;
        if (m_hero.isHeroMain)
        {
            GameDispatcher.RemoveEventListener<UnityEngine.KeyCode>("skill_use_keycode", OnSkillKeyUsed);
        }
        heroModelUnit.aniCtrl.졶("rush", false);
        SoundManager.Instance.StopSoundFx(heroModelUnit.skillSoundFxTarget);
        // With buff 10089 in first view, the move animation is also stopped when the rush ends.
        if (m_hero.isFV && m_hero.HasBuff(10089))
        {
            heroModelUnit.aniCtrl.졶("move", false);
        }
        base.OnEnded();
    }

    protected void UpdateInput()
    {
        if (!this.m_hero.heroData.alive)
        {
            this.action.status = EActionStatus.BackSwinging;
            return;
        }
        if (this.action.status == EActionStatus.Casting || this.action.status == EActionStatus.Swinging)
        {
            bool forwardKey = InputController.GetForwardKey();
            if (!forwardKey)
            {
                this.action.status = EActionStatus.BackSwinging;
                return;
            }
            // Pressing Skill1 during the rush ends it, and consuming the key-down stops the same
            // press from being handled elsewhere.
            if (InputController.HasKeyDown(SGameSetting.KeyCode_Skill1))
            {
                this.action.status = EActionStatus.BackSwinging;
                InputController.UseKeyDownEvent(SGameSetting.KeyCode_Skill1);
            }
            else
            {
                bool key = InputController.GetKey(SGameSetting.KeyCode_Skill1);
                bool key2 = InputController.GetKey(SGameSetting.KeyCode_S);
                // Holding S without Skill1 also ends the rush.
                if (!key && key2)
                {
                    this.action.status = EActionStatus.BackSwinging;
                }
            }
        }
    }

    private void ResetForwardHold()
    {
        forwardHoldStartTime = -1f;
    }

    public override void Update()
    {
        base.Update();
        // Needs m_heroMain, so the auto-rush timer only runs where that reference is set.
        if (m_heroMain != null && InputController.GetForwardKey() && !m_heroMain.HasBuff(AutoRushBlockBuffId))
        {
            if (forwardHoldStartTime < 0f)
            {
                forwardHoldStartTime = Time.realtimeSinceStartup;
            }
            // Example: forward held from t=10.0 keeps the timer running, and at t=13.0 the
            // difference reaches 3 and the skill is cast.
            if (!autoRushTriggered && Time.realtimeSinceStartup - forwardHoldStartTime >= 3f)
            {
                autoRushTriggered = true;
                this.CastSkill(null, null);
                return;
            }
        }
        else
        {
            // Releasing forward, or gaining the block buff, stops the timer so the next hold
            // starts counting from zero.
            if (forwardHoldStartTime > 0f)
            {
                forwardHoldStartTime = -1f;
            }
        }
    }
}
