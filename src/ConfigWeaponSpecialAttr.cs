/*
 * Defines a weapon special attribute row, holding an ID, a name and an icon, and its table keyed
 * by ID.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigWeaponSpecialAttrLine
{
    public int ID;
    public string Name;
    public string Icon; //图标
}

public class ConfigWeaponSpecialAttr : ConfigBase<ConfigWeaponSpecialAttrLine>
{
    public ConfigWeaponSpecialAttr() : base("ID") {}
}
