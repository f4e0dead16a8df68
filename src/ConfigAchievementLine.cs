/*
 * Holds one achievement table row as public fields. ConfigBase.Load fills rows by matching header
 * names to field names, so a renamed field is silently skipped.
 */
using System;

/// <summary>
/// 自动生成
/// </summary>	
[Serializable]
public class ConfigAchievementLine
{
	public int ID;
	public string TeamAchieveType;
	public int AchieveType;
	public int ModuleTag;
	public string ModuleTagName;
	public int TeamTag;
	public int SmallTeamTag;
	public string TeamTagName;
	public string Name;
	public string Desc;
	public int Count;
	public int Point;
	public int AchieveTitle;
	public int AchieveIcon;
	public int Badge;
	public int PreAchieve;
	public string RewardId;
	public string Icon;
	public string GooglePlayId;

}
