/// <summary>
/// Adds nothing to HeroModelUnitOtherTV; its type is what HeroOtherRoadHog passes to ShowModelUnit.
/// </summary>
public class HeroModelUnitOtherRoadHog : HeroModelUnitOtherTV
{

}
