using UnityEngine;

/// <summary>
/// The local hero's aim-assist marker on a target (cha_eins on an enemy, cha_electric on a
/// friend). A positive showAssistAimBeginTime holds the marker back until then (a skill that arms
/// its cancel button sets it a little ahead); the marker then pulses along a scale curve that
/// start() begins and getValue() reads.
/// </summary>
public class AssistAimMarker
{
    public float showAssistAimBeginTime = -1f;

    /// <summary>Seconds of one pulse; the scale eases from 1.5 to 1 over it.</summary>
    public float duration = 0.3f;

    private float m_startTime = -1f;

    public float 졈젹 { get { return showAssistAimBeginTime; } set { showAssistAimBeginTime = value; } }

    public bool isValid()
    {
        return duration > 0f;
    }

    public float getValue()
    {
        if (m_startTime < 0f)
        {
            return 1f;
        }
        return Mathf.Lerp(1.5f, 1f, (Time.timeSinceLevelLoad - m_startTime) / duration);
    }

    /// <summary>Begins a pulse unless one is running.</summary>
    public void start()
    {
        if (m_startTime < 0f || Time.timeSinceLevelLoad - m_startTime >= duration)
        {
            m_startTime = Time.timeSinceLevelLoad;
        }
    }
}
