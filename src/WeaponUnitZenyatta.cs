/*
 * Chooses the fire slot from the bullet's slot list. One slot is always used alone; with two or
 * more, repeat counts 0 and 1 use the first and later counts use the second. If the slot position
 * can't be found it falls back to the hero's center. For first view the position is projected
 * through the FV camera and taken back to the world through the main camera.
 */
using UnityEngine;
using CameraSystem;

public class WeaponUnitZenyatta : WeaponUnitMissile
{
    protected override Vector3 GetFirePosition(EUnitViewMode viewMode)
    {
        Vector3 pos;
        string slot = string.Empty;
        if (GetBulletData().GunFireSlot.Length > 0)
        {
            if (GetBulletData().GunFireSlot.Length == 1)
                slot = GetBulletData().GunFireSlot[0];
            else if (currRepeatCount < 2)
                slot = GetBulletData().GunFireSlot[0];
            else
                slot = GetBulletData().GunFireSlot[1];
        }
        if (!GetWeaponPkg().modelUnitMgr.GetSlotPosition(slot, out pos, GetHero().modelUnit))
        {
            pos = GetHero().centerPos;
        }
        if (viewMode == EUnitViewMode.FV)
        {
            Vector3 screenPos = GetHero().fvCamera.WorldToScreenPoint(pos);
            pos = CameraManager.singleton.ScreenToWorldPoint(screenPos);
        }
        return pos;
    }
}
