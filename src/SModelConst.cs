/*
 * Holds transform names for weapon models as string constants: two roots plus fire and cartridge
 * slots.
 */
using UnityEngine;

public class SModelConst
{
    public const string WEAPON_BIP_ROOT = "b_root";
    public const string WEAPON_BIP_ROOT2 = "bip_root";
    public const string WEAPON_SLOT_FIREPOINT = "Slot_Fire";
    public const string WEAPON_SLOT_CARTRIDGE = "Slot_Cartridge";
}
