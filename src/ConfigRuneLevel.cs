using System;

[Serializable]
public class ConfigRuneLevelLine
{
    /// <summary>
    /// 符文类型Id(1、2、3、4、5、6)
    /// </summary>
    public int ID;
    /// <summary>
    /// 所需等级
    /// </summary>
    public int NeedLevel;
    /// <summary>
    /// 购买金额（钻石）
    /// </summary>
    public int BuyLevel;
    /// <summary>
    /// 本级需求符文数量
    /// </summary>
    public string[] Cost;
    /// <summary>
    /// 符文等级底板颜色
    /// </summary>
    public string Color;
}

/// <summary>
/// Rows are keyed by rune type ID.
/// </summary>
public class ConfigRuneLevel : ConfigBase<ConfigRuneLevelLine>
{
    private ConfigRuneLevel():base("ID"){}
}
