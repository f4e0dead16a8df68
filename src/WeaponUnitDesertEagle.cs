/*
 * A pistol weapon unit. Its muzzle flash takes the bullet's model effect at the hero position
 * under the first-person root. Switching to it turns on the pistol animation layer, hides the
 * effect_1 slot and clears the main hero's speed modifier.
 */
using UnityEngine;

/// <summary>
/// 沙鹰 枪weaponUnit
/// </summary>
class WeaponUnitDesertEagle:WeaponUnitGun
{
	/// <summary>
	/// 火焰
	/// </summary>
	public override void EffectMuzzleFlash()
	{
		if (GetBulletData() == null)
			return;

		if (!GetBulletData().Model.IsNullOrEmpty())
		{
			string muzzleName = SEffectManager.GetEffectName(GetBulletData().Model, GetHero().isEnemy);
			SEffectTimeout muzzle = SEffectManager.singleton.GetEffect<SEffectTimeout>(muzzleName);
			muzzle.Init(global::졶.젻.ZoomController.GetFpRoot(), m_hero.position, Space.World, SGameSetting.LAYER_VALUE_REFRACT, 1f, "");
			muzzle.Stop(false);
			SEffectManager.singleton.Reclaim(muzzle);
		}
	}

	public override void ChangeWeapon()
	{
		base.ChangeWeapon();
		m_hero.modelUnit.aniCtrl.SetLayerWeight("pistol", true);
		m_hero.modelUnit.aniCtrl.SetLayerWeight("aim", false);

		if (m_weapon.modelUnitMgr.modelLoaded)
		{
			Transform slot = m_weapon.modelUnitMgr.GetSlot("effect_1");
			if (slot != null)
				slot.gameObject.TrySetActive(false);
		}
		// With no main-hero package, the speed flag is left untouched.
		if (GetMainHeroPkg() != null)
			GetMainHeroPkg().m_speedModify = false;

	}
}
