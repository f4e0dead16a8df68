/// <summary>
/// ConfigBase table of ConfigSpreadLine rows keyed by ID, with a private constructor.
/// </summary>
public class ConfigSpread : ConfigBase<ConfigSpreadLine>
{
	private ConfigSpread():base("ID")
	{
	}
}
