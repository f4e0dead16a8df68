using System;
using UnityEngine;

/// <summary>
/// td corps shop cost
/// </summary>
[Serializable]
public class ConfigCorpsShopCostLine
{

	public int Time;

	public string[] Cost;

}

/// <summary>
/// config corps shop cost
/// </summary>
public class ConfigCorpsShopCost : ConfigBase<ConfigCorpsShopCostLine>
{

	/// <summary>
	/// Rows keyed by Time, which is the purchase count.
	/// </summary>
	private ConfigCorpsShopCost() : base("Time")
	{

	}

}
