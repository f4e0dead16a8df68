/// <summary>
/// ConfigBase table of ConfigStageSurvivalLine rows keyed by StageId, with a private constructor.
/// </summary>
public class ConfigStageSurvival : ConfigBase<ConfigStageSurvivalLine>
{
	private ConfigStageSurvival():base("StageId")
	{
	}
}
