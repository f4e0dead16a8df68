/*
 * Holds the latest fourteen-day sign-in record from the server and decides when the sign-in panel
 * pops up. Toc_player_signin_data stores the record and calls checkOpenUI. Toc_player_sign_in
 * stores the record returned by a claim, refreshes an open PanelNewHandSignIn, shows the claimed
 * reward and hides the panel.
 */
using System;
using UnityEngine;

public class SignInDataMgr : Singleton<SignInDataMgr>
{
    /// <summary>
    /// Null until the server sends a record; until then isGetToday answers false and checkOpenUI
    /// does nothing.
    /// </summary>
    public p_signin_data_toc newer_fourteen_signin;
    /// <summary>
    /// Set the first time checkOpenUI gets past the start-day check and never cleared here, so
    /// later calls return early even if that first call showed no panel.
    /// </summary>
    public bool isOpened = false;

    public bool isGetToday()
    {
        if (this.newer_fourteen_signin == null)
        {
            return false;
        }

        DateTime sginTime = TimeUtil.GetTime(this.newer_fourteen_signin.last_sginin_time);
        DateTime now = TimeUtil.GetNowTime();
        // Today counts as claimed when the last claim falls on the same calendar date as now; the
        // time of day is ignored.
        if (sginTime.Year == now.Year && sginTime.Month == now.Month && sginTime.Day == now.Day)
        {
            return true;
        }

        return false;
    }

    static void Toc_player_signin_data(toc_player_signin_data data)
    {
        // A reply without this record keeps the one already stored.
        if (data.newer_fourteen_signin == null)
        {
            return;
        }
        SignInDataMgr.Instance.newer_fourteen_signin = data.newer_fourteen_signin;
        checkOpenUI();
    }

    // 检测是否弹出签到界面
    public static void checkOpenUI()
    {
        if (!UIManager.IsOpen<PanelHall>())
            return;

        var signData = SignInDataMgr.Instance.newer_fourteen_signin;
        if (signData == null)
            return;

        var stamp = TimeUtil.GetNowTimeStamp();
        var timeStart = ConfigMisc.GetInt("newer_fourteen_signin_start_time");

        DateTime now = TimeUtil.GetNowTime();
        DateTime signTime = TimeUtil.GetTime(signData.last_sginin_time);
        DateTime today = getDayTime(now);
        DateTime sginD = getDayTime(signTime);
        DateTime todayStart = getDayTime(TimeUtil.GetTime(timeStart));

        if (today < todayStart)
        {
            return;
        }

        if (SignInDataMgr.Instance.isOpened)
        {
            return;
        }
        SignInDataMgr.Instance.isOpened = true;

        if (PlayerSystem.roleData.create_time >= timeStart)
        {
            DateTime start = TimeUtil.GetTime(PlayerSystem.roleData.create_time);
            DateTime end = start.AddDays(19);

            DateTime dayStart = getDayTime(start);
            DateTime dayEnd = getDayTime(end);

            // 账号注册当天
            if (today == dayStart)
            {
                return;
            }

            if (today > dayEnd)
                return;
        }
        else
        {
            DateTime start = TimeUtil.GetTime(timeStart);
            DateTime end = start.AddDays(19);

            DateTime dayEnd = getDayTime(end);
            if (today > dayEnd)
                return;
        }

        if (signData.signined_times >= 14)
        {
            return;
        }

        // The panel pops only when the last claim was on a different day from today.
        if (today != sginD)
        {
            UIManager.PopChatPanel<PanelNewHandSignIn>();
        }
    }

    public static DateTime getDayTime(DateTime time)
    {
        // Drops the time of day, so 18:30 on any day becomes 00:00 of that day and days can be
        // compared with < and ==.
        return new DateTime(time.Year, time.Month, time.Day, 0, 0, 0);
    }

    static void Toc_player_sign_in(toc_player_sign_in pro)
    {
        if (pro.type != PanelNewHandSignIn.SIGN_IN_TYPE)
        {
            return;
        }

        SignInDataMgr.Instance.newer_fourteen_signin = pro.data;
        PanelNewHandSignIn panel = UIManager.GetPanel<PanelNewHandSignIn>();
        if (panel != null)
        {
            panel.refresh();
        }

        int times = pro.data.signined_times;
        var signLine = ConfigManager.GetConfig<ConfigNewerFourteenDaysSignIn>().GetLine(times);
        var rewardLine = ConfigManager.GetConfig<ConfigReward>().GetLine(signLine.Reward);
        if (rewardLine == null)
        {
            Logger.Error("ConfigReward 找不到 ID=" + signLine.Reward);
            return;
        }
        PanelRewardItemTipsWithEffect.DoShow(rewardLine.ItemList);

        if (panel != null)
        {
            panel.HidePanel();
        }
    }
}
