using System;
using UnityEngine;

[System.Serializable]
public class ConfigLotteryLine
{
    //奖品状态 1,高亮（大奖）2,限量 0,空
    public enum TYPE_LIMIT
    {
        NONE,//0
        BIG_PRIZE,
        LIMIT,//2
    }
    //大奖(高级/普通)
    public enum TYPE_HIGHGRADE
    {
        level0,//0
        level1,
        level2,
        level3,
    }
    public int ID;
    /// <summary>
    /// Stored as floats although named like an identifier.
    /// </summary>
    public float[] ItemId;          //物品标识
    public int Type;                //类型
    public int ShowWeight;          //显示权重  动画的奖品权重	普通0 大奖2 顶级3
    public int HighGrade;           //大奖(高级/普通)
    public int RareType;            //稀有度
    public int IsLimit;             //奖品数量情况  奖品状态 1,高亮（大奖）2,限量 0,空
    public int IsRarity;            //概率类型
    public string Name;             //名称 仅测试文件备用
    public int Index;               //奖品序号
    public string Sign;             //奖品标志
    public int BackGround;          //动画背景
}
/// <summary>
/// 幸运
/// </summary>
public class ConfigLottery : ConfigBase<ConfigLotteryLine>
{
    public ConfigLottery()
        : base("ID")
    {
    }
}
/// <summary>
/// 抽奖的种类  消耗.
/// </summary>
public class ConfigLotteryCostLine
{
    public int ID;
    public int Type;
    public int Time;
    public EnumMoneyType MoneyType;
    public int Cost;
    public ItemInfo[] Items;
}

/// <summary>
/// 抽奖消耗表
/// </summary>
public class ConfigLotteryCost : ConfigBase<ConfigLotteryCostLine>
{
    public ConfigLotteryCost()
        : base("ID")
    {
    }

    /// <summary>
    /// 根据抽类型，获取配置表
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public ConfigLotteryCostLine GetTypeLine(int type)
    {
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].Type == type)
            {
                return m_dataArr[i];
            }
        }
        return null;
    }
}
/// <summary>
/// ConfigLotteryExchange
/// </summary>
[System.Serializable]
public class TDLotteryExchange
{
    public int Id;        //编号
    public int ITEM;
    public string RewardID;        //奖励 
    public int ExchangePoints;     //兑换积分
    public int LotteryType;     //彩票类型
}

//幸运大整合后的
class ConfigLotteryExchange : ConfigBase<TDLotteryExchange>
{

    /// <summary>
    /// Keyed by the string field Id, not ID.
    /// </summary>
    public ConfigLotteryExchange()
        : base("Id")
    {
        
    }
}
