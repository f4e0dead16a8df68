/*
 * Legion season table: each Season number has integer StartTime and EndTime values.
 */
using System;
using UnityEngine;

/// <summary>
/// 赛季
/// </summary>
[System.Serializable]
public class ConfigLegionSeasonLine
{
    public int Season;
    public int StartTime;
    public int EndTime;
}

public class ConfigLegionSeason : ConfigBase<ConfigLegionSeasonLine>
{
    private ConfigLegionSeason() : base("Season") { }
}
