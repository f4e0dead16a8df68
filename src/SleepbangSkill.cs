/*
 * Binds a WeaponUnitSleepDart keyed by BULLETID to the hero's weapon in slot 1, and has it fire
 * after the bullet line's delay when the skill is cast. CastSkill creates the unit if Init could
 * not, then reloads slot 1's weapon.
 */
using UnityEngine;

public class SleepbangSkill : SkillBase
{
    /// <summary>
    /// 子弹ID
    /// </summary>
	protected int BULLETID = 304;

    ConfigBulletLine m_bulletLine;
    WeaponUnitSleepDart m_specialUnit;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_bulletLine = SGlobalConfig.bullet.GetLine(BULLETID);

        SWeaponBase weapon0 = m_hero.weaponMgr.GetWeapon(1);
        if (weapon0 == null)
        {
            Logger.Error("Hero curWeapon is null");
            return;
        }
        m_specialUnit = new WeaponUnitSleepDart();
        m_specialUnit.Init(weapon0, BULLETID, 4);
        weapon0.SetSpecialUnit(m_specialUnit);

    }

    public override void Release()
    {
        base.Release();
    }
    public override void CastSkill(int[] target = null, CDict param = null)
    {
        base.CastSkill(target,param);

        // Covers slot 1 being empty at Init; if it is still empty, the later shot does nothing.
        if (m_specialUnit == null) 
        {
            SWeaponBase weapon0 = m_hero.weaponMgr.GetWeapon(1);
            if (weapon0 != null)
            {
                m_specialUnit = new WeaponUnitSleepDart();
                m_specialUnit.Init(weapon0, BULLETID, 4);
                weapon0.SetSpecialUnit(m_specialUnit);
            }
            else
            {
                Logger.Error("Hero curWeapon is null,MPUseSkill");
            }
        }
        //详细的开枪逻辑引用技能操作
        TimerManager.SetTimeOut(m_bulletLine.DelayTime * 0.001f, MPUseBullet);
        // Weapon slot 1 is read again here and reloaded only if present.
        SWeaponBase reloadWeapon = m_hero.weaponMgr.GetWeapon(1);
        if (reloadWeapon != null)
        {
            reloadWeapon.ReloadAmmoComplete(true);
        }
    }

    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
    }


    /// <summary>
    /// Runs after the delay, so it rechecks that the skill and hero are still live before calling
    /// Fire3P.
    /// </summary>
    public void MPUseBullet()
    {
        if (released || m_hero.released || !m_hero.heroData.alive)
        {
            return;
        }

        if (m_specialUnit != null) 
        {
            m_specialUnit.Fire3P();
        }
    }

}
