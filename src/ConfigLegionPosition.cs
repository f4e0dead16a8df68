/*
 * Legion position table mapping each ID to a PositionName for display.
 */
using System;
using UnityEngine;

/// <summary>
/// 职位
/// </summary>
[System.Serializable]
public class ConfigLegionPositionLine
{
    public int ID;
    public string PositionName;
}

public class ConfigLegionPosition : ConfigBase<ConfigLegionPositionLine>
{
    private ConfigLegionPosition() : base("ID") { }
}
