/*
 * Maps skill keys to casts and runs a charged bow shot. Holding the skill-4 mouse button starts
 * charging when the bow can fire: it records a level-relative start time, sends it in a
 * tos_fight_poweron message, and plays the charge animation and sound. Releasing the button
 * records the release time and triggers the bow, which reads both times back through this class.
 * Climbing a wall cancels charging through a dispatcher listener that is added in Init and removed
 * in Release.
 */
using UnityEngine;

/// <summary>
/// 黑影技能管理器
/// </summary>
partial class SHanzoSkillManager : SSkillManager
{
    /// <summary>
    /// 大招起始时间（统一时间，与其他玩家同步）
    /// </summary>
    float m_powerOnStartTime;

    /// <summary>
    /// 大招释放时间
    /// </summary>
    float m_powerOffTime;

    /// <summary>
    /// 正在蓄积大招
    /// </summary>
    bool m_isPoweringOn;

    /// <summary>
    /// 大招蓄积时间0~1
    /// </summary>
    public float GetPowerOnProgress()
    {
        // Example: with m_maxPowerOnTime 1 and charging started 0.4 s ago this returns 0.4;
        // anything past the maximum clamps to 1.
        return Mathf.Clamp01((Time.timeSinceLevelLoad - m_powerOnStartTime) / m_maxPowerOnTime);
    }

    public float GetPowerOnDuration()
    {
        // Not clamped to the maximum, so a 2.5 s hold returns 2.5. WeaponUnitBow passes this value
        // into each bullet it fires.
        return m_powerOffTime - m_powerOnStartTime;
    }

    public float GetPowerOffTime()
    {
        return m_powerOffTime;
    }

    public bool IsPoweringOn()
    {
        return m_isPoweringOn;
    }

    public void SetPoweringOn(bool value)
    {
        m_isPoweringOn = value;
		// Only the local hero ties the shared movement speed modifier to the charging state.
		if(m_hero.isHeroMain)
		{
			HeroMain.singleton.m_speedModify = value;
		}
    }

    /// <summary>
    /// Init replaces this with MaxPowerOnTime from bullet config row 601; the default of 1 applies
    /// only before Init.
    /// </summary>
    float m_maxPowerOnTime = 1;

    public override void Init(HeroBase hero, int heroCfgID)
    {
        base.Init(hero, heroCfgID);
        m_maxPowerOnTime = ConfigManager.GetConfig<ConfigBullet>().GetLine(601).MaxPowerOnTime;
        GameDispatcher.AddEventListener("heromain_begin_climb_wall", OnBeginClimbWall);
        GameDispatcher.AddEventListener("heromain_end_climb_wall", OnEndClimbWall);
    }

    public override void Release()
    {
        base.Release();
        GameDispatcher.RemoveEventListener("heromain_begin_climb_wall", OnBeginClimbWall);
        GameDispatcher.RemoveEventListener("heromain_end_climb_wall", OnEndClimbWall);
    }

    void OnBeginClimbWall()
    {
        SetPoweringOn(false);
    }

    void OnEndClimbWall()
    {

    }

    protected override void CatchInput()
    {
        // The else-if chain handles at most one input per frame, in this priority order.
        if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill1))
        {
            CastSkill((int)ESkillType.NormalSkill1);
        }
        else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill2))
        {
            // Casting skill 2 clears charging without recording a release, so the mouse-up branch
            // below will not trigger the bow.
            SetPoweringOn(false);
            CastSkill((int)ESkillType.NormalSkill2);
        }
        else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill3))
        {
            CastSkill((int)ESkillType.NormalSkill3);
        }
        else if (InputController.GetMouseButton((int)SGameSetting.KeyCode_Skill4))
        {
            // GetMouseButton is true on every held frame; the IsPoweringOn check lets only the
            // first one start a charge.
            HeroMain hero = m_hero as HeroMain;
            if (hero != null && !hero.ForbidSkill4 && !IsPoweringOn())
            {
                EWeaponCheck state = m_hero.weaponMgr.curWeapon.GetWeaponUnitByIndex(0).젲();
                if (state == EWeaponCheck.CanFire)
                {
                    SetPoweringOn(true);

                    // Recorded after SetPoweringOn, so GetPowerOnProgress and the sent timeStamp
                    // share the same start value.
                    m_powerOnStartTime = Time.timeSinceLevelLoad;
                    m_hero.modelUnit.aniCtrl.졶("poweron", true);
                    m_hero.PlaySoundFx("banzang_xuli", false, -1, 2, false);

                    tos_fight_poweron msg = new tos_fight_poweron();
                    msg.timeStamp = m_powerOnStartTime;
                    global::졶.점.Send(msg);

                    PlayPowerOnStartAnim();
                }
            }
        }
        else if (InputController.GetMouseButtonUp((int)SGameSetting.KeyCode_Skill4))
        {
            HeroMain hero = m_hero as HeroMain;
            if (hero != null && !hero.ForbidSkill4 && IsPoweringOn())
            {
                SetPoweringOn(false);

                // Set before the bow call, so later reads of GetPowerOffTime and
                // GetPowerOnDuration see this release.
                m_powerOffTime = Time.timeSinceLevelLoad;
                m_hero.StopSoundFx((int)EHeroMainSoundType.HanzoBullFight);

                // Only a WeaponUnitBow in slot 0 is triggered; other weapon unit types are left
                // alone.
                WeaponUnitBow bow = m_hero.weaponMgr.curWeapon.GetWeaponUnitByIndex(0) as WeaponUnitBow;
                if (bow != null)
                {
                    bow.좂();
                }
            }
        }
        else if (InputController.GetMouseButtonDown((int)SGameSetting.KeyCode_Skill5))
        {
            CastSkill((int)ESkillType.UltimateSkill1);
        }
        else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill6))
        {
            CastSkill((int)ESkillType.UltimateSkill2);
        }
    }

    /// <summary>
    /// 大招起手动作
    /// </summary>
    public void PlayPowerOnStartAnim()
    {
        m_hero.modelUnit.aniCtrl.졶("poweron", -1, 0);
        m_hero.weaponMgr.curWeapon.modelUnitMgr.PlayAnim("archer_poweron");
    }

    /// <summary>
    /// 大招起始时间（统一时间，与其他玩家同步）
    /// </summary>
    public void SetPowerOnStartTime(float time)
    {
        // Overrides the locally recorded start; both GetPowerOnProgress and GetPowerOnDuration
        // read it.
        m_powerOnStartTime = time;
    }

    /// <summary>
    /// 大招释放时间
    /// </summary>
    public void SetPowerOffTime(float time)
    {
        m_powerOffTime = time;
    }
}
