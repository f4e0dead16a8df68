/*
 * Hide-mode buff table: each row gives an icon plus life, bullet and HP-deduct-level values.
 */
using UnityEngine;

[System.Serializable]
public class ConfigHideBuffInfoLine
{
    public int ID;
    public string BuffIcon;
    public int LifeAdd;
    public int GunBulletsAdd;
    public int HPDeductLevel;
}

public class ConfigHideBuffInfo : ConfigBase<ConfigHideBuffInfoLine>
{
    public ConfigHideBuffInfo() : base("ID") { }
}
