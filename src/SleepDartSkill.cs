/*
 * Sleep-dart skill. Init builds a WeaponUnitSleepDart for skill 902 and installs it as the special
 * unit on weapon 3. Casting runs the base cast and, if Init could not build the unit, creates it
 * on the current weapon. It then schedules MPUseBullet after the bullet line's DelayTime, which
 * fires the dart in third person.
 */
using UnityEngine;

/// <summary>
/// 禅雅 右键
/// </summary>
public class SleepDartSkill : SkillBase
{
    private int s_skillId = 902;

    private ConfigBulletLine m_LineConfig;

    private WeaponUnitSleepDart m_sleepdartskillunit;

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_LineConfig = SGlobalConfig.bullet.GetLine(s_skillId);
        SWeaponBase weapon = m_hero.weaponMgr.GetWeapon(3);
        if (weapon == null)
        {
            Logger.Error("Hero curWeapon is null");
            return;
        }
        m_sleepdartskillunit = new WeaponUnitSleepDart();
        m_sleepdartskillunit.Init(weapon, s_skillId, 4);
        weapon.SetSpecialUnit(m_sleepdartskillunit);
    }

    public override void Release()
    {
        base.Release();
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        base.CastSkill(target, param);
        if (m_sleepdartskillunit == null)
        {
            SWeaponBase sWeaponBase = m_hero.weaponMgr.curWeapon;
            if (sWeaponBase != null)
            {
                m_sleepdartskillunit = new WeaponUnitSleepDart();
                m_sleepdartskillunit.Init(sWeaponBase, s_skillId, 4);
                sWeaponBase.SetSpecialUnit(m_sleepdartskillunit);
            }
            else
            {
                Logger.Error("Hero curWeapon is null,MPUseSkill");
            }
        }
        // DelayTime is scaled by 0.001 to seconds; for example, 300 gives a 0.3 s timeout.
        TimerManager.SetTimeOut(m_LineConfig.DelayTime * 0.001f, MPUseBullet);
    }

    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
    }


    public void MPUseBullet()
    {
        // The timeout is not cancelled on release, so these checks stop a dart firing after the
        // skill or hero was released or the hero died.
        if (released || m_hero.released || !m_hero.heroData.alive)
        {
            return;
        }
        if (m_sleepdartskillunit != null)
            m_sleepdartskillunit.Fire3P();
    }
}
