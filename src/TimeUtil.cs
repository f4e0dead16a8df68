using System;
using UnityEngine;

/// <summary>
/// Time Helper
/// </summary>
public static class TimeUtil
{
    /// <summary>
    /// Jan 1, 1970
    /// </summary>
    private static readonly DateTime kDateTime1970_1_1 = new DateTime(1970, 1, 1);

    /// <summary>
    /// Fixed server time zone offset used when converting between server and local dates
    /// </summary>
    private static readonly TimeSpan kServerZoneOffset = TimeSpan.FromHours(8);

    /// <summary>
    /// Timezone offset seconds, the difference between the client time and the server time
    /// </summary>
    private static int m_TimezoneOffsetSec = 0;

    /// <summary>
    /// Beijing Time and Coordinated Universal Time (UTC) time difference offset
    /// </summary>
    private static TimeSpan kTimeOffset {
        // Fixed at eight hours, equal to kServerZoneOffset, so GetTime(year, month, day, ...) adds
        // a zero shift and the calendar fields it gets are used unchanged.
        get { return TimeSpan.FromHours(8); }
    }

    /// <summary>
    /// Process the time function relative to the Date.1970-1-1 08:00:00
    /// </summary>
    private static DateTime kStartTime {
        // Epoch for every timestamp in this class. Timestamps count seconds from 1970-01-01 08:00,
        // the UTC epoch read on the UTC+8 clock, so timestamp 0 maps to that date.
        get { return kDateTime1970_1_1.Add(kTimeOffset); }
    }

    /// <summary>
    /// Judging whether the current time is on a certain timestamp. Boundary is included.
    /// </summary>
    /// <param name="minTimeStamp">Minimum timestamp</param>
    /// <param name="maxTimeStamp">Maximum timestamp</param>
    /// <returns></returns>
    public static bool NowInRange(int minTimeStamp, int maxTimeStamp)
    {
        int nowTimeStamp = GetNowTimeStamp();
        return nowTimeStamp >= minTimeStamp && nowTimeStamp <= maxTimeStamp;
    }

    /// <summary>
    /// Get the start time of the Date
    /// </summary>
    /// <returns></returns>
    public static DateTime GetStartTime()
    {
        // Unlike kStartTime this includes the server offset, so it shifts by m_TimezoneOffsetSec.
        // An offset of 30 gives 1970-01-01 08:00:30.
        return kStartTime.AddSeconds(m_TimezoneOffsetSec);
    }

    /// <summary>
    /// Transfer the current time to Timestamp
    /// </summary>
    /// <returns></returns>
    public static int GetNowTimeStamp()
    {
        return GetTimeStamp(GetNowTime());
    }

    /// <summary>
    /// Get the current time
    /// </summary>
    /// <returns></returns>
    public static DateTime GetNowTime()
    {
        DateTime timeNow = DateTime.UtcNow;
        // UTC plus eight hours, plus the server offset. An offset of -5 makes this read five
        // seconds behind a UTC+8 wall clock.
        return timeNow.Add(kTimeOffset).AddSeconds(m_TimezoneOffsetSec);
    }
    /// <summary>
    /// Get today time
    /// </summary>
    /// <param name="hour"></param>
    /// <param name="minute"></param>
    /// <param name="second"></param>
    /// <returns></returns>
    public static DateTime GetTodayTime(int hour, int minute, int second)
    {
        return GetDayTime(GetNowTime(), hour, minute, second);
    }

    /// <summary>
    /// Get the time of a day
    /// </summary>
    /// <param name="datetime"></param>
    /// <param name="hour"></param>
    /// <param name="minute"></param>
    /// <param name="second"></param>
    /// <returns></returns>
    public static DateTime GetDayTime(DateTime datetime, int hour, int minute, int second)
    {
        var date = datetime;
        return GetTime(date.Year, date.Month, date.Day, hour, minute, second);
    }

    /// <summary>
    /// Refresh the server time deviation
    /// </summary>
    /// <param name="offset"></param>
    public static void UpdateTime(int offset)
    {
        // Overwrites the offset, it does not add to it. Every later "now" reading uses the new
        // value, including timestamps already compared against.
        m_TimezoneOffsetSec = offset;
    }

    /// <summary>
    /// Transfer timestamp to the time class type
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static DateTime GetTime(int timeStamp)
    {
        // The server offset is not applied here, so GetTimeStamp(GetTime(ts)) returns ts, while
        // GetNowTime does apply it.
        return kStartTime.AddSeconds(timeStamp);
    }

    /// <summary>
    /// Transfer timestamp to the time class type
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static DateTime GetTime(uint timeStamp)
    {
        return kStartTime.AddSeconds(timeStamp);
    }

