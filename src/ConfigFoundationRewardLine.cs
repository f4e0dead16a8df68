using System;

/// <summary>
/// Serializable: the field names and types are the row's stored form.
/// </summary>
[Serializable]
public class ConfigFoundationRewardLine
{
    public int ID;
    public int ItemId;
    public int TargetLevel;
    public int[] LevelRange;
    public string Reward;
}
