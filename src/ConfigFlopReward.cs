/// <summary>
/// 翻牌奖励配置
/// </summary>
public class ConfigFlopReward : ConfigBase<ConfigFlopRewardLine> {


    /// <summary>
    /// Rows are keyed by ID.
    /// </summary>
    public ConfigFlopReward() : base("ID") {}
}
