/*
 * Defines corps activeness reward rows keyed by ID: an activeness threshold, a reward string and a
 * name.
 */
using System;

[Serializable]
internal class TDCorpsActivenessReward
{
	public int ID;

	public int Activeness;

	public string Reward;

    public string Name;
}

/// <summary>
/// Config corps activeness reward.
/// </summary>
class ConfigCorpsActivenessReward : ConfigBase<TDCorpsActivenessReward>
{
	public ConfigCorpsActivenessReward() : base("ID")
	{

	}
}
