/*
 * Weapon unit whose Fire sends each trigger through the hero's fire-strike and barrier skills
 * before falling back to a normal shot. Both skills are fetched from the skill manager on first
 * use and cached once found.
 */
using UnityEngine;

public class WeaponUnitReinhardt : WeaponUnitFight
{
    private FireStrikeSkill m_FireStrikeSkill;
    private BarrierFiledSkill m_barrierFiledSkill;

    private FireStrikeSkill fireStrikeSkill
    {
        get { return m_FireStrikeSkill ?? (m_FireStrikeSkill = m_hero.skillMgr.GetSkill<FireStrikeSkill>()); }
    }

    private BarrierFiledSkill barrierFiledSkill
    {
        get
        {
            return m_barrierFiledSkill ??
                   (m_barrierFiledSkill = m_hero.skillMgr.GetSkill<BarrierFiledSkill>());
        }
    }

    protected override void Fire()
    {
        if(!m_weapon.heroMain.heroData.alive)
        {
            return;
        }
        // If either skill is still missing, the press logs an error and does nothing.
        if (fireStrikeSkill == null)
        {
            Logger.Error("fireStrikeSkill has not finish create!");
            return;
        }
        if (barrierFiledSkill == null)
        {
            Logger.Error("BarrierFiledSkill has not finish create!");
            return;
        }
        // A forced barrier cast swallows the press. An open barrier passes this Fire method to
        // CastSkillForce and breaks its cast for 1. A fire strike that casts records the fire time
        // and stops there.
        if (barrierFiledSkill.isForceCast)
        {
            return;
        }
        if (barrierFiledSkill.isBarrierFiledOpen)
        {
            barrierFiledSkill.CastSkillForce(Fire);
            barrierFiledSkill.BreakCast(1f);
            return;
        }
        if (fireStrikeSkill.TryToCast())
        {
            SetFireTime(Time.timeSinceLevelLoad);
            return;
        }

        // Before a normal shot the barrier cast is broken for a time scaled from the move-speed
        // property: 0.15 × that value.
        barrierFiledSkill.BreakCast(m_hero.heroProperty.MoveSpeedPro*0.15f);

        // A shot that can fire refreshes the strike cooldown first. Errors other than NoFire give
        // cannot-fire feedback, and NoAmmo also starts a reload.
        EWeaponCheck error = CanFireWeapon();
        if (error == EWeaponCheck.CanFire)
        {
            if (fireStrikeSkill != null)
            {
                fireStrikeSkill.RefreshCD();
            }
            base.Fire();
        }
        else
        {
            if (error != EWeaponCheck.NoFire)
            {
                OnCannotFireWeapon();
            }

            if (error == EWeaponCheck.NoAmmo)
            {
                ReloadAmmo();
            }
        }
    }
}
