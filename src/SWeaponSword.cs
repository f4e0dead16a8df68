/// <summary>
/// Sword weapon type that adds no members of its own to SWeaponBase.
/// </summary>
internal class SWeaponSword : SWeaponBase
{
}
