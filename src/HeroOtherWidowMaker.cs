/// <summary>
/// Other-player hero that shows the WidowMaker-specific third- and first-person model units,
/// skipping each call when IsNullOrEmpty reports the model name missing.
/// </summary>
public class HeroOtherWidowMaker : HeroOther
{
    public override void ShowModelUnitTV()
    {
        if (modelTV.IsNullOrEmpty())
        {
            return;
        }

        unitMgr.ShowModelUnit<HeroModelUnitOtherWidowMakerTV>(modelTV);
    }

    public override void ShowModelUnitFV()
    {
        if (modelFV.IsNullOrEmpty())
        {
            return;
        }

        unitMgr.ShowModelUnit<HeroModelUnitOtherWidowMakerFV>(modelFV);
    }
}
