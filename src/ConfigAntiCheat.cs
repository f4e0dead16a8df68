using System;
using UnityEngine;

/// <summary>
/// Limits are stored as EptFloat rather than float, so values are read through that type.
/// </summary>
[Serializable]
public class ConfigAntiCheatHeroPropertyLine
{
	/// <summary>
	/// 英雄ID
	/// </summary>
	public int HeroID;

	public bool Enable;

	/// <summary>
	/// 移动速度
	/// </summary>
	public EptFloat MoveSpeed;

	/// <summary>
	/// 射速
	/// </summary>
	public EptFloat[][] FireCD;

	/// <summary>
	/// 重装时间
	/// </summary>
	public EptFloat[] ReloadTime;

	/// <summary>
	/// 切枪时间
	/// </summary>
	public EptFloat[] SwitchTime;


	/// <summary>
	/// 技能1
	/// </summary>
	public EptFloat[] Skill1;

	/// <summary>
	/// 技能2
	/// </summary>
	public EptFloat[] Skill2;

	/// <summary>
	/// 技能3
	/// </summary>
	public EptFloat[] Skill3;

	/// <summary>
	/// 技能4
	/// </summary>
	public EptFloat[] Skill4;

	/// <summary>
	/// 技能5
	/// </summary>
	public EptFloat[] Skill5;

	/// <summary>
	/// 技能6
	/// </summary>
	public EptFloat[] Skill6;

	/// <summary>
	/// 技能被动
	/// </summary>
	public EptFloat[] SkillPassive;
}

/// <summary>
/// Config anti cheat hero property.
/// </summary>
public class ConfigAntiCheatHeroProperty : ConfigBase<ConfigAntiCheatHeroPropertyLine>
{

	/// <summary>
	/// Rows are keyed by HeroID, so there is one row per hero.
	/// </summary>
	public ConfigAntiCheatHeroProperty() : base("HeroID")
	{

	}

}
