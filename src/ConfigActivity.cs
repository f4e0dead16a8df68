/*
 * Defines row types and tables for accumulative recharge stages, keyed by ID, and achievement tag
 * names, keyed by Tag. Both constructors are private, so other classes cannot build these with
 * new. Load rejects duplicate keys in either table.
 */
using System;

/// <summary>
/// 自动生成
/// </summary>	
[Serializable]
public class ConfigAccumulativeRechargeLine
{
	public int ID;
	public int Stage;
	public int EventId;
	public int Recharge;
	public int WelfareId;
	public int Days;
	public string EventDisp;
	public string StageDisp;
	public string Name;
	public string Txt;
}

/// <summary>
/// 自动生成
/// </summary>
public class ConfigAccumulativeRecharge : ConfigBase<ConfigAccumulativeRechargeLine>
{
	private ConfigAccumulativeRecharge() : base("ID")
	{
	}
}

/// <summary>
/// 自动生成
/// </summary>
[Serializable]
public class ConfigAchieveTagNameLine
{
	public int Tag;
	public string AchieveClassName;
	public string AchieveClassTitle;
}

/// <summary>
/// 自动生成
/// </summary>
public class ConfigAchieveTagName : ConfigBase<ConfigAchieveTagNameLine>
{
	private ConfigAchieveTagName() : base("Tag")
	{
	}
}
