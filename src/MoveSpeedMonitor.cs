/// <summary>
/// Watches the local hero's move speed: keeps the fastest speed reported since the last reset.
/// </summary>
public static class MoveSpeedMonitor
{
    private static float m_maxSpeed;

    public static void Report(float speed)
    {
        if (speed > m_maxSpeed)
        {
            m_maxSpeed = speed;
        }
    }
}
