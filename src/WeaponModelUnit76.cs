/*
 * Plays the first gun-fire effect of a bullet, caching one effect instance per effect-and-slot
 * key. During the ultimate the effect attaches to the slot name suffixed with the gun's fire
 * index.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class WeaponModelUnit76 : WeaponModelUnit
{
	protected override void HandleGunFireEffect(ConfigBulletLine a)
	{
		if (a.GunFireEffect.Length <= 0)
		{
			return;
		}
		// Only the first effect and first slot are ever used; a bullet without slots uses an empty
		// slot name.
		int num = 0;
		string effectName = SEffectManager.GetEffectName(a.GunFireEffect[num], 젮().hero.isEnemy);
		SEffect sEffect = null;
		string slotName = (a.GunFireSlot.Length <= 0) ? "" : a.GunFireSlot[num];
		// Joining name and slot with '#' gives the same effect on two slots separate cached
		// instances.
		string cacheKey = effectName + "#" + slotName;
		if (!this.졵젯.TryGetValue(cacheKey, out sEffect))
		{
			sEffect = SEffectManager.singleton.GetEffect<SEffect>(effectName);
			this.졵젯.Add(cacheKey, sEffect);
		}
		Transform transform;
		if ((젮() as SWeaponGun76).UsingUltimateSkill)
		{
			// With fire index 1 or 2, a slot named S becomes S1 or S2.
			transform = this.졶(slotName + (젮() as SWeaponGun76).m_fireMechineIndex);
		}
		else
		{
			transform = this.졶(slotName);
		}
		sEffect.Init(transform, Vector3.zero, Space.Self, this.졉());
		sEffect.Play();
	}
}
