/*
 * Does the same for HeroModelUnitOtherFV: HitBack sets a begin flag, and Update calls the empty
 * HitBackFinish while the unit's hitBack status is false. The flag stays set until Reset.
 */
using UnityEngine;

public class HitBackCtrlOtherFV : IManager
{
    private HeroModelUnitOtherFV m_OtherUnit;
    private bool m_HasHitBackBegin;

    public void Init(HeroModelUnitOtherFV unit)
    {
        m_OtherUnit = unit;
    }

    /// <summary>
    /// 主动触发击退结束
    /// </summary>
    public void HitBackFinish()
    {

    }

    /// <summary>
    /// 击退开始
    /// </summary>
    public void HitBack()
    {
        m_HasHitBackBegin = true;
    }

    #region IManager impls

    public void Release()
    {
    }

    public void Reset()
    {
        m_HasHitBackBegin = false;
    }

    public void Update()
    {
        // Repeats every frame once the status flag is off, because only Reset clears the begin
        // flag.
        if (!m_OtherUnit.status.hitBack && m_HasHitBackBegin)
        {
            HitBackFinish();
        }
    }
    #endregion
}
