/*
 * A sniper weapon unit with a muzzle flash at the first-person root and no continuous-fire
 * handling. It draws a bullet trail from the fire position to the hit point. Trails are limited by
 * the bullet's effect frequency; outside first-person view they use the second model with random
 * scatter.
 */
using UnityEngine;

/// <summary>
/// 狙击枪weaponUnit
/// </summary>
class WeaponUnitForceSniper : WeaponUnitGun
{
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

	/// <summary>
	/// Empty override: holding the fire button triggers nothing in this unit.
	/// </summary>
	protected override void OnMouseContinuous()
	{
	}

	/// <summary>
	///枪从fv射向3p
	/// </summary>
	/// <param name="hitPos"></param>
	protected override void PlayBulletFire(Vector3 hitPos, EUnitViewMode unitViewMode)
	{
		if (ExtendFuncHelper.IsNullOrEmpty(GetBulletData().Model))
			return;
		bulletEffectTotalCount++;
		// With a frequency N above zero, only every Nth shot draws a trail. For N=3 the counter
		// goes 1 and 2 (skipped), then 3 (drawn, reset to 0).
		if (GetBulletData().BulletEffectFrequency > 0 && bulletEffectTotalCount < GetBulletData().BulletEffectFrequency )
			return;
		bulletEffectTotalCount = 0;

		Vector3 startPos = GetFirePosition(unitViewMode);
		Vector3 offset = hitPos - startPos ;

		string Effect;
		if (unitViewMode == EUnitViewMode.FV)
		{
			Effect = GetBulletData().Model;
		}
		else
		{
			Effect = GetBulletData().Model2;
			offset += new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f));
		}
		// The trail's z scale is the shot distance, for example 40 for a hit 40 units away.
		// Scatter changes the offset passed in but not this length.
		float d = Vector3.Distance(startPos, hitPos);

		string effectName = SEffectManager.GetEffectName(Effect, GetHero().isEnemy);
		SEffectTimeout trail = SEffectManager.singleton.GetEffect<SEffectTimeout>(effectName);
		trail.Init(null, startPos, offset, new Vector3(1f, 1f, d), Space.World, SGameSetting.LAYER_VALUE_REFRACT, 1f);
		trail.Play();
	}
}
