/// <summary>
/// The hooks some skills override under other names; the plain handlers (OnFightAtk,
/// OnFightMultiAtk, OnModelResLoaded) pass on to them.
/// </summary>
public partial class SkillBase
{
    internal virtual void 졶(toc_fight_atk msg)
    {
    }

    internal virtual void 졶(toc_fight_multi_atk msg)
    {
    }

    internal virtual void 졶(HeroModelUnit modelUnit)
    {
    }
}
