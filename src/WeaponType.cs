/// <summary>
/// Weapon ids of a hero's weapon set with a fixed meaning: 1 is the default (normal) weapon.
/// </summary>
public static class WeaponType
{
    public const int NormalWeapon = 1;
}
