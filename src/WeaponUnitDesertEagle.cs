using UnityEngine;

/// <summary>
/// 沙鹰 枪weaponUnit
/// </summary>
class WeaponUnitDesertEagle:WeaponUnitGun
{
	/// <summary>
	/// 火焰
	/// </summary>
	public override void ShowMuzzle()
	{
		if (wCfg() == null)
			return;

		if (!wCfg().Model.IsNullOrEmpty())
		{
			string muzzleName = SEffectManager.GetEffectName(wCfg().Model, ownerHero().isEnemy);
			SEffectTimeout muzzle = SEffectManager.singleton.GetEffect<SEffectTimeout>(muzzleName);
			// The muzzle effect is set up at the first-view root and stopped, then handed back to
			// the pool right away.
			muzzle.Init(global::졶.젻.ZoomController.GetFpRoot(), hero.position, Space.World, global::졶.GameConst.EFFECT_LIFETIME, 1f, "");
			muzzle.Stop(false);
			SEffectManager.singleton.Reclaim(muzzle);
		}
	}

	public override void SwitchOn()
	{
		base.SwitchOn();
		// Turns the pistol animation layer on and the aim layer off for this unit.
		hero.modelUnit.aniCtrl.SetLayerWeight("pistol", true);
		hero.modelUnit.aniCtrl.SetLayerWeight("aim", false);

		if (weapon.modelUnitMgr.modelLoaded)
		{
			// The sniper switches the effect_1 slot on, so it is hidden here while the pistol is
			// in use.
			Transform slot = weapon.modelUnitMgr.GetSlot("effect_1");
			if (slot != null)
				slot.gameObject.TrySetActive(false);
		}
		if (heroState() != null)
			heroState().m_speedModify = false;

	}
}
