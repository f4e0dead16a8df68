/*
 * Defines VIP level rows and turns a recharged cash total into current and next VIP levels by
 * walking VounchCost thresholds in table order.
 */
using System;

[Serializable]
public class ConfigVipLine
{
    public int ID;
    public int VounchCost;
    public string VipReward;
    public string WeeklyReward;
    public int ExpRatio;
    public int CoinRatio;
    public string[] Desc;
    public string ChatBg;
    public string Noname;
}

public class ConfigVip : ConfigBase<ConfigVipLine>
{
    private ConfigVip() : base("ID") { }

    //找到表里的最大id
    public int GetMaxId()
    {
        // Starts from 0, so an empty table gives 0.
        int maxId = 0;
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            maxId = m_dataArr[i].ID > maxId ? m_dataArr[i].ID : maxId;
        }
        return maxId;
    }

    //根据充值的钻石数量，得到玩家当前vip等级
    public int GetNowLevel(int cash)
    {
        // With rows ID 1, 2, 3 and VounchCost 100, 500, 1000, cash 300 stops at ID 2, so the
        // current level is 1 and the next is 2; cash past every threshold returns the row count.
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (cash < m_dataArr[i].VounchCost)//钻石少于充值数量的话，返回vip等级，有可能会为0，还是0级vip
                return m_dataArr[i].ID - 1;
        }
        return m_dataArr.Length;
    }

    public int GetNextLevel(int cash)
    {
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (cash < m_dataArr[i].VounchCost)//钻石少于充值数量的话，返回vip等级，有可能会为0，还是0级vip
                return m_dataArr[i].ID;
        }
        return m_dataArr.Length;
    }
}
