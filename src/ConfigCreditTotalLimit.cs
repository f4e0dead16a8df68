/*
 * Defines brackets on accumulated credit, as inclusive Low–High ranges. Each bracket carries a
 * description, an icon and the game modes it restricts.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigCreditTotalLimitLine
{

	public int Low;

	public int High;

    public string Des;

    public string Icon;

	public string[] LimitGameModes;

}

/// <summary>
/// 累计信用分的限制
/// </summary>
public class ConfigCreditTotalLimit : ConfigBase<ConfigCreditTotalLimitLine>
{

	private ConfigCreditTotalLimit() : base("ID")
	{

	}

	/// <summary>
	/// Only the first bracket containing totalCridit is checked, even if later ranges overlap it.
	/// Returns false when no bracket contains the score.
	/// </summary>
	public bool IsLimitMode(string mode, int totalCridit)
	{
		for (var i = 0; i < this.m_dataArr.Length; i++)
		{
			if (totalCridit >= this.m_dataArr[i].Low && totalCridit <= this.m_dataArr[i].High)
			{
				return Util.ArrayContain(this.m_dataArr[i].LimitGameModes, mode);
			}
		}
		return false;
	}

    /// <summary>
    /// Uses the same inclusive, first-match-wins range test as IsLimitMode. Returns null when the
    /// score falls outside every bracket.
    /// </summary>
    public ConfigCreditTotalLimitLine GetLimitLine(int cridit)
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
