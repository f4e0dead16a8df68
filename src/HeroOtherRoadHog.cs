/// <summary>
/// Shows the third-view model as HeroModelUnitOtherRoadHog and skips it when modelTV is null or
/// empty.
/// </summary>
public class HeroOtherRoadHog : HeroOther
{

    public override void ShowModelUnitTV()
    {
        if (modelTV.IsNullOrEmpty())
        {
            return;
        }
        unitMgr.ShowModelUnit<HeroModelUnitOtherRoadHog>(modelTV);
    }
}
