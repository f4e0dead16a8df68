/*
 * Zarya's secondary projectile unit, which fires only while PanelZarya.IsLine is false, the
 * opposite of the beam unit.
 */
using UnityEngine;

/// <summary>
/// Zarya右键击射击效果
/// </summary>
public class WeaponUnitMissileZarya : WeaponUnitMissile
{
    public override void MPSwitchOn(int matId, bool isMainHero)
    {
        base.MPSwitchOn(matId, isMainHero);
    }

    protected override void GunFire()
    {
        //不再做视角区分，以英雄控制结果为准
        if (!PanelZarya.IsLine)
        {
            base.GunFire();
        }
    }
}
