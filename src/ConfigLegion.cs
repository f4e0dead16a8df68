/*
 * Legion name table pairing LegionID with LegionName, with "LegionID" given to ConfigBase.
 */
using System;
using UnityEngine;

/// <summary>
/// 军团名
/// </summary>
[System.Serializable]
public class ConfigLegionLine
{
    public int LegionID;
    public string LegionName;
}

public class ConfigLegion : ConfigBase<ConfigLegionLine>
{
    private ConfigLegion() : base("LegionID") { }
}
