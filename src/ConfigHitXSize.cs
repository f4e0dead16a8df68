/*
 * Table of rows giving a Type, a minDamage threshold and an image source.
 */
using UnityEngine;

[System.Serializable]
public class ConfigHitXSizeLine
{
	public int ID;
	public int Type;
	public int minDamage;
	public string imageSrc;
}

public class ConfigHitXSize : ConfigBase<ConfigHitXSizeLine>
{
	private ConfigHitXSize() : base("ID") { }
}
