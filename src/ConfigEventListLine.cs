using System;

[Serializable]
public class ConfigEventListLine
{
    public int Id;
    public string EventType;
    public int VisibleType;
    /// <summary>
    /// VisibleStart, VisibleEnd, TimeStart and TimeLimit are kept as strings, unlike the int times
    /// in ConfigEventLine. Whoever reads them does any parsing.
    /// </summary>
    public string VisibleStart;
    public string VisibleEnd;
    public string TimeStart;
    public string TimeLimit;
    public string Precondition;
    public int[] ServerLimit;
    public string ConditionDec;
    public string ProcessDec;
    public string Reward;
    public string RewardName;
    public string RewardIcon;
    public string GoPage;
    public string GoPageImg;
    public int[] GoPagePos;
    public int[] GoPageProTxtPos;
    public string GoURL;
}
