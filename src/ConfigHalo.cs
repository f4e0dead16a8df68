/*
 * Halo rows keyed by Id, each with a radius, separate buff values for the owner, teammates and
 * enemies, and an effect.
 */
using System;
/// <summary>
/// 光环
/// </summary>
[Serializable]
class ConfigHaloLine
{
    public int Id;
    public int Radius;
    public int OwnerBuff;
    public int TeammateBuff;
    public int EnemyBuff;
    public string Effect;
}
/// <summary>
/// 光环配置
/// </summary>
class ConfigHalo : ConfigBase<ConfigHaloLine>
{
    public ConfigHalo() : base("Id") { }
}
