/*
 * Builds the seven-day sign-in list. SevenDayRewardVO holds one day's number, claim state and
 * reward items. The SevenDayRewardCache singleton holds the list and the server sign-in count.
 * Update rebuilds the list from one config row per day, and GetUnGainedIndex finds the first
 * claimable day for the panel to scroll to and bubble on.
 */
using System.Collections.Generic;
using UnityEngine;

public class SevenDayRewardVO
{
    public int day;

    public SevenDayRewardState state;

    public ItemInfo[] itemInfo;
}

public partial class SevenDayRewardCache
{
    public List<SevenDayRewardVO> list = new List<SevenDayRewardVO>();

    public int signTimes;

    private static SevenDayRewardCache _instance;
    public static SevenDayRewardCache instance
    {
        get
        {
            // Created lazily on first access, and the setter may replace it. All readers share one
            // instance.
            if (_instance == null) _instance = new SevenDayRewardCache();
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    public int GetUnGainedIndex()
    {

        // A negative sign-in count means nothing is claimable, whatever the list holds.
        if (signTimes < 0)
        {
            return -1;
        }

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].state == SevenDayRewardState.UnGained)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Always rebuilds the shared instance's list, even when called on another object. Days below
    /// the count are Gained, and the day at the count is UnGained. That day stays UnCompleted if
    /// the last sign-in fell on today's calendar date. For example, count 2 with the last sign-in
    /// yesterday gives days 1–2 Gained, day 3 UnGained and the rest UnCompleted. With the last
    /// sign-in today, day 3 is UnCompleted.
    /// </summary>
    internal void Update(toc_player_signin_data data)
    {
        var num = data.day_signin.signined_times;

        var now = TimeUtil.GetNowTime();
        var lastSigninTime = TimeUtil.GetTime(data.day_signin.last_sginin_time);

        // Compares calendar day, month and year, not a 24-hour span.
        var isOneDayFromLastSigned = now.Day == lastSigninTime.Day && now.Month == lastSigninTime.Month && lastSigninTime.Year == now.Year;

        var instance = SevenDayRewardCache.instance;

        instance.list.Clear();

        for (int i = 0; i < ConfigManager.GetConfig<ConfigSevenDaySignin>().m_dataArr.Length; i++)
        {
            var vo = new SevenDayRewardVO();
            vo.day = i + 1;

            if (i < num)
            {
                vo.state = SevenDayRewardState.Gained;
            }
            else if (i == num)
            {
                if (!isOneDayFromLastSigned)
                {
                    vo.state = SevenDayRewardState.UnGained;
                }
                else
                {
                    vo.state = SevenDayRewardState.UnCompleted;
                }
            }
            else
            {
                vo.state = SevenDayRewardState.UnCompleted;
            }

            // Each day's rewards come from the config row for day i + 1, resolved through its
            // Reward id.
            vo.itemInfo = ConfigManager.GetConfig<ConfigReward>().GetLine(GetConfigByID(i + 1).Reward).ItemList;

            instance.list.Add(vo);
        }
    }
}
