/*
 * Defines the achievement level table keyed by ID: a description, an icon, a reward ID string and
 * a point value.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigAchievementLevelLine
{
    public int ID;

    public string Des;
    public string Icon;
    public string RewardID;
    public int AchievementePoint;
}

public class ConfigAchievementLevel : ConfigBase<ConfigAchievementLevelLine>
{
    private ConfigAchievementLevel()
        : base("ID")
    {
    }
}
