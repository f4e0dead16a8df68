/*
 * Declares the currency exchange row and its table keyed by "ID". The row converts its FromMoney
 * and ToMoney names into numeric money ids.
 */
using System;

[Serializable]
public class ConfigNewLotteryExchangeLine
{
    public int ID;
    public string FromMoney;
    public int FromAmount;
    public string ToMoney;
    public int ToAmount;

    /// <summary>
    /// Recognises only DIAMOND, BLUE_STONE and PURPLE_STONE, by exact, case-sensitive match; any
    /// other name, including null, gives 0.
    /// </summary>
    public int FromMoneyId
    {
        get
        {
            if (this.FromMoney == "DIAMOND")
            {
                return 5003;
            }
            if (this.FromMoney == "BLUE_STONE")
            {
                return 5041;
            }
            if (this.FromMoney == "PURPLE_STONE")
            {
                return 5042;
            }
            return 0;
        }
    }

    /// <summary>
    /// Accepts the same three names as FromMoneyId plus WHITE_STONE. A WHITE_STONE target therefore
    /// resolves, while a WHITE_STONE source gives 0.
    /// </summary>
    public int ToMoneyId
    {
        get
        {
            if (this.ToMoney == "DIAMOND")
            {
                return 5003;
            }
            if (this.ToMoney == "BLUE_STONE")
            {
                return 5041;
            }
            if (this.ToMoney == "PURPLE_STONE")
            {
                return 5042;
            }
            if (this.ToMoney == "WHITE_STONE")
            {
                return 5040;
            }
            return 0;
        }
    }
}

public class ConfigNewLotteryExchange : ConfigBase<ConfigNewLotteryExchangeLine> {
    public ConfigNewLotteryExchange() : base("ID")
    {
    }
}
