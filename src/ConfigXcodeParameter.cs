/*
 * Defines a key/content string row and its table, keyed by Key.
 */
using UnityEngine;
using System;

[Serializable]
public class ConfigXcodeParameterLine {
	public string Key;
	public string Content;
}

public class ConfigXcodeParameter : ConfigBase<ConfigXcodeParameterLine> {
	static ConfigXcodeParameter xpCfg = null;

	public ConfigXcodeParameter() : base("Key") { }

}
