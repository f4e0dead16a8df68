/*
 * A missile weapon unit with no behavior beyond WeaponUnitMissile.
 */
using UnityEngine;


public class WeaponUnitPharah : WeaponUnitMissile
{
    public WeaponUnitPharah()
    {
    }
}
