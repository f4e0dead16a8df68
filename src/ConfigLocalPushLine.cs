using System;

[Serializable]
public class ConfigLocalPushLine
{
    public int ID;
    public string type;
    public string title;
    public string content;
    /// <summary>
    /// month, day, hour and minute are kept as strings, not numbers; any parsing happens where they
    /// are read.
    /// </summary>
    public string month;
    public string day;
    public string hour;
    public string minute;
    public int isActive;
}
