/// <summary>
///  掉落物品
/// </summary>
public class ConfigDropItem : ConfigBase<ConfigDropItemLine> {

	/// <summary>
	/// Rows are keyed by the DropId column.
	/// </summary>
	private ConfigDropItem() : base("DropId") {}
}
