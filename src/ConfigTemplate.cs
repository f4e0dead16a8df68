/*
 * Defines a sample row mixing bool, float, string, float array and Unity vector array fields,
 * keyed by the string key column.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigTemplateLine
{
	public string key;
	public bool boolField;
	public float floatField;
	public string stringField;
	public float[] floatArrayField;
	public Vector2[] vector2Field;
	public Vector3[] vector3Field;
}

public class ConfigTemplate : ConfigBase<ConfigTemplateLine>
{
	private ConfigTemplate():base("key"){}
}
