using System.Collections.Generic;

/// <summary>
/// Data of the activity frame (the event screens): the player's events as the server sends them
/// (toc_player_eventlist), the new-player event start times, and the bind-account and comment
/// reward states. Driver ticks it every frame.
/// </summary>
public static class ActivityFrameDataManager
{
    /// <summary>
    /// ConfigEventListLine.VisibleType: always (by date), while the server has it open, date and
    /// open, date or open.
    /// </summary>
    public enum ACTIVITY_VISIBLE
    {
        ALWAY = 0,
        TIME = 1,
        DATE_AND_CONDITION = 2,
        DATE_OR_CONDITION = 3,
    }

    static Dictionary<int, p_player_event> s_events = new Dictionary<int, p_player_event>();
    static Dictionary<int, p_event_start_login_time> s_startLoginTimes = new Dictionary<int, p_event_start_login_time>();

    /// <summary>
    /// BindAccountState: 0 unknown, 1 not bound, 2 bound with the reward to take, 3 reward taken.
    /// </summary>
    public static int bindAccountState = 0;
    public static int hasBindAccount = 0;
    public static int hasShareType = 0;

    /// <summary>
    /// 0 not commented, 1 commented with the reward to take, 2 reward taken.
    /// </summary>
    public static int commentState = 0;

    public static void Update()
    {
    }

    public static p_player_event getEventData(int id)
    {
        p_player_event data;
        s_events.TryGetValue(id, out data);
        return data;
    }

    public static bool isHasEvent(int id)
    {
        return s_events.ContainsKey(id);
    }

    public static bool isEventOpen(int id)
    {
        p_player_event data = getEventData(id);
        return data != null && data.open;
    }

    /// <summary>
    /// -1 no such open event or reward taken (the event pages show it as finished), 0 under way, 1 reward to take.
    /// </summary>
    public static int getEventSatus(p_player_event data)
    {
        if (data == null || !data.open)
        {
            return -1;
        }
        if (data.reward > 0)
        {
            return -1;
        }
        return data.progress >= data.total ? 1 : 0;
    }

    public static int checkEventSatus(int id)
    {
        return getEventSatus(getEventData(id));
    }

    /// <summary>
    /// Whether now lies between the event's TimeStart and TimeLimit (timestamps; an empty one
    /// leaves that side open).
    /// </summary>
    public static bool isInEventTime(int id)
    {
        ConfigEventListLine line = ConfigManager.GetConfig<ConfigEventList>().GetLine(id);
        if (line == null)
        {
            return false;
        }
        long now = TimeUtil.GetNowTimeStamp();
        long value;
        if (long.TryParse(line.TimeStart, out value) && now < value)
        {
            return false;
        }
        if (long.TryParse(line.TimeLimit, out value) && value > 0 && now > value)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The server id that ConfigEventListLine.ServerLimit lists.
    /// </summary>
    public static int Template33()
    {
        return Game.PlayerProxy.CurrentServerId;
    }

    /// <summary>
    /// A new-player event (one whose precondition counts from account creation or first login)
    /// shows while its time from the start the server sent has not run out.
    /// </summary>
    public static bool IsPlayerEventVisibleByPrecondition(int id)
    {
        return GetNewPlayerEventEndTime(id) > TimeUtil.GetNowTimeStamp();
    }

    public static bool newPlayerInfo_isNew
    {
        get
        {
            foreach (int id in s_startLoginTimes.Keys)
            {
                if (IsPlayerEventVisibleByPrecondition(id))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// The time left of the first running new-player event of the theme, "" if none.
    /// </summary>
    public static string GetNewPlayerTimeDes(int themeId)
    {
        ConfigEventThemeLine theme = ConfigManager.GetConfig<ConfigEventTheme>().GetLine(themeId);
        if (theme == null || theme.EventList == null)
        {
            return "";
        }
        int now = TimeUtil.GetNowTimeStamp();
        for (int i = 0; i < theme.EventList.Length; i++)
        {
            long left = GetNewPlayerEventEndTime(theme.EventList[i]) - now;
            if (left > 0)
            {
                return string.Format("Time left: {0}d {1}h {2}m", left / 86400, left % 86400 / 3600, left % 3600 / 60);
            }
        }
        return "";
    }

    /// <summary>
    /// Start the server sent for the event plus its TimeLimit in seconds; 0 when unknown.
    /// </summary>
    static long GetNewPlayerEventEndTime(int id)
    {
        p_event_start_login_time start;
        if (!s_startLoginTimes.TryGetValue(id, out start) || start.precondition_datas == null || start.precondition_datas.Length == 0)
        {
            return 0;
        }
        ConfigEventListLine line = ConfigManager.GetConfig<ConfigEventList>().GetLine(id);
        long limit;
        if (line == null || !long.TryParse(line.TimeLimit, out limit))
        {
            return 0;
        }
        return start.precondition_datas[0].data + limit;
    }

    public static bool HasBindAccountReward()
    {
        return bindAccountState == (int)BindAccountState.Noget;
    }

    public static bool HasCommentReward()
    {
        return commentState == 1;
    }

    /// <summary>
    /// Whether an event of the theme has a reward to take.
    /// </summary>
    public static bool activityThemeHasBubble(int themeId)
    {
        ConfigEventThemeLine theme = ConfigManager.GetConfig<ConfigEventTheme>().GetLine(themeId);
        if (theme == null || theme.EventList == null)
        {
            return false;
        }
        for (int i = 0; i < theme.EventList.Length; i++)
        {
            if (checkEventSatus(theme.EventList[i]) == 1)
            {
                return true;
            }
        }
        return false;
    }

    static void Toc_player_eventlist(toc_player_eventlist data)
    {
        if (data.list == null)
        {
            return;
        }
        for (int i = 0; i < data.list.Length; i++)
        {
            s_events[data.list[i].id] = data.list[i];
        }
        GameDispatcher.Dispatch("ACTIVITYFRAME_UPDATE_EVENT");
    }

    static void Toc_player_event_list_start_login_time(toc_player_event_list_start_login_time data)
    {
        s_startLoginTimes.Clear();
        if (data.lists == null)
        {
            return;
        }
        for (int i = 0; i < data.lists.Length; i++)
        {
            s_startLoginTimes[data.lists[i].event_id] = data.lists[i];
        }
    }

    static void Toc_player_take_event_reward(toc_player_take_event_reward data)
    {
        p_player_event ev = getEventData(data.event_id);
        if (ev != null)
        {
            ev.reward = 1;
        }
        GameDispatcher.Dispatch("ACTIVITYFRAME_UPDATE_EVENT");
    }

    static void Toc_player_bind_account_query_rewarded(toc_player_bind_account_query_rewarded data)
    {
        bindAccountState = data.state;
        hasBindAccount = data.state >= (int)BindAccountState.Noget ? 1 : 0;
    }

    static void Toc_player_view_comment_guide_info(toc_player_view_comment_guide_info data)
    {
        // Server status: 0 normal, 1 guiding, 2 refused, 3 commented.
        if (data.status == 3 && commentState == 0)
        {
            commentState = 1;
        }
    }

    static void Toc_player_take_comment_reward(toc_player_take_comment_reward data)
    {
        commentState = 2;
    }

    static void Toc_player_take_bind_account_reward(toc_player_take_bind_account_reward data)
    {
        bindAccountState = (int)BindAccountState.Got;
    }
}
