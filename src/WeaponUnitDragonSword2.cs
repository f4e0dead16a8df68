/*
 * Empty Update override, so this unit reads no input and fires only when called.
 */
using UnityEngine;

class WeaponUnitDragonSword2 : WeaponUnitFight 
{
	public override void Update()
	{

	}
}