    /// <summary>
    /// Transfer date time to mesh time
    /// </summary>
    /// <returns></returns>
    public static DateTime GetTime(int year, int month, int day, int hour, int minute, int second)
    {
        DateTime time = new DateTime(year, month, day, hour, minute, second);
        // The added span is kTimeOffset minus kServerZoneOffset, which is zero while both are
        // eight hours. The fields are read as a UTC+8 date.
        return time.Add(kTimeOffset.Subtract(kServerZoneOffset));
    }

    /// <summary>
    /// Get the time past over now
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string GetRelativeTimeStr(int timeStamp)
    {
        int nowTS = GetNowTimeStamp();
        int ts = nowTS - timeStamp;

        // Future timestamps and anything more than 86400 seconds old show as an absolute date
        // instead of relative text.
        if (ts < 0 || ts > 3600 * 24)
        {
            return GetTime(timeStamp).ToString("yyyy-MM-dd HH:mm:ss");
        }
        else if (ts > 3600)
        {
            // Integer division rounds down. 7199 seconds shows "1 hrs ago". Exactly 3600 still
            // takes the minutes branch.
            return string.Format("{0} hrs ago", ts / 3600);
        }
        else
        {
            // Adds one so a fresh event reads "1 min ago" rather than "0". 3600 seconds gives 61.
            return string.Format("{0} min ago", (ts / 60) + 1);
        }
    }

    /// <summary>
    /// Gets the remaining time over the current
    /// </summary>
    /// <param name="deadlineStamp"></param>
    public static TimeSpan GetRemainTime(uint deadlineStamp)
    {
        return GetTime(deadlineStamp) - GetNowTime();
    }

    /// <summary>
    /// Get the time has passed
    /// </summary>
    /// <param name="startStamp"></param>
    public static TimeSpan GetPassTime(int startStamp)
    {
        return GetNowTime() - GetTime(startStamp);
    }

    /// <summary>
    /// Acquisition time span of text
    /// </summary>
    /// <param name="secends"></param>
    /// <returns></returns>
    public static string GetTimeSpanString(int secends)
    {
        // A negative count gives a negative span, which fails every test below and returns an
        // empty string.
        TimeSpan timeSpan = new TimeSpan(0, 0, secends);
        // The comparisons are strict and the results round up. 90000 seconds is about 1.04 days
        // and shows "2 days". Exactly 86400 seconds is not over 1, so it falls to hours and shows
        // 24.
        if (timeSpan.TotalDays > 1)
        {
            return string.Format("{0} days", Mathf.CeilToInt((float)timeSpan.TotalDays));
        }
        else if (timeSpan.TotalHours > 1)
        {
            return string.Format("{0}hours", Mathf.CeilToInt((float)timeSpan.TotalHours));
        }
        else if (timeSpan.TotalMinutes > 1)
        {
            return string.Format("{0} points", Mathf.CeilToInt((float)timeSpan.TotalMinutes));
        }
        else if (timeSpan.TotalSeconds > 1)
        {
            return string.Format("{0} sec", Mathf.CeilToInt((float)timeSpan.TotalSeconds));
        }
        else
        {
            return "";
        }
    }
    /// <summary>
    /// Always in hours. Inputs of an hour or more round up. Inputs under an hour keep one decimal,
    /// so 1800 gives "0.5hours". Zero or negative input gives a whole number.
    /// </summary>
    public static string GetTimeSpanHoursString(int secends)
    {
        TimeSpan timeSpan = new TimeSpan(0, 0, secends);       
        if (timeSpan.TotalHours >= 1)
        {
            return string.Format("{0}hours", Mathf.CeilToInt((float)timeSpan.TotalHours));
        }
        else if(timeSpan.TotalHours > 0)
        {
            // "#0.#" keeps at most one decimal. 36 seconds is 0.01 hours and prints "0".
            return string.Format("{0}hours", timeSpan.TotalHours.ToString("#0.#"));
        }
        else
        {
            return string.Format("{0}hours", timeSpan.TotalHours.ToString("0"));
        }
    }

    /// <summary>
    /// Transfer server time to client time
    /// </summary>
    /// <param name="serverTime"></param>
    /// <returns></returns>
    static public DateTime ServerToClientTime(DateTime serverTime)
    {
        TimeZone localZone = TimeZone.CurrentTimeZone;
        TimeSpan timeSpan = localZone.GetUtcOffset(DateTime.Now);
        // Removes the server offset, then moves from UTC+8 to the device's zone. The zone offset
        // is read for the current moment, not for serverTime, so dates on the far side of a
        // daylight-saving change may be off by that amount.
        DateTime clientTime = serverTime.AddSeconds(-m_TimezoneOffsetSec).Add(timeSpan.Subtract(kServerZoneOffset));

        return clientTime;
    }

