/*
 * Detects the top of a non-main unit's jump from its height. Jump rearms the detector, and Update
 * calls the unit's JumpAtTopPoint once, on the first sampled height lower than the previous one.
 */
using UnityEngine;

public class JumpCtrlOther : IManager
{

    private HeroModelUnitOther m_OtherUnit;

    private float m_Head;


    public void Init(HeroModelUnitOther unit)
    {
        m_OtherUnit = unit;
    }


    #region IManager impls

    public void Release()
    {
    }

    public void Reset()
    {
    }
    #endregion

    public void Jump()
    {
        m_Head = 0;
    }


    public void Update()
    {
        if (!m_OtherUnit.status.jump)
        {
            return;
        }
        Vector3 pos = m_OtherUnit.position;

        // Truncates y to two decimals toward zero, keeping the sign: 1.237 gives 1.23 and -1.237
        // gives -1.23.
        float _y = pos.y / Mathf.Abs(pos.y) * (int)(Mathf.Abs(pos.y) * 100) * 0.01F;
        if(m_Head == 0)
        {
            m_Head = _y;
        }
        else if(m_Head != 8888 && _y < m_Head)
        {
            // Once m_Head holds 8888 it is no longer updated, so the top point is reported once
            // per Jump. Example: samples 1.20, 1.35, 1.34 report it at 1.34.
            m_Head = 8888;
            m_OtherUnit.JumpAtTopPoint();
        }
        if(m_Head != 8888)
        {
            m_Head = _y;
        }
    }
}
