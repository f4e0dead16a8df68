using System;
using UnityEngine;

[Serializable]
public class ConfigBigHeadLevelLine
{
	public int Level;

	public int Score;

	public int Buff;

	public float Head;
}

public class ConfigBigHeadLevel : ConfigBase<ConfigBigHeadLevelLine>
{
	private ConfigBigHeadLevel() : base("Level")
	{
	}

	/// <summary>
	/// Binary search for the highest level whose Score does not exceed score; rows must be sorted
	/// by ascending Score. An exact match returns immediately.
	/// </summary>
	public ConfigBigHeadLevelLine GetBigHeadConfig(int score)
	{
		int low = 0;
		int high = this.m_dataArr.Length - 1;
		int mid = 0;
		while (low <= high)
		{
            mid = low + (high - low >> 1);
			if (this.m_dataArr[mid].Score > score)
			{
				high = mid - 1;
			}
			else
			{
				if (this.m_dataArr[mid].Score >= score)
				{
					return this.m_dataArr[mid];
				}
				low = mid + 1;
			}
		}
		// When score is below every row, high ends at -1 and the first row is returned; an empty
		// sheet returns null.
		if (high < 0)
		{
			return (this.m_dataArr.Length > 0) ? this.m_dataArr[0] : null;
		}
		if (this.m_dataArr[high].Score > score)
		{
			return this.m_dataArr[high - 1];
		}
		return this.m_dataArr[high];
	}
}