    /// <summary>
    /// Gets the remaining time type
    /// </summary>
    /// <returns>Permanent: 0; expired: -1; not yet expired: 1</returns>
    public static int GetRemainTimeType(uint deadlineStamp)
    {
        // Zero means no deadline at all, not the epoch.
        if (deadlineStamp == 0)
        {
            return 0;
        }

        // TotalDays is fractional, so any positive remainder, even one second, counts as not yet
        // expired.
        if (GetRemainTime(deadlineStamp).TotalDays > 0)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Gets the remaining time string
    /// </summary>
    /// <returns></returns>
    public static string GetRemainTimeString(uint deadlineStamp)
    {
        if (deadlineStamp == 0)
        {
            return "Permanent";
        }

        TimeSpan remainTime = GetRemainTime(deadlineStamp);
        if (remainTime.TotalDays > 1)
        {
            return string.Format("{0} days", Mathf.CeilToInt((float)remainTime.TotalDays));
        }
        else if (remainTime.TotalHours > 1)
        {
            return string.Format("{0}hours", Mathf.CeilToInt((float)remainTime.TotalHours));
        }
        else if (remainTime.TotalMinutes > 1)
        {
            return string.Format("{0} points", Mathf.CeilToInt((float)remainTime.TotalMinutes));
        }
        else if (remainTime.TotalSeconds > 1)
        {
            return string.Format("{0} sec", Mathf.CeilToInt((float)remainTime.TotalSeconds));
        }
        else
        {
            return "";
        }
    }
    /// <summary>
    /// verification item time
    /// </summary>
    /// <param name="deadlineStamp"></param>
    /// <returns></returns>
    public static bool CheckItemRemainTime(uint deadlineStamp)
    {
        if (deadlineStamp == 0)
        {
            return false;
        }
        // Only deadlines that have already passed can return true. Any deadline still in the
        // future returns false.
        if (GetRemainTime(deadlineStamp).TotalDays <= 0)
        {
            // A deadline before the player's last logout time returns false.
            if(deadlineStamp < GameManager.Instance.MyPlayerData.last_logout_time)
            {  
                return false;
            }
            // -1 in Curtime means it is not set. Then the logout check alone decides.
            if(GFGameManager.Instance.Curtime != -1)
            {
                if(deadlineStamp <  GFGameManager.Instance.Curtime)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }
    public static string GetRemainCountString(int count)
    {
        if (count == 0)
        {
            return "";
        }
        else
        {
            return string.Format("x{0}", count);
        }
    }

    /// <summary>
    /// Transfer time to Timestamp
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static int GetTimeStamp(DateTime time)
    {
        // The cast truncates toward zero. Half a second before the epoch gives 0, not -1.
        return (int)(time - kStartTime).TotalSeconds;
    }

    /// <summary>
    /// Converted into seconds the remaining time specified day for a string
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string LastLoginString(int timeStamp)
    {
        TimeSpan timeSpan = GetPassTime(timeStamp);
        // At 15 days or more the text stays fixed. Below that, the Days, Hours and Minutes
        // components are used, so 1 day 5 hours shows "1 days".
        if(timeSpan.TotalDays >= 15.0d)
        {
            return "15 days";
        }
        else if (timeSpan.TotalDays >= 1.0d)
        {
            return timeSpan.Days + " days";
        }
        else if (timeSpan.TotalHours >= 1.0d)
        {
            return timeSpan.Hours + " hr";
        }
        else if (timeSpan.TotalMinutes >= 1.0d)
        {
            return timeSpan.Minutes + " min ";
        }
        else
        {
            return "Just";
        }
    }

    /// <summary>
    /// Convert seconds to specified days of a string
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string LastStateString(int timeStamp)
    {
        TimeSpan timeSpan = GetPassTime(timeStamp);
        // At 30 days or more the text stays fixed at "30 days". From 15 to 29 days
        // the real count is shown.
        if (timeSpan.TotalDays >= 30.0d)
        {
            return "30 days";
        }
        else if (timeSpan.TotalDays >= 1.0d)
        {
            return timeSpan.Days + " days";
        }
        else if (timeSpan.TotalHours >= 1.0d)
        {
            return timeSpan.Hours + " hr";
        }
        else if (timeSpan.TotalMinutes >= 1.0d)
        {
            return timeSpan.Minutes + " min ";
        }
        else
        {
            return "Just";
        }


    }

    /// <summary>
    /// The time (seconds) into format hh:mm:ss
    /// </summary>
    /// <param name="value"></param>
    /// <param name="mode">Convert format 1, group,2 hours, 4-day 0-Automatic adaptation if you want both configured, 3 = 1+2</param>
    /// <param name="isChineseFormat">Conversion to Chinese format. Seconds ='s points =' Hours = days '</param>
    /// <returns></returns>
    public static string FormatTime(int value, uint mode = (uint)TimeFormatMode.CutCombine, bool isChineseFormat = false)
    {
        // The sign is dropped, so negative durations format the same as positive ones.
        value = Mathf.Abs(value);

        string timeStr = "";
        int time = 0;
        bool needColon = false;
        //Automatically adapt mode
        if (mode == (uint)TimeFormatMode.AutoAdapt)
        {
            if (value >= 86400)
            {
                // Literal 4 selects the day field. Day, hour and minute bits are then all set, so
                // a value shows as dd:hh:mm:ss.
                mode = (uint)TimeFormatMode.CutCombine | 4;
            }
            else if (value >= 3600)
            {
                mode = (uint)TimeFormatMode.CutCombine | (uint)TimeFormatMode.HourTime;
            }
            else if (value >= 60)
            {
                // Under 60 seconds the mode stays AutoAdapt and only seconds are printed.
                mode = (uint)TimeFormatMode.MinuteTime;
            }
        }
        //Days
        if ((mode & (uint)TimeFormatMode.DayTime) > 0)
        {
            time = value / 86400;
            // Subtracts whole days so the later fields show only the remainder. 90061 seconds
            // gives days 01 and a remainder of 3661.
            value = value - (time * 24 * 3600);
            timeStr = timeStr + (needColon ? ":" : "") + (time < 10 ? "0" : "") + time.ToString();
            // Setting the combine bit after a field is written makes sure every smaller field that
            // is enabled is also printed.
            mode |= (uint)TimeFormatMode.CutCombine;
            needColon = true;
        }

        //Hours
        if ((mode & (uint)TimeFormatMode.HourTime) > 0)
        {
            time = value / 3600;
            value = value - (time * 3600);
            timeStr = timeStr + (needColon ? ":" : "") + (time < 10 ? "0" : "") + time.ToString();
            mode |= (uint)TimeFormatMode.CutCombine;
            needColon = true;
        }
        //Minute
        if ((mode & (uint)TimeFormatMode.MinuteTime) > 0)
        {
            time = value / 60;
            value = value - (time * 60);
            timeStr = timeStr + (needColon ? ":" : "") + (time < 10 ? "0" : "") + time.ToString();
            mode |= (uint)TimeFormatMode.CutCombine;
            needColon = true;
        }
        //Seconds
        timeStr = timeStr + (needColon ? ":" : "") + (value < 10 ? "0" : "") + value.ToString();

        //If it is converted into Chinese format
        if (isChineseFormat)
        {
            //Chinese conversion
            string[] times = timeStr.Split(new char[1] { ':' });
            string[] chineseTime = new string[4] { " sec", " min ", " hr ", " Days " };
            string chineseTimeStr = "";
            // Walks the fields from last to first. Seconds get the first suffix, and days the
            // fourth at most, which is why the suffix array has four entries.
            for (int i = times.Length, l = 0; l < i; l++)
            {
                chineseTimeStr = times[i - 1 - l] + chineseTime[l] + chineseTimeStr;
            }
            timeStr = chineseTimeStr;
        }

        return timeStr;
    }

    /// <summary>
    /// The time (seconds) into format mm:ss
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string FormatMSTime(int value)
    {
        value = Mathf.Abs(value);

        string timeStr = "";
        int time = 0;
        time = value / 60;
        value = value - (time * 60);
        // Minutes are not padded and are not capped at 60. 3725 seconds gives "62:05".
        timeStr = string.Format("{0}:{1}{2}", time, (value < 10 ? "0" : ""), value);
        return timeStr;
    }

    public static DateTime GetWeekUpOfDateTime(DateTime date, DayOfWeek weekDay, int number)
    {
        int wantedDOW = (int)weekDay;
        int currentDOW = (int)date.DayOfWeek;
        if (currentDOW != wantedDOW)
        {
            // Moves forward by number weeks, then to the target weekday inside that week, with
            // Sunday as day 0. From a Wednesday with Monday and number 1 the shift is 7 - 3 + 1 =
            // 5 days.
            return date.AddDays(7 * number - currentDOW + wantedDOW);
        }
        else
        {
            return date.AddDays(7 * number);
        }
    }
}
