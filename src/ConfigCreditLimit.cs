/*
 * Defines credit-score brackets, where each row is an inclusive Low–High range. Used to find the
 * bracket a score falls in and whether that bracket blocks a game mode.
 */
using System;
using UnityEngine;

/// <summary>
/// Config credit limit line.
/// </summary>
[Serializable]
public class ConfigCreditLimitLine
{

	public int Low;

	public int High;

	public string[] LimitGameModes;

	public int WeekCoinAdd;

	public string Icon;
}
/// <summary>
/// config credie limit.
/// </summary>
public class ConfigCreditLimit : ConfigBase<ConfigCreditLimitLine>
{

	private ConfigCreditLimit() : base("ID")
	{

	}

	/// <summary>
	/// Returns false when no bracket contains the score. Otherwise it checks the mode against that
	/// bracket's LimitGameModes.
	/// </summary>
	public bool IsLimitMode(string mode, int cridit)
	{
		ConfigCreditLimitLine line = this.GetLimitLine(cridit);
		return line != null && Util.ArrayContain(line.LimitGameModes, mode);
	}

	/// <summary>
	/// Both ends are inclusive, and the first matching row wins when ranges overlap. Returns null
	/// when no row matches.
	/// </summary>
	public ConfigCreditLimitLine GetLimitLine(int cridit)
	{
		for (var i = 0; i < this.m_dataArr.Length; i++)
		{
			if (cridit >= this.m_dataArr[i].Low && cridit <= this.m_dataArr[i].High)
			{
				return this.m_dataArr[i];
			}
		}
		return null;
	}
}
