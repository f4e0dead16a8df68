/*
 * Shows the requested view using HeroModelUnitOtherAna for third view, so its aim and
 * turn-animation switching applies; first view keeps the standard unit.
 */
using UnityEngine;

public class HeroOtherAna : HeroOther
{
    public override void ShowModelUnit(EModelUnitType modelUnityType)
    {
        // The type is recorded even when the model name is empty and nothing is shown.
        m_modelUnitType = modelUnityType;
        if (m_modelUnitType == EModelUnitType.TV)
        {
            if (modelTV.IsNullOrEmpty())
            {
                return;
            }
            unitMgr.ShowModelUnit<HeroModelUnitOtherAna>(modelTV);
        }
        else if (m_modelUnitType == EModelUnitType.FV)
        {
            if (modelFV.IsNullOrEmpty())
            {
                return;
            }
            unitMgr.ShowModelUnit<HeroModelUnitOtherFV>(modelFV);
        }
    }

}
