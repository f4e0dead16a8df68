/*
 * Moves a float from a start value toward a target over frames and reports it through callbacks.
 * Call SetData1 or SetData2, SetCallBack, then Start, and drive Update every frame: each step adds
 * deltaTime times speed and passes the current value to the update callback. Once the value
 * reaches or passes the target, the exact target is passed instead, the completion callback runs
 * and updates stop.
 */
using UnityEngine;


public class StepUpdate {

    System.Action<float> m_updateFun;
    System.Action m_completeFun;

    EptFloat m_targetValue;
    EptFloat m_speed;
    EptFloat m_initValue;
    EptFloat m_curValue;

    bool m_isRun = false;


    public void Release()
    {
        m_completeFun = null;
        m_updateFun = null;
    }

    /// <summary>
    /// speed is units per second and its sign must point toward the target; a speed of 0 never
    /// completes and reports the start value every frame.
    /// </summary>
    public void SetData1(float initValue, float targetValue, float speed)
    {
        m_initValue = initValue;
        m_targetValue = targetValue;
        m_speed = speed;
    }

    public void SetData2(float initValue, float targetValue, float time)
    {
        m_initValue = initValue;
        m_targetValue = targetValue;

        if (time <= 0 || initValue == targetValue)
        {
            // A time of zero or less, or an empty range, reaches the target on the first Update. A falling range with
            // this huge positive speed only finishes once the value passes the target upward.
            m_speed = 1000000000;
            return;
        }

        // From 0 to 10 in 2 seconds gives speed 5, about 0.083 per frame at 60 frames per second.
        m_speed = ((float)m_targetValue - (float)m_initValue) / time;
    }

    public void Start()
    {
        m_curValue = m_initValue;
        m_isRun = true;
    }

    public void SetCallBack(System.Action<float> funStepUpdate, System.Action funComplete)
    {
        m_updateFun = funStepUpdate;
        m_completeFun = funComplete;
    }

    public void Update()
    {
        if (!m_isRun)
        {
            return;
        }

        float changeVal = UnityEngine.Time.deltaTime * m_speed;
        m_curValue += changeVal;

        if (m_speed > 0 && m_curValue >= m_targetValue)
        {
            if (null != m_updateFun)
            {
                m_updateFun(m_targetValue);
            }

            if (null != m_completeFun)
            {
                m_completeFun();
            }

            m_isRun = false;
            return;
        }

        if (m_speed < 0 && m_curValue <= m_targetValue)
        {
            if (null != m_updateFun)
            {
                m_updateFun(m_targetValue);
            }

            if (null != m_completeFun)
            {
                m_completeFun();
            }

            m_isRun = false;
            return;
        }

        if (null != m_updateFun)
        {
            m_updateFun(m_curValue);
        }
    }

}
