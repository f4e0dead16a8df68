/*
 * Defines PC key binding rows keyed by Key, each holding a value string, a type code and a display
 * name.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigBattlePcKeySettingLine
{
	public string Key;

	public string Value;

	public int Type;

	public string Name;
}


public class ConfigBattlePcKeySetting : ConfigBase<ConfigBattlePcKeySettingLine>
{
	
	public ConfigBattlePcKeySetting() : base("Key")
	{
		
	}
	
}
