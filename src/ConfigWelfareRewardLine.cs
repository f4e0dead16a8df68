using System;

[Serializable]
public class ConfigWelfareRewardLine
{
    public int ID;
    /// <summary>
    /// Tag is an enum nested in PanelSubWelfare, so renaming or moving that enum affects this row
    /// type.
    /// </summary>
    public PanelSubWelfare.WelfareTag Tag;
    public string RewardCond;
    public int CondParam;
    public string CondDesc;
    public string Reward;
}
