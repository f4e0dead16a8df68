/*
 * Declares rank reward rows, each covering BeginRank to EndRank with reward items, and their table
 * keyed by "ID".
 */
using System;

[Serializable]
public class ConfigRanklistRewardLine
{
    public int ID;
    public string Name;
    public int BeginRank;
    public int EndRank;
    public ItemInfo[] RewardList;
}

public class ConfigRanklistReward : ConfigBase<ConfigRanklistRewardLine> {
    private ConfigRanklistReward() : base("ID")
    {
    }
}
