/*
 * Legion level table: each Level row gives the Activeness value, the MaxCorps limit and display
 * text.
 */
using System;
using UnityEngine;

/// <summary>
/// 军团等级
/// </summary>
[System.Serializable]
public class ConfigLegionLevelLine
{
    public int Level;
    public int Activeness;
    public int MaxCorps;
    public string Disp;
}

public class ConfigLegionLevel : ConfigBase<ConfigLegionLevelLine>
{
    private ConfigLegionLevel() : base("Level") { }
}
