/*
 * Declares reward rows, each holding an item list, a name and Probability values, and their table
 * keyed by "ID".
 */
using System;

[Serializable]
public class ConfigRewardLine
{
    public string ID;
    public ItemInfo[] ItemList;
    public string RewardName;
    public int[] Probability;
}

public class ConfigReward : ConfigBase<ConfigRewardLine> {
    private ConfigReward() : base("ID")
    {
    }
}
