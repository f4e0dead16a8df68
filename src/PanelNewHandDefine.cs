/*
 * Static text helpers for day numbers: a colored total-days notice and a per-day label.
 */
using UnityEngine;

public class PanelNewHandDefine
{
    public const int REWARD_DAYS = 20;

    public const int REWARD_MAX_CNT = 14;

    private static string[] dayStrs = new string[14]
{
        "Day 1",
        "Day 2",
        "Day 3",
        "Day 4",
        "Day 5",
        "Day 6",
        "7th Day",
        "Day 8",
        "Day 9",
        "Day 10",
        "Day 11",
        "Day 12",
        "Day 13",
        "Day 14"
};

    public static string getNoticeDayStr(int day)
    {
        return string.Format("Total {0} days", "<color=#00ffff>" + day + "</color>");
    }

    public static string getDayStr(int day)
    {
        // Only days 1 to 14 map to labels, through a zero-based index, so day 1 gives dayStrs[0];
        // 0, negatives and 15 or more get the fallback text.
        if (day >= 1 && day <= 14)
        {
            return dayStrs[day-1];
        }

        return "Insufficient";
    }
}
