using System;

/// <summary>
/// Serializable: renaming a field changes the name it is stored under.
/// </summary>
[Serializable]
public class ConfigRanklistLine
{
    public string Name;
    public string DispName;
    public string DataName;
    public string ShortInfo;
    public string RankFliter1;
    public string RankFliter2;
    public string RankFliter3;
    public int Special;
    public int ChangeRankList;
}
