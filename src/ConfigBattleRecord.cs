/*
 * Defines battle recording settings keyed by ID. Callers read only the first row.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigBattleRecordLine
{
	public int ID;

	public string ProtoVersion;

	public int MaxRecordCount;

	/// <summary>Seconds a play-of-the-game video runs.</summary>
	public float Time_video;
}

public class ConfigBattleRecord : ConfigBase<ConfigBattleRecordLine>
{
	private ConfigBattleRecord() : base("ID")
	{
	}

	/// <summary>
	/// Returns null on an empty sheet. Otherwise it returns row 0, and any later rows are ignored.
	/// </summary>
	public ConfigBattleRecordLine GetConfigData()
	{
		if (this.m_dataArr.Length <= 0)
		{
			return null;
		}
		return this.m_dataArr[0];
	}
}
