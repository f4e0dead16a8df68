/*
 * Defines scene item rows with model, material and type, keyed by ID.
 */
using System;

[Serializable]
public class ConfigSceneItemLine
{
	public int ID;
	public string Model;
	public int Material;
	public int Type;
}


public class ConfigSceneItem : ConfigBase<ConfigSceneItemLine>
{
	private ConfigSceneItem():base("ID"){}
}
