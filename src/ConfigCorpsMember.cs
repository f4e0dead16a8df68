/*
 * Defines corps member-cap expansion rows keyed by Amount, each listing its cost strings.
 */
using System;
using UnityEngine;

/// <summary>
/// Config corps member line.
/// </summary>
[Serializable]
public class ConfigCorpsMemberLine
{

	public int Amount;

	public string[] Cost;

}

/// <summary>
/// Config corps member.
/// </summary>
public class ConfigCorpsMember : ConfigBase<ConfigCorpsMemberLine>
{

	public ConfigCorpsMember() : base("Amount")
	{

	}

    /// <summary>
    /// Returns the first row, in sheet order, whose Amount is above value, which is the next
    /// expansion step. It returns null once value reaches every Amount.
    /// </summary>
    public ConfigCorpsMemberLine getNextExpendInfo(int value)
    {
        ConfigCorpsMemberLine config = null;
		for (var i = 0; i < this.m_dataArr.Length; i++) {
			if (value < this.m_dataArr [i].Amount) {
                config = this.m_dataArr[i];
                return config;
			}
		}
        return null;
    }

}
