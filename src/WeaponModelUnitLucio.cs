/*
 * Adds nothing to WeaponModelUnit and behaves exactly as its base.
 */
using UnityEngine;


public class WeaponModelUnitLucio : WeaponModelUnit
{
   
}
