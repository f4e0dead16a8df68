/*
 * Declares the master level row, which holds a title, score, reward items, a count, and coin and
 * experience bonuses, and its table, built with the key name "Level".
 */
using System;

[Serializable]
public class ConfigMasterLine
{
    public int Level;
    public string Title;
    public int Score;
    public ItemInfo[] Reward;
    public int Count;
    public int AddCoin;
    public int AddExp;
}

public class ConfigMaster : ConfigBase<ConfigMasterLine> {
    public ConfigMaster() : base("Level")
    {
    }
}
