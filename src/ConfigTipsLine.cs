using System;

/// <summary>
/// Serializable: renaming a field changes the name it is stored under.
/// </summary>
[Serializable]
public class ConfigTipsLine
{
    public int ID;
    public string Type;
    public int[] Level;
    public string Content;
    public string[] Icon1;
    public string[] Icon2;
}
