using UnityEngine;
using CameraSystem;

public class WeaponUnitZenyatta : WeaponUnitMissile
{
    /// <summary>
    /// The first two shots use the first fire slot and later shots use the second; with a single
    /// slot, every shot uses it.
    /// </summary>
    protected override Vector3 GetFirePos(EUnitViewMode viewMode)
    {
        Vector3 pos;
        string slot = string.Empty;
        if (GetConfig().GunFireSlot.Length > 0)
        {
            if (GetConfig().GunFireSlot.Length == 1)
                slot = GetConfig().GunFireSlot[0];
            else if (m_fireCount < 2)
                slot = GetConfig().GunFireSlot[0];
            else
                slot = GetConfig().GunFireSlot[1];
        }
        // When the slot cannot be found, including the empty name used when no slot is configured,
        // fire starts from the hero's center.
        if (!GetWeapon().modelUnitMgr.GetSlotPosition(slot, out pos, GetHero().modelUnit))
        {
            pos = GetHero().centerPos;
        }
        // In first view the point is projected through the hero's FV camera to the screen and back
        // out through the main camera, so the shot starts where it appears on screen.
        if (viewMode == EUnitViewMode.FV)
        {
            Vector3 screenPos = GetHero().fvCamera.WorldToScreenPoint(pos);
            pos = CameraManager.singleton.ScreenToWorldPoint(screenPos);
        }
        return pos;
    }
}
