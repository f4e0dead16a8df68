/*
 * Keeps the player's welfare events and welfare items in memory and answers lookups about them for
 * the event UI. Toc_player_event_list replaces both collections wholesale from a server list, and
 * SetWelfareStatus changes one entry's status afterwards; both raise "ui_bubble_change" so that
 * views can redraw their bubbles. The remaining methods only read the shared static state. Status
 * values compare against the Event_Status codes, and any welfare id missing from the dictionary
 * counts as S_UN_GET.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventManager
{
    //welfare
    public enum Event_Status
    {
        S_UN_GET        = 1, //未完成
        S_ALLOW_RECEIVE = 2, //允许领奖
        S_RECEIVED      = 3, //已领取
    }

    /// <summary>
    /// Keyed by welfare id; the entry's own status field holds its Event_Status code.
    /// </summary>
    static Dictionary<int, p_event> playerEvents = new Dictionary<int, p_event>();//已获得的福利列表<welfare,event>
    static List<ItemInfo> playerEventItemInfos = new List<ItemInfo>(); //玩家的福利物品列表

    /// <summary>
    /// Returns true when any welfare is claimable, but ids 23 through 32 are skipped, so for
    /// example id 25 in S_ALLOW_RECEIVE does not count.
    /// </summary>
    public static bool HasWelfare()
    {
        foreach(var i in playerEvents)
        {
            if(i.Value.status == (int)Event_Status.S_ALLOW_RECEIVE)
                if(i.Value.id < 23 || i.Value.id > 32)
                    return true;
        }
        return false;
    }

    public static bool HasWelfare(int welId)
    {
        foreach (var i in playerEvents)
        {
            if (i.Key == welId && i.Value.status == (int)Event_Status.S_ALLOW_RECEIVE)
                return true;
        }
        return false;
    }

    /// <summary>
    /// A welfare that is not in the list reads as S_UN_GET, so callers never get a missing value.
    /// </summary>
    public static int GetWelfareStatus(int welId)
    {
        foreach (var i in playerEvents)
        {
            if (i.Key == welId)
                return i.Value.status;
        }
        return (int)Event_Status.S_UN_GET;
    }

    public static p_event GetWelfareEvent(int welId)
    {
        foreach (var i in playerEvents)
        {
            if (i.Key == welId)
                return i.Value;
        }
        return null;
    }

    /// <summary>
    /// The welId must already be in the dictionary, because the indexer throws KeyNotFoundException
    /// for an unknown key.
    /// </summary>
    public static void SetWelfareStatus(int welId, int status)
    {
        playerEvents[welId].status = status;
        GameDispatcher.Dispatch("ui_bubble_change");
    }

    /// <summary>
    /// Clears both collections before refilling them, so the server list fully replaces local
    /// state. When two events share an id, the later one overwrites the earlier.
    /// </summary>
    private static void Toc_player_event_list(toc_player_event_list proto)
    {
        playerEvents.Clear();
        playerEventItemInfos.Clear();
        for (int i = 0; i < proto.events.Length; i++)
        {
            playerEvents[proto.events[i].id] = proto.events[i];
        }
        playerEventItemInfos.AddRange(proto.items);
        GameDispatcher.Dispatch("ui_bubble_change");
    }

    public static ItemInfo GetEventItemInfo(int id)
    {
        for (int i = 0; i < playerEventItemInfos.Count; i++)
        {
            if (playerEventItemInfos[i].ID == id)
            {
                return playerEventItemInfos[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the count of the first item that matches, or 0 if no item matches.
    /// </summary>
    public static int GetEventItemNum(int id)
    {
        for (int i = 0; i < playerEventItemInfos.Count; i++)
        {
            if (playerEventItemInfos[i].ID == id)
            {
                return playerEventItemInfos[i].cnt;
            }
        }
        return 0;
    }

    /// <summary>
    /// Unlike the getters, this keeps scanning and sets the count on every item with a matching ID.
    /// </summary>
    public static void SetEventItemNum(int id, int num)
    {
        for (int i = 0; i < playerEventItemInfos.Count; i++)
        {
            if (playerEventItemInfos[i].ID == id)
            {
                playerEventItemInfos[i].cnt = num;
            }
        }
    }
}
