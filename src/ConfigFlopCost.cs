/// <summary>
/// 翻牌消耗配置
/// </summary>
public class ConfigFlopCost : ConfigBase<ConfigFlopCostLine> {

	/// <summary>
	/// Rows are keyed by ID.
	/// </summary>
	public ConfigFlopCost() : base("ID") {}
}
