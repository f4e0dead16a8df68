/*
 * Shows the first-person model as the reaper unit type, skipping empty model names.
 */
using UnityEngine;

public class HeroMainReaper : HeroMain
{
    public override void ShowModelUnitFV()
    {
        if (modelFV.IsNullOrEmpty())
            return;
        unitMgr.ShowModelUnit<HeroModelUnitMainReaper>(modelFV);
    }
}
