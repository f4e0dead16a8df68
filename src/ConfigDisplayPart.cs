/*
 * Defines display-part models keyed by the string ID field, not by key, with separate MP and OP
 * model names.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigDisplayPartLine
{
	public string key;

	public string ID;

	public string MPModel;

	public string OPModel;
}

public class ConfigDisplayPart : ConfigBase<ConfigDisplayPartLine>
{
	private ConfigDisplayPart() : base("ID")
	{

	}
}
