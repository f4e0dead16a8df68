/// <summary>
/// 符文抽取花费配置表
/// </summary>
public class ConfigRuneLotteryCostLine
{
    /// <summary>
    /// 符文抽取类型
    /// </summary>
    public int ID;
    /// <summary>
    /// 符文类型1 Cash 2 Coin
    /// </summary>
    public string MoneyType;
    /// <summary>
    /// 符文连续抽取数量
    /// </summary>
    public int Time;
    /// <summary>
    /// 符文抽取花费的单价
    /// </summary>
    public int Cost;
    /// <summary>
    /// 符文免费时需要等待的时间间隔,单位（s）
    /// </summary>
    public int FreeInterval;
}


/// <summary>
/// Rows are keyed by lottery type ID, and each row's cost is a unit price per draw.
/// </summary>
public class ConfigRuneLotteryCost : ConfigBase<ConfigRuneLotteryCostLine>
{
	private ConfigRuneLotteryCost():base("ID"){}
}
