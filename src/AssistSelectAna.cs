/// <summary>
/// Ana's enemy aim-assist pick: the attackable, visible enemy nearest the view centre.
/// </summary>
internal class AssistSelectAna : 졟.졟졯
{
    protected override bool 졶(HeroBase hero)
    {
        return hero != null && !hero.released && hero.heroData.alive && hero.isVisible && hero.isEnemy && hero.canBeAttacked;
    }
}
