using System;

[Serializable]
public class CongigTeamHeroLevelLine
{
    /// <summary>
    /// 武魂等级
    /// </summary>
    public int Level;

    /// <summary>
    /// 升级所需武魂值
    /// </summary>
    public int Soul;

    /// <summary>
    /// 平均增加光环
    /// </summary>
    public int Halo;

    /// <summary>
    /// 可攻击次数的技能栏数
    /// </summary>
    public int[] Skills;

    /// <summary>
    /// 每级队伍英雄提示，1将一个英雄解锁新技能，2将两个英雄解锁新技能，3将三个英雄解锁新技能
    /// </summary>
    public string Tip;
}

/// <summary>
/// Rows are keyed by team hero Level.
/// </summary>
public class ConfigTeamHeroLevel : ConfigBase<CongigTeamHeroLevelLine>
{
    /// <summary>
    /// 战队英雄等级配置表
    /// </summary>
    public ConfigTeamHeroLevel() : base("Level") { }
}
