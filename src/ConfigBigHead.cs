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
		int num = 0;
		int num2 = this.m_dataArr.Length - 1;
		int num3 = 0;
		while (num <= num2)
		{
            num3 = num + (num2 - num >> 1);
			if (this.m_dataArr[num3].Score > score)
			{
				num2 = num3 - 1;
			}
			else
			{
				if (this.m_dataArr[num3].Score >= score)
				{
					return this.m_dataArr[num3];
				}
				num = num3 + 1;
			}
		}
		// When score is below every row, num2 ends at -1 and the first row is returned; an empty
		// sheet returns null.
		if (num2 < 0)
		{
			return (this.m_dataArr.Length > 0) ? this.m_dataArr[0] : null;
		}
		if (this.m_dataArr[num2].Score > score)
		{
			return this.m_dataArr[num2 - 1];
		}
		return this.m_dataArr[num2];
	}
}
