using System;

/// <summary>
/// RoundList stays null if a row does not fill it.
/// </summary>
[Serializable]
public class ConfigSurvivalStageLine
{
    public int Id;
    public string Type;
    public int MapId;
    public int Level;
    public int[] RoundList;
}
