/*
 * Records that a push back began on a non-main unit, and calls HitBackFinish in each Update while
 * the unit's hitBack status is false. HitBackFinish has an empty body, and only Reset clears the
 * begin flag.
 */
using UnityEngine;

public class HitBackCtrlOther : IManager
{
    private HeroModelUnitOther m_OtherUnit;
    private bool m_HasHitBackBegin;

    public void Init(HeroModelUnitOther unit)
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
        // Runs every frame after a push back began and the status flag is off, until Reset clears
        // m_HasHitBackBegin.
        if (!m_OtherUnit.status.hitBack && m_HasHitBackBegin)
        {
            HitBackFinish();
        }
    }
    #endregion
}
