/// <summary>
/// Internal ConfigBase table of ConfigRollerSpeedLine rows keyed by ID, visible only within its
/// assembly.
/// </summary>
internal class ConfigRollerSpeed : ConfigBase<ConfigRollerSpeedLine>
{
	public ConfigRollerSpeed():base("ID")
	{
	}
}
