/// <summary>
/// Weapon ids of a hero's weapon set that code checks by name (Genji's sword is weapon 2).
/// </summary>
public enum EWeaponID
{
    Sword = 2,
}
