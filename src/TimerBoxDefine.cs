/*
 * Static strings and helpers for the timer chest UI.
 */
using UnityEngine;

public class TimerBoxDefine
{
    public static string msg_dian_ji_jie_suo = "Tap to unlock";

    public static string msg_shang_wei_jie_suo = "Locked";

    public static void log(string msg)
    {
    }

    public static string getTimeStr(int sec)
    {
        int hour = sec / 3600;
        int min = Mathf.CeilToInt((sec % 3600) / 60.0f);
        return string.Format("{0} Hours {1} Minutes", hour, min);
    }

    /// <summary>
    /// Rounds up: if the configured minutes are 10, 1300 seconds gives ceil(1300 / 600) = 3.
    /// </summary>
    public static int getNeedResBySec(int sec)
    {
        var second1 = ConfigMisc.GetInt("minutes_one_vounch_speed_up") * 60.0f;
        return Mathf.CeilToInt(sec / (float)second1);
    }
}
