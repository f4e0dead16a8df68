using UnityEngine;

/// <summary>
/// The battle clock's speed as the replays handle it: the time scale state they save and restore
/// around a replay, and ending a slow motion that is running.
/// </summary>
public class ProgressForm
{
    public static readonly ProgressForm singleton = new ProgressForm();

    private bool m_timeScaleState;

    public bool GetTimeScaleState()
    {
        return m_timeScaleState;
    }

    /// <summary>Keeps the state; true also puts the clock back to normal speed.</summary>
    public void SetTimeScaleState(bool normalSpeed)
    {
        m_timeScaleState = normalSpeed;
        if (normalSpeed)
        {
            Time.timeScale = 1f;
        }
    }

    /// <summary>Ends a running slow motion at once.</summary>
    public void ForceStop()
    {
        Time.timeScale = 1f;
    }
}
