/*
 * Defines rows that map an integer ID to an icon name, looked up by the ID field.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigAchievementIconLine
{
    public int ID;

    public string Name;
}

public class ConfigAchievementIcon : ConfigBase<ConfigAchievementIconLine>
{
    private ConfigAchievementIcon()
        : base("ID")
    {
    }
}
