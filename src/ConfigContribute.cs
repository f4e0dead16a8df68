/*
 * Defines contribution rows keyed by Id, each holding a value, a description, a scale and a
 * ShowTip flag.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigContributeLine
{
	public int Id;

	public int Value;

	public string Des;

	public float Scale;

	public int ShowTip;
}

public class ConfigContribute : ConfigBase<ConfigContributeLine>
{
	public ConfigContribute() : base("Id")
	{
	}
}
