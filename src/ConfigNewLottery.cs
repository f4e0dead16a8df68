/*
 * Declares the lottery pool row and its table keyed by "ID". The nested enums name grade levels
 * level0 to level3 and the limit kinds NONE, BIG_PRIZE and LIMIT.
 */
using System;

[Serializable]
public class ConfigNewLotteryLine
{
    public enum TYPE_HIGHGRADE
    {
        level0,
        level1,
        level2,
        level3
    }

    public enum TYPE_LIMIT
    {
        NONE,
        BIG_PRIZE,
        LIMIT
    }

    public int ID;
    public float[] ItemId;
    public int MoneyType;
    public int ShowWeight;
    public int HighGrade;
    public int IsLimit;
}

public class ConfigNewLottery : ConfigBase<ConfigNewLotteryLine> {
    public ConfigNewLottery() : base("ID")
    {
    }
}
