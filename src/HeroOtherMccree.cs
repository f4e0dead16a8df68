/*
 * Shows another player's hero model for the requested view: third person uses the Mccree model
 * class, first person the generic FV class.
 */
using UnityEngine;

/// <summary>
/// 麦克雷英雄
/// </summary>
public class HeroOtherMccree : HeroOther
{
    public override void ShowModelUnit(EModelUnitType modelUnityType)
    {
       
        // The type is recorded even when the model name is empty and nothing gets shown.
        m_modelUnitType = modelUnityType;

        if (m_modelUnitType == EModelUnitType.TV)
        {
            if (ExtendFuncHelper.IsNullOrEmpty(modelTV)) return;

            unitMgr.ShowModelUnit<HeroModelUnitOtherMccree>(modelTV);
        }
        else if (m_modelUnitType == EModelUnitType.FV)
        {
            if (ExtendFuncHelper.IsNullOrEmpty(modelFV)) return;

            unitMgr.ShowModelUnit<HeroModelUnitOtherFV>(modelFV);
        }        
    }

   
}
