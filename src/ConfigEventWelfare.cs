/// <summary>
/// 活动福利
/// </summary>
public class ConfigEventWelfare : ConfigBase<ConfigEventWelfareLine> {

	/// <summary>
	/// Rows are keyed by Id.
	/// </summary>
	private ConfigEventWelfare() : base("Id") {}
}
