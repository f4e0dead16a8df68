using System;
using UnityEngine;

/// <summary>
/// 配置行 免费的英雄列表 
/// </summary>
[Serializable]
public class ConfigFreeHeroLine {
	/// <summary>
	/// 起始
	/// </summary>
    public string TimeStart;
    /// <summary>
    /// 结束
    /// </summary>
    public string TimeEnd;
    /// <summary>
    /// 英雄ID
    /// </summary>
    public int[] HeroIds;
    /// <summary>
    /// 新手期ID
    /// </summary>
    public int[] HeroIdsNewer;
    /// <summary>
    /// 测试期 ID
    /// </summary>
    public int[] HeroIdsTest;
    /// <summary>
    /// 新手测试期ID
    /// </summary>
    public int[] HeroIdsNewerTest;
}
/// <summary>
/// 配置 免费英雄
/// </summary>
public class ConfigFreeHero : ConfigBase<ConfigFreeHeroLine> {

	/// <summary>
	/// Keyed by an "ID" column, which this row class does not declare as a field.
	/// </summary>
	private ConfigFreeHero() : base("ID") {}
}
