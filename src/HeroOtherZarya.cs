/*
 * Shows Zarya-specific third-person and first-person model units, doing nothing when the model
 * path is null or empty.
 */
using UnityEngine;

public class HeroOtherZarya : HeroOther
{
    public override void ShowModelUnitTV()
    {
        if (modelTV.IsNullOrEmpty())
            return;

        unitMgr.ShowModelUnit<HeroModelUnitOtherZarya>(modelTV);
    }
    public override void ShowModelUnitFV()
    {
        if (modelFV.IsNullOrEmpty())
            return;
        unitMgr.ShowModelUnit<HeroModelUnitOtherZaryaFV>(modelFV);
    }
}
