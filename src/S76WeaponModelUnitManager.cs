/*
 * Weapon model manager whose model units are created as WeaponModelUnit76.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class S76WeaponModelUnitManager : SWeaponModelUnitManager
{
	protected override WeaponModelUnit GetModelUnitInstance()
	{
		return new WeaponModelUnit76();
	}
}
