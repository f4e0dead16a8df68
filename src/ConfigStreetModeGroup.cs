/*
 * Defines street mode group rows listing member modes, keyed by GroupId.
 */
using System;

[Serializable]
public class ConfigStreetModeGroupLine
{
    public int GroupId;
    public string[] ModeGroup;
    public string GroupName;
}

public class ConfigStreetModeGroup : ConfigBase<ConfigStreetModeGroupLine>
{
    public ConfigStreetModeGroup() : base("GroupId") { }
}
