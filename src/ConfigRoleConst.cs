/// <summary>
/// ConfigBase table of ConfigRoleConstLine rows; only the class itself can call its private
/// constructor.
/// </summary>
public class ConfigRoleConst : ConfigBase<ConfigRoleConstLine>
{
	private ConfigRoleConst():base(""){}
}
