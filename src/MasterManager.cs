/*
 * Holds the client's mentorship state in static fields and exchanges it with the server. The Send_
 * methods wrap NetLayer.Send requests. The private Toc_ handlers take replies, replace the master,
 * apprentice and mate arrays and their wrapper lists, and update red points and UI events.
 * MissionManager and ConfigMission supply mission progress: GetMentoringTaskList picks the current
 * group of mentoring missions, and showTaskRewardBubble checks whether that group's last mission
 * is DONE.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps one related player for display: the raw mentorship record, a friend-style copy made by
/// PlayerToFriend, and the relation, which defaults to MATE.
/// </summary>
public class Master_Friend_Data
{
    internal p_friend_data _data;
    internal p_master_player_data _master_data;
    public MasterType relation = MasterType.MATE;
}
public class MasterManager {
    public static List<Master_Friend_Data> flushList_master_mate = new List<Master_Friend_Data>();
    public static List<Master_Friend_Data> flushList_apprentice = new List<Master_Friend_Data>();
    /// <summary>
    /// Toc_master_list replaces these arrays whole. They start empty, so the length checks below
    /// never read null before the first reply.
    /// </summary>
    public static p_master_player_data[] master_list = new p_master_player_data[0];
    public static p_master_player_data[] apprentice_list = new p_master_player_data[0];
    public static p_master_player_data[] mate_list = new p_master_player_data[0];
    public static bool show_apply_list_bubble = false;
    public static bool can_be_master = false;
    public static int group_last_missionID = 4048;
    public static List<int> group_MissionList = new List<int>();
    private static int mentoringTaskNum = 30;//mentoringTask最多组数


    /// <summary>
    /// 是否弹出首次师徒欢迎界面
    /// </summary>
    public static bool needToShowWelcome() {
        // True only while all three arrays are empty, for example before the first list reply.
        return master_list.Length == 0 && apprentice_list.Length == 0 && mate_list.Length == 0;
	}

    /// <summary>
    /// 是否有师徒奖励
    /// </summary>
    public static bool showTaskRewardBubble(int mentoringTask = 0)
    {
        // This flag becomes GetMentoringTaskList's isMaster argument: true selects mission type 53
        // and false selects type 52.
        bool isApprentice = true;
        // A player with a master uses type 52. With no master but at least one apprentice, the
        // flag stays true and type 53 is used.
        if (master_list.Length > 0)
        {
            isApprentice = false;
        }

        // With neither masters nor apprentices, mentoringTask decides: 0 keeps false, 3010 gives
        // true, and 4000 or above gives false.
        if(master_list.Length==0&&apprentice_list.Length==0)
        {
            isApprentice = false;
            if (mentoringTask != 0)
            {
                if(mentoringTask < 4000)
                {
                    isApprentice = true;
                }
                else
                {
                    isApprentice = false;
                }
            }
        }

        List<int> mentoringTaskList = GetMentoringTaskList(isApprentice);

        if (mentoringTaskList.Count == 0)
        {
            return false;
        }
        //倒序取出当前任务id
        int cur_TaskID = mentoringTaskList[mentoringTaskList.Count - 1];
        // This is the last and highest id of the current group, because the group list comes from
        // a sorted list. An unknown mission gives false. Only DONE gives true; every other status,
        // GOTREWARD included, gives false.
        var curMisson = MissionManager.singleton.GetMission(cur_TaskID);
        if (curMisson == null)
        {
            return false;
        }
        if (curMisson.m_status == SyncMission.MISSION_STATE.DONE)
        {
            return true;
        }
        return false;
    }

    public static List<int> GetMasterMissionList()
    {
        var masterQuest = MissionManager.singleton.GetMasterMissionList();

        // Sorts the list returned by MissionManager in place and returns that same list.
        masterQuest.Sort();
        return masterQuest;
    }

    public static List<int> GetMentoringTaskList(bool isMaster = false)
    {
        int mentoringTaskType = 52;
        if (isMaster)
        {
            mentoringTaskType = 53;
        }

        var masterQuest = MissionManager.singleton.GetMasterMissionList();


        masterQuest.Sort();
        List<int> curMasterQuest = new List<int>();
        // Keeps, in ascending order, the ids whose configured Type matches. If any id has no
        // config line, an error is logged and the result is emptied, so no group is found.
        for (int i = 0; i < masterQuest.Count; i++)
        {
            var config = ConfigManager.GetConfig<ConfigMission>().GetLine(masterQuest[i]);
            if (config == null)
            {
                Logger.Error($"师徒任务ID为:{masterQuest[i]}的配置出错");
                curMasterQuest = new List<int>();
                break;
            }
            if (config.Type == mentoringTaskType)
            {
                curMasterQuest.Add(masterQuest[i]);
            }
        }
        //最多30组
        int mentoringTaskNum = MasterManager.mentoringTaskNum;
        List<int> findMentoringTaskList = new List<int>();
        // Scans groups 1 to 30 and stops at the first group that has missions but none with status
        // GOTREWARD. Example: group 1 has two GOTREWARD missions and is skipped; group 2 has one
        // unrewarded mission and is returned. If no group stops the loop, group 30's list is what
        // remains.
        for (int j = 1; j < mentoringTaskNum + 1; j++)
        {
            findMentoringTaskList = new List<int>();
            for (int i = 0; i < curMasterQuest.Count; i++)
            {
                // No null check is needed here, because the first pass already found a config line
                // for every id in curMasterQuest.
                var config = ConfigManager.GetConfig<ConfigMission>().GetLine(curMasterQuest[i]);
                if (config.GroupId == j)
                {
                    findMentoringTaskList.Add(curMasterQuest[i]);
                }
            }
            int geted = 0;
            for (int i = 0; i < findMentoringTaskList.Count; i++)
            {
                SyncMission curItem = MissionManager.singleton.GetMission(findMentoringTaskList[i]);
                if (curItem.m_status == SyncMission.MISSION_STATE.GOTREWARD)
                {
                    geted += 1;
                }

            }
            if (geted <= 0 && findMentoringTaskList.Count != 0)//没有领取奖励，列表不为空,正确
            {
                break;
            }
            
        }
        // An empty type-52 result retries once with type 53. That call passes true, so it cannot
        // recurse again.
        if(!isMaster && findMentoringTaskList.Count == 0)//如果学徒性质的失效，变成徒弟性质的进
        {
            return GetMentoringTaskList(true);
        }
        return findMentoringTaskList;
    }


    public MasterManager() {

    }

    /// <summary>
    /// Each Send_ method only builds its request from its arguments and passes it to NetLayer.Send.
    /// </summary>
    public static void Send_tos_master_apply_master(long id,string context)
    {
        NetLayer.Send(new tos_master_apply_master()
        {
            id = id,
            context = context
        });
    }
    public static void Send_tos_master_agree_master(long id,bool agree)
    {
        NetLayer.Send(new tos_master_agree_master()
        {
            id = id,
            agree = agree
        });
    }


    public static void Send_tos_master_apply_apprentice(long id, string context)
    {
        NetLayer.Send(new tos_master_apply_apprentice()
        {
            id = id,
            context = context
        });
    }
    public static void Send_tos_master_agree_apprentice(long id, bool agree)
    {
        NetLayer.Send(new tos_master_agree_apprentice()
        {
            id = id,
            agree = agree
        });
    }

    public static void Send_tos_master_list()
    {
        NetLayer.Send(new tos_master_list());
    }

    public static void Send_tos_master_apply_list()
    {
        NetLayer.Send(new tos_master_apply_list());
    }

    public static void Send_tos_master_kick_master()
    {
        NetLayer.Send(new tos_master_kick_master());
    }
    public static void Send_tos_master_kick_apprentice(long id)
    {
        NetLayer.Send(new tos_master_kick_apprentice() { id = id });
    }
    public static void Send_tos_master_recom_master_list()
    {
        NetLayer.Send(new tos_master_recom_master_list());
    }
    public static void Send_tos_master_recom_apprentice_list()
    {
        NetLayer.Send(new tos_master_recom_apprentice_list());
    }
    public static void Send_tos_master_info()
    {
        NetLayer.Send(new tos_master_info());
    }

    public static void Send_tos_master_disable_recieve_apply(bool disable_receive)
    {
        NetLayer.Send(new tos_master_disable_recieve_apply() { disable_recieve_apply = disable_receive });
    }
    private static void Toc_master_agree_master(toc_master_agree_master proto)
    {
    }
    private static void Toc_master_agree_apprentice(toc_master_agree_apprentice proto)
    {
    }
    /// <summary>
    /// Clears both wrapper lists and replaces the arrays, then adds wrappers: masters and then
    /// mates go into flushList_master_mate, and apprentices go into flushList_apprentice. The red
    /// point is computed after the arrays are replaced, because showTaskRewardBubble reads them.
    /// </summary>
    private static void Toc_master_list(toc_master_list proto)
    {
        flushList_master_mate.Clear();
        flushList_apprentice.Clear();
        master_list = proto.master_list;
        mate_list = proto.mate_list;
        apprentice_list = proto.apprentice_list;
        for (int i = 0; i < master_list.Length; i++)
        {
            Master_Friend_Data data = new Master_Friend_Data();
            data.relation = MasterType.MASTER;
            data._master_data = master_list[i];
            data._data = PlayerToFriend(master_list[i]);
            flushList_master_mate.Add(data);
        }
        for (int i = 0; i < apprentice_list.Length; i++)
        {
            Master_Friend_Data data = new Master_Friend_Data();
            data.relation = MasterType.APPRENTICE;
            data._master_data = apprentice_list[i];
            data._data = PlayerToFriend(apprentice_list[i]);
            flushList_apprentice.Add(data);
        }
        for (int i = 0; i < mate_list.Length; i++)
        {
            Master_Friend_Data data = new Master_Friend_Data();
            data.relation = MasterType.MATE;
            data._master_data = mate_list[i];
            data._data = PlayerToFriend(mate_list[i]);
            flushList_master_mate.Add(data);
        }
        RedPointMgr.Update("MasterTask", showTaskRewardBubble());
        // Dispatched last, so listeners see the rebuilt lists.
        GameDispatcher.Dispatch("ui_panelmaster_updateView");
    }

    private static void Toc_master_apply_list(toc_master_apply_list proto)
    {
        // The flag is true when either pending list has entries. The event fires in both cases, so
        // the bubble can also be cleared. The red point gets the total count: 2 master and 1
        // apprentice applications give 3.
        if (proto.master_list.Length > 0 || proto.apprentice_list.Length > 0)
        {
            show_apply_list_bubble = true;
            GameDispatcher.Dispatch("ui_panelmaster_applylist_bubble");
        }
        else
        {
            show_apply_list_bubble = false;
            GameDispatcher.Dispatch("ui_panelmaster_applylist_bubble");
        }
        RedPointMgr.Update("MasterApply", proto.master_list.Length + proto.apprentice_list.Length);
    }
    private static void Toc_master_apply_info(toc_master_apply_info proto)
    {
        // Ignores the reply's contents and requests the full application list instead.
        Send_tos_master_apply_list();
    }
    private static void Toc_master_recom_master_list(toc_master_recom_master_list proto)
    {

    }
    private static void Toc_master_recom_apprentice_list(toc_master_recom_apprentice_list proto)
    {

    }
    private static void Toc_master_info(toc_master_info proto)
    {
        can_be_master = proto.can_be_master;
    }


    private static void Toc_master_update_info(toc_master_update_info proto)
    {
        // Ignores the update's contents and requests the whole master list again instead of
        // patching the arrays.
        Send_tos_master_list();
    }


    /// <summary>
    /// Copies id, name, sex, icon and level into a friend record. honor and handle are fixed at 1,
    /// fight is false, and nick_name repeats the name.
    /// </summary>
    private static p_friend_data PlayerToFriend(p_master_player_data player)
    {
        p_friend_data friend = new p_friend_data();
        friend.player_id = player.id;
        friend.name = player.name;
        friend.sex = player.sex;
        friend.icon = player.icon;
        friend.honor = ( 1);
        friend.level = player.level;
        friend.handle = (1);

        // A last_offline_time of 0 becomes the current timestamp. Any other value is copied as it
        // is.
        if (player.last_offline_time == 0)
        {
            friend.logout_time = (TimeUtil.GetNowTimeStamp());
        }
        else
        {
            friend.logout_time = (player.last_offline_time);
        }

        friend.nick_name = (player.name);
        friend.fight = ( false);
        return friend;
    }


}
