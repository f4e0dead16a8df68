using System;
using UnityEngine;

/// <summary>
/// Config double reward cost line.
/// </summary>
[Serializable]
public class ConfigDoubleRewardCostLine
{

	public int Times;

	public int Vounch;

}

/// <summary>
/// Config double reward cost.
/// </summary>
public class ConfigDoubleRewardCost : ConfigBase<ConfigDoubleRewardCostLine>
{

	private ConfigDoubleRewardCost() : base("Times")
	{

	}

	/// <summary>
	/// Times indexes rows by position, capped at the last row. Example: with 3 rows, times 5 gives
	/// row 2. A negative times, or an empty sheet, throws.
	/// </summary>
	public ConfigDoubleRewardCostLine getCostData(int times)
	{

		if (times >= this.m_dataArr.Length)
		{
			times = this.m_dataArr.Length - 1;
		}
		return this.m_dataArr[times];
	}

}
