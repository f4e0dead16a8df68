/*
 * Defines corps lottery items keyed by ID: a reward ID, an item name, an icon and a type string.
 */
using System;
using UnityEngine;

[Serializable]
internal class TDCorpsLottery
{
	public int ID;

	public string RewardId;

	public string ItemName;

	public string Icon;

	public string Type;
}

/// <summary>
/// Config corps lottery.
/// </summary>
class ConfigCorpsLottery : ConfigBase<TDCorpsLottery>
{
	public ConfigCorpsLottery() : base("ID")
	{

	}
}
