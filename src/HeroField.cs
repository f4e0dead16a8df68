using UnityEngine;

/// <summary>
/// A struct, so each copy carries its own position and ids; the attacker reference is shared
/// between copies.
/// </summary>
public struct HeroBeHitParam
{
    internal p_hit_info_toc hitInfo;
    public HeroBase attacker;
    public Vector3 hitPos;
    public int bulletId;
    public int atkIdx;
}

/// <summary>
/// killer is a reference and may be left null when the struct is default.
/// </summary>
public struct HeroDieParam
{
    internal toc_fight_actor_die dieInfo;
    public HeroBase killer;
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
