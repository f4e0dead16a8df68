/// <summary>
/// 指引步骤
/// </summary>
public class ConfigGuide : ConfigBase<ConfigGuideLine> {

	/// <summary>
	/// Rows are keyed by GuideId.
	/// </summary>
	private ConfigGuide() : base("GuideId") {}
}
