using System;
/// <summary>
/// 首充
/// </summary>
[Serializable]
public class ConfigFirstRechargeLine
{
    /// <summary>
    /// 活动ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 活动表的ID
    /// </summary>
    public int EventId;
    /// <summary>
    /// 可领取奖励的ID
    /// </summary>
    public int WelfareId;
}
/// <summary>
/// 首冲配置表
/// </summary>
public class ConfigFirstRecharge : ConfigBase<ConfigFirstRechargeLine>
{
    /// <summary>
    /// Rows are keyed by ID.
    /// </summary>
    private ConfigFirstRecharge() : base("ID"){}
}
