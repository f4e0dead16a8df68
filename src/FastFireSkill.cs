/*
 * Blocks the fast-fire skill with NeedPower when the current weapon's ammo is 0; otherwise it
 * defers to the base check.
 */
using UnityEngine;

/// <summary>
/// 快速射击
/// </summary>
public class FastFireSkill : SkillBase
{
    public override ESkillCheck CheckSkill()
    {
        if (m_hero.weaponMgr.curWeapon.data.ammo == 0)
        {
            return ESkillCheck.NeedPower;
        }
        return base.CheckSkill();
    }
}
