using System;
using UnityEngine;

/// <summary>
/// Config corps donate.
/// </summary>
[Serializable]
public class ConfigCorpsDonateLine
{

	public int ID;

	public int Vounch;

	public int Coin;

	public int CorpsCoin;

	public int Tribute;

	public string Disp;

}

/// <summary>
/// Config corps donate.
/// </summary>
public class ConfigCorpsDonate : ConfigBase<ConfigCorpsDonateLine>
{

	/// <summary>
	/// Donation options keyed by ID.
	/// </summary>
	private ConfigCorpsDonate() : base("ID")
	{

	}

}
