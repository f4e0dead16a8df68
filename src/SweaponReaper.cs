/// <summary>
/// Gun weapon type that adds nothing and behaves as SWeaponGun.
/// </summary>
public class SweaponReaper : SWeaponGun
{
    
}
