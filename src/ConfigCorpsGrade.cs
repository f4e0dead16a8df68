/*
 * Defines corps grades keyed by Grade. getScoreTitleInfo maps a weekly Fighting score to the
 * highest grade whose threshold that score reaches.
 */
using System;
using UnityEngine;

/// <summary>
/// Config corps grade.
/// </summary>
[Serializable]
public class ConfigCorpsGradeLine
{

	public int Grade;

	public string Name;

	public int AddCoinPer;

    /// <summary>
    /// [军团]每周战功达标准
    /// </summary>
	public int Fighting;

	public string WeekReward;

	public string SeasonReward;

    /// <summary>
    /// [军团]每赛季战功达标准
    /// </summary>
    public int SeasonFighting;

}

/// <summary>
/// Config corps grade.
/// </summary>
public class ConfigCorpsGrade : ConfigBase<ConfigCorpsGradeLine>
{

	private ConfigCorpsGrade() : base("Grade")
	{

	}

    /// <summary>
    /// Walks the rows in order and returns the row before the first threshold above value. For
    /// example, thresholds 0, 100 and 300 with value 150 give the 100 row. A value below the first
    /// threshold gives null, and a value that reaches every threshold gives the last row. The sheet
    /// must not be empty.
    /// </summary>
    public ConfigCorpsGradeLine getScoreTitleInfo(int value)
    {
        ConfigCorpsGradeLine config = null;

        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (value < this.m_dataArr[i].Fighting)
            {
                return config;
            }
			config = this.m_dataArr [i];
        }

        return this.m_dataArr[this.m_dataArr.Length - 1];
    }

}
