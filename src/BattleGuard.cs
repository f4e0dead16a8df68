using UnityEngine;

/// <summary>
/// Guards the battle screens' buttons against repeated taps: after a tap is let through, the
/// next ones within BUSY_SECONDS find it busy.
/// </summary>
public static class BattleGuard
{
    private const float BUSY_SECONDS = 0.5f;
    private static float s_lastTime = -1f;

    public static bool IsBusy()
    {
        float now = Time.realtimeSinceStartup;
        if (s_lastTime >= 0f && now - s_lastTime < BUSY_SECONDS)
        {
            return true;
        }
        s_lastTime = now;
        return false;
    }
}
