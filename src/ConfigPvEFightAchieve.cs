/*
 * PvE fight achievement table that reuses ConfigFightAchieveLine rows and is built with the key
 * name "Type".
 */
using System;

[Serializable]
public class ConfigPvEFightAchieve : ConfigBase<ConfigFightAchieveLine>
{
    private ConfigPvEFightAchieve() : base("Type")
    {
    }
}
