using System;

/// <summary>
/// Serializable: renaming a field changes the name it is stored under.
/// </summary>
[Serializable]
public class ConfigMapRuleLine
{
    public int Id;
    public int MapId;
    public string[] CanUsingMode;
    public int UseSpring;
}
