/*
 * Defines a weapon awakening group row and its table, which gives the base WeaponId as its key
 * field.
 */
using System;

[Serializable]
public class TDWeaponAwakenGroup
{
    public int Id;
    public int WeaponId;
    public int ItemNum;
    public int GroupId;
}
class ConfigWeaponAwakenGroup : ConfigBase<TDWeaponAwakenGroup>
{
    public ConfigWeaponAwakenGroup() : base("WeaponId") { }
}
