using System;

/// <summary>
/// ViewStartTime and ViewEndTime are ints, unlike the string times of ConfigEventListLine.
/// </summary>
[Serializable]
public class ConfigEventLine
{
    public int Id;
    public int EventId;
    public string ThemeType;
    public string Name;
    public string Title;
    public int State;
    public int ViewStartTime;
    public int ViewEndTime;
    public string[] Params;
    public int[] Welfare;
}
