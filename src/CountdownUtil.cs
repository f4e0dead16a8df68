/// <summary>
/// Countdown texts: a pattern with {h}, {m} and {s} (doubled, e.g. {ss}, for two digits) filled
/// from a number of seconds. The largest unit in the pattern takes the whole rest, so "{ss}" of
/// 75 gives "75" and "{m}:{ss}" of 75 gives "1:15".
/// </summary>
public static class CountdownUtil
{
    public static string GetTimeText(string pattern, int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        bool hasH = pattern.Contains("{h");
        bool hasM = pattern.Contains("{m");
        int h = hasH ? seconds / 3600 : 0;
        int m = hasM ? (seconds - h * 3600) / 60 : 0;
        int s = seconds - h * 3600 - m * 60;
        return pattern.Replace("{hh}", h.ToString("00")).Replace("{h}", h.ToString())
            .Replace("{mm}", m.ToString("00")).Replace("{m}", m.ToString())
            .Replace("{ss}", s.ToString("00")).Replace("{s}", s.ToString());
    }

    public static string GetFmtTime(string pattern, int seconds)
    {
        return GetTimeText(pattern, seconds);
    }
}
