/// <summary>
/// Table of TDWeaponAwakenProp rows, giving the base Id as the key field.
/// </summary>
class ConfigWeaponAwakenProp : ConfigBase<TDWeaponAwakenProp>
{
    public ConfigWeaponAwakenProp() : base("Id") { }
}
