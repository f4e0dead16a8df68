/*
 * A model-unit manager that creates WeaponModelUnitWindowMaker units. On release it removes its
 * hero from a dictionary shared by every instance.
 */
using System.Collections.Generic;

public class SWeaponModelUnitManagerWidowMaker : SWeaponModelUnitManager
{
	static Dictionary<HeroBase,WeaponModelUnit> heroModelUnits = new Dictionary<HeroBase, WeaponModelUnit>();

	protected override WeaponModelUnit GetModelUnitInstance()
	{
		return new WeaponModelUnitWindowMaker();
	}

	public override void Release()
	{
		base.Release();
		if (heroModelUnits.ContainsKey(m_hero))
		{
			heroModelUnits.Remove(m_hero);
		}
	}
}
