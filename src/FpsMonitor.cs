using UnityEngine;

/// <summary>
/// Keeps the frame rates the PerformanceLogger measures: the last one and the lowest since Init.
/// </summary>
public static class FpsMonitor
{
    private static MonoBehaviour m_driver;

    public static float LastFps;
    public static float MinFps = float.MaxValue;

    public static void Init(MonoBehaviour driver)
    {
        m_driver = driver;
        MinFps = float.MaxValue;
    }

    public static void LogFps(float fps)
    {
        LastFps = fps;
        // Samples taken before Init (during loading) do not count towards the minimum.
        if (m_driver != null && fps < MinFps)
        {
            MinFps = fps;
        }
    }
}
