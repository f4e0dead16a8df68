/// <summary>
/// ConfigBase table of ConfigStageLine rows keyed by StageId, with a private constructor.
/// </summary>
public class ConfigStage : ConfigBase<ConfigStageLine>
{
	private ConfigStage():base("StageId")
	{
	}
}
