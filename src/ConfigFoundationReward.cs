/// <summary>
/// 基础性任务的奖励
/// </summary>
public class ConfigFoundationReward : ConfigBase<ConfigFoundationRewardLine> {

	/// <summary>
	/// Names the ID field as the key for this table.
	/// </summary>
	public ConfigFoundationReward() : base("ID") {}
}
