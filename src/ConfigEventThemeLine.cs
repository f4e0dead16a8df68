using System;

[Serializable]
public class ConfigEventThemeLine
{
    /// <summary>
    /// EventList and the Skip arrays stay null if a row does not fill them.
    /// </summary>
    public int ThemeId;
    public string ThemeType;
    public string Name;
    public string PageType;
    public string DisplayType;
    public string Status;
    public string Content;
    public string AdvertPic;
    public string EndTime;
    public string EndTimeDec;
    public int[] EventList;
    public string Device;
    public int[] SkipPid;
    public int[] SkipChannel;
}
