/*
 * Drives a charged-shot skill: casting starts the looping "poweron" animation and the charge
 * sound, and the swing stops the loop and, for the local hero, fires the current weapon's unit at
 * index 1.
 */
using UnityEngine;

class BoomArrowSkill : SkillBase
{
	protected override void OnBeginCast()
	{
		base.OnBeginCast();

        if (m_hero.modelUnitType == EModelUnitType.FV) { (m_hero.skillMgr as SHanzoSkillManager).PlayPowerOnStartAnim(); }
        m_hero.modelUnit.aniCtrl.PlayComplexaction("poweron", true);

        m_hero.PlaySoundFx("banzang_xuli", m_hero.heroData.alive, -1, 0, false);
	}

	protected override void OnBeginSwing()
	{
		base.OnBeginSwing();
        m_hero.modelUnit.aniCtrl.PlayComplexaction("poweron", false);
        if (m_hero.isHeroMain) { m_hero.weaponMgr.curWeapon.GetWeaponUnitByIndex(1).TryFireWeapon(); }
	}
}
