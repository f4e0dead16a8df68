/*
 * Defines per-level required experience and army icon rows, keyed by Level.
 */
using System;

[Serializable]
public class ConfigRoleLevelLine
{
	public int Level;
	public int NeedExp;
	public string ArmyIcon;
}


public class ConfigRoleLevel : ConfigBase<ConfigRoleLevelLine>
{
	private ConfigRoleLevel():base("Level"){}
}
