/*
 * Per-hero weapon, effect and skill ID lists plus a type, with HeroId as the table key.
 */
using System;
/// <summary>
/// 英雄属性
/// </summary>
[Serializable]
public class ConfigHeroAttrLine
{

    public int HeroId;

    public int Type;

    public int[] Weapons;

    public int[] Effects;

    public int[] Skills;
}
/// <summary>
/// 英雄属性和武器列表
///  英雄的模型信息和武器配置
/// </summary>
public class ConfigHeroAttr : ConfigBase<ConfigHeroAttrLine>
{
    private ConfigHeroAttr() : base("HeroId") { }
}
