/*
 * Detects the top of a HeroModelUnitOtherFV jump from its height. Jump rearms the detector, and
 * Update calls JumpAtTopPoint once, on the first sampled height lower than the one before.
 */
using UnityEngine;

public class JumpCtrlOtherFV : IManager
{

    private HeroModelUnitOtherFV m_OtherUnit;

    private float m_Head;


    public void Init(HeroModelUnitOtherFV unit)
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

        // Truncates y to two decimals toward zero, keeping the sign: 2.459 gives 2.45 and -2.459
        // gives -2.45.
        float _y = pos.y / Mathf.Abs(pos.y) * (int)(Mathf.Abs(pos.y) * 100) * 0.01F;
        if (m_Head == 0)
        {
            m_Head = _y;
        }
        else if (m_Head != 8888 && _y < m_Head)
        {
            // After this, m_Head stays 8888 until Jump resets it to 0, so later drops report
            // nothing. Example: samples 0.50, 0.62, 0.61 report the top at 0.61.
            m_Head = 8888;
            m_OtherUnit.JumpAtTopPoint();
        }
        if (m_Head != 8888)
        {
            m_Head = _y;
        }
    }
}
