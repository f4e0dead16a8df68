/*
 * Structs that carry a hero's hit, death, init, model-setup and revive data, with the network
 * message in an internal field.
 */
using UnityEngine;

public struct HeroBeHitParam
{
    internal p_hit_info_toc hitInfo;
    /// <summary>
    /// 졵졶 only reads and writes hitInfo.
    /// </summary>
    internal p_hit_info_toc 졵졶 { get { return hitInfo; } set { hitInfo = value; } }
    public HeroBase attacker;
    public Vector3 hitPos;
    public int bulletId;
    public int atkIdx;
}

public struct HeroDieParam
{
    internal toc_fight_actor_die dieInfo;
    /// <summary>
    /// 졈졤 only reads and writes dieInfo.
    /// </summary>
    internal toc_fight_actor_die 졈졤 { get { return dieInfo; } set { dieInfo = value; } }
    public HeroBase killer;
    /// <summary>Where the hero died and where its killer stood (zero without a killer).</summary>
    public Vector3 diePos;
    public Vector3 killerPos;
}

public struct HeroInitParam
{
    internal p_fight_role roleInfo;
    public ConfigHeroLine heroCfg;
}

public struct HeroModelUnitInitParam
{
    public string model;
    public HeroBase hero;
}

public struct HeroReviveParam
{
    public Vector3 pos;
    public Vector3 rot;
}
