/*
 * Defines named battle parameters, looked up by the string Key, each holding one float value.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigBattleParamSettingLine
{

	public string Key;
	public float value;
}

public class ConfigBattleParamSetting : ConfigBase<ConfigBattleParamSettingLine>
{
	private ConfigBattleParamSetting() : base("Key")
	{

	}

}
