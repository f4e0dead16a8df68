/*
 * Missile unit that ignores continuous mouse input and, on the main hero, aims at an
 * assist-selected enemy when one exists; otherwise it uses the owning gun's fire ray.
 */
using UnityEngine;

internal class WeaponUnitMissile76 : WeaponUnitMissile
{
	protected override void OnMouseContinuous()
	{
	}

	protected override Ray GetFireRay()
	{
		if (this.젠젮.isHeroMain && (this.젠젮 as HeroMainSoldier76).AssistSelectEnemy != null)
		{
            return global::졟.졟졟.singleton.GetRay((this.젠젮 as HeroMainSoldier76).AssistSelectEnemy.centerPos);
		}
		return this.졈().GetFireRay(this);
	}
}
