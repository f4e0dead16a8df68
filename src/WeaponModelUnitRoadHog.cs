/*
 * Adds no members, so it inherits all WeaponModelUnit behaviour unchanged.
 */
using UnityEngine;

public class WeaponModelUnitRoadHog : WeaponModelUnit
{
}
