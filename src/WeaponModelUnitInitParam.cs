/// <summary>
/// What a weapon model unit is made for: the weapon, its config, the kind of model unit and the
/// weapon's index in the hero's set.
/// </summary>
public struct WeaponModelUnitInitParam
{
    public SWeaponBase weapon;
    public ConfigWeaponLine cfgWeapon;
    public int weaponModelUnitType;
    public int idx;
}
