/*
 * Defines rows of first, second and third name parts, loaded into a ConfigBase table.
 */
using System;

[Serializable]
public class ConfigRoleNameLine
{
	public string firstName;
	public string secondName;
	public string thirdName;
}

public class ConfigRoleName : ConfigBase<ConfigRoleNameLine>
{
	private ConfigRoleName():base(""){}
}
