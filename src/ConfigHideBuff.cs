/*
 * Hidden-buff rows keyed by ID, each with a diamond cost and a map.
 */
using System;
/// <summary>
/// 隐藏buff配置行
/// </summary>
[Serializable]
public class ConfigHideBuffLine
{
    public int ID;
    public int DiamondCost;
    public int Map;
}
public class ConfigHideBuff : ConfigBase<ConfigHideBuffLine>
{
    public ConfigHideBuff() : base("ID") { }
}
