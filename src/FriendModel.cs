/*
 * Static store for the local player's social data: friends, blacklist, incoming requests (fans),
 * recommended players, recent players, SDK social friends, and close-friend relations with their
 * pending operations. Request methods send tos_ messages and use CheckTimeGap with the per-key
 * timestamps in m_logTime to allow a send at most once per window unless forced. The Toc_ handlers
 * take server replies, replace or patch the shared lists, and dispatch GameDispatcher events so
 * open panels refresh. The close-friend view is not stored incrementally: GetCloseFriendList
 * rebuilds it by pairing relations with operations, filtering, assigning states and sorting.
 * Friend, fan and black lists load in pages after the first reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// 由于Model比较特殊,这里不继承Model 
public static class FriendModel
{
    /// <summary>
    /// Per-relation-type counters, index relation_id - 1. AllCloseFriendNum, GetAllCloseNum and
    /// IsFullCloseFriend each recreate it as a zero list sized to the number of configured
    /// close-friend types.
    /// </summary>
    public static List<int> closeFriendType = new List<int>();
    /// <summary>
    /// Totals reported by the server in Toc_player_friend_data. They are compared with the loaded
    /// list sizes to decide whether more pages must be requested.
    /// </summary>
    public static int friendCount = 0;
    public static int applyCount = 0;
    public static int blackCount = 0;
    public static List<p_friend_data> m_rcmndList = new List<p_friend_data>();
    public static List<p_friend_data> m_blackList = new List<p_friend_data>();
    public static List<p_friend_data> m_friendList = new List<p_friend_data>();
    public static List<SDKFriendData> m_fbFriendList = new List<SDKFriendData>();
    /// <summary>
    /// Last send time in Time.time seconds for each request key. A key that is absent has never
    /// been sent, so CheckTimeGap lets its first request through.
    /// </summary>
    static Dictionary<string, float> m_logTime = new Dictionary<string,float>();
    /// <summary>
    /// Players who asked to be our friend. Its count feeds the "FriendApply" alert flag every time
    /// the list changes.
    /// </summary>
    public static List<p_friend_data> m_fanList = new List<p_friend_data>();
    public static List<p_friend_data> m_recentPlayer = new List<p_friend_data>();
    public static int m_lastKickMasterTime = -1;
    public static bool m_hasGift = false;
    public static bool m_hasApply = false;
    /// <summary>
    /// These three page sizes are read once, when the class is initialized, from the misc config.
    /// The paging handlers multiply them by the returned page number to tell whether the server's
    /// total has been reached.
    /// </summary>
    public static int friendPageSize = ConfigManager.GetConfig<ConfigMisc>().GetLine("friends_page_size").ValueInt;
    public static int applyMemberPageSize = ConfigManager.GetConfig<ConfigMisc>().GetLine("fans_page_size").ValueInt;
    public static int blackMemberPageSize = ConfigManager.GetConfig<ConfigMisc>().GetLine("black_page_size").ValueInt;

    /// <summary>
    /// Cleared by Toc_player_friend_data when any list arrives shorter than its total. While it is
    /// false, the "ui_relation_data_change" event is left to the paging chains.
    /// </summary>
    static bool isOk = true;  // 所有数据是否加载完
    // 拉取好友列表
    public static bool RequestFriendList(bool force = false)
    {
        const string RequestKey = "tos_player_friend_data";

        // Throttled to one send per 10 seconds unless force is set. The timestamp is written
        // before sending, so repeated calls inside the window return false. Example: a send at t=3
        // means a call at t=8 returns false and a call at t=13 sends again.
        if (force || CheckTimeGap(RequestKey, 10f))
        {
            m_logTime[RequestKey] = Time.time;
            NetLayer.Send(new tos_player_friend_data());
            return true;
        }

        return false;
    }

    #region 亲密好友数据
    /// <summary>
    /// Relation picked by FindShowFriend after each close-friend update. It is null when no entry
    /// qualifies.
    /// </summary>
    public static p_ideal_friend_info showFriend;
    public static List<p_ideal_friend_info> m_closeFriend = new List<p_ideal_friend_info>();
    public static List<ideal_friend_op_info> m_closeFriendOp = new List<ideal_friend_op_info>();
    /// <summary>
    /// Uses the same 10-second throttle as RequestFriendList, under its own key, so throttling this
    /// request does not delay the friend list.
    /// </summary>
    public static bool RequestCloseFriendList(bool force = false)
    {
        const string RequestKey = "tos_player_ideal_friend_info";

        if (force || CheckTimeGap(RequestKey, 10f))
        {
            m_logTime[RequestKey] = Time.time;
            NetLayer.Send(new tos_player_ideal_friend_info());
            return true;
        }

        return false;
    }
    public static bool RequestCloseFriendOpList(bool force = false)
    {
        const string RequestKey = "tos_player_ideal_friend_op";

        if (force || CheckTimeGap(RequestKey, 10f))
        {
            m_logTime[RequestKey] = Time.time;
            NetLayer.Send(new tos_player_ideal_friend_op());
            return true;
        }

        return false;
    }

    /// <summary>
    /// For "add", entries are merged by player_id: a matching entry is replaced in place and an
    /// unknown one is appended, so duplicates are never created from one id. For "delete", every
    /// local entry whose id appears in the payload is removed. Any other type changes nothing, but
    /// the handler still recomputes showFriend and dispatches both events.
    /// </summary>
    static void Toc_player_ideal_friend_info(toc_player_ideal_friend_info data) {
        if (data.type == "add") {
            if (m_closeFriend.Count == 0) {
                m_closeFriend.Clear();
                // The List constructor copies the array's elements, so later Add and RemoveAt
                // calls work on a list separate from the message array.
                m_closeFriend = new List<p_ideal_friend_info>(data.ideal_friends);
            } else {
                for (int i = 0; i < data.ideal_friends.Length; i++) {
                    bool hasData = false;
                    for (int j = 0; j < m_closeFriend.Count; j++) {
                        if (data.ideal_friends[i].player_id == m_closeFriend[j].player_id) {
                            m_closeFriend[j] = data.ideal_friends[i];
                            hasData = true;
                        }
                    }
                    if (hasData == false) m_closeFriend.Add(data.ideal_friends[i]);
                }
            }
        } else if (data.type == "delete") {
            for (int i = 0; i < m_closeFriend.Count; i++) {
                for (int j = 0; j < data.ideal_friends.Length; j++) {
                    if (data.ideal_friends[j].player_id == m_closeFriend[i].player_id) {
                        m_closeFriend.RemoveAt(i);
                        // Stepping back one index re-examines the element that shifted into the
                        // removed slot. The break stops checking the payload against an element
                        // that is already gone.
                        i--;
                        break;
                    }
                }
            }
        }

        // Recomputed after every change so showFriend cannot keep pointing at a relation that was
        // just deleted or replaced.
        FindShowFriend();
        GameDispatcher.Dispatch("ui_relation_data_change");
        GameDispatcher.Dispatch("UI_CLOSE_FRIEND_UPDATE");
    }
    /// <summary>
    /// Same merge and delete scheme as the relation handler. An operation is identified by the
    /// triple of sponsor, player_one and player_second ids, not by one player id.
    /// </summary>
    static void Toc_player_ideal_friend_op(toc_player_ideal_friend_op data) {
        if (data.friend_op_type == "add") {
            if (m_closeFriendOp.Count == 0) {
                m_closeFriendOp.Clear();
                m_closeFriendOp.AddRange(data.list_info);
            } else {
                for (int j = 0; j < data.list_info.Length; j++) {
                    bool hasData = false;
                    for (int i = 0; i < m_closeFriendOp.Count; i++) {
                        if (data.list_info[j].sponsor_player_id == m_closeFriendOp[i].sponsor_player_id &&
                            data.list_info[j].player_one_id == m_closeFriendOp[i].player_one_id &&
                            data.list_info[j].player_second_id == m_closeFriendOp[i].player_second_id) {
                            m_closeFriendOp[i] = data.list_info[j];
                            hasData = true;
                        }
                    }
                    if (hasData == false) m_closeFriendOp.Add(data.list_info[j]);
                }
            }
        } else if (data.friend_op_type == "delete") {
            for (int i = 0; i < m_closeFriendOp.Count; i++) {
                for (int j = 0; j < data.list_info.Length; j++) {
                    if (data.list_info[j].sponsor_player_id == m_closeFriendOp[i].sponsor_player_id &&
                        data.list_info[j].player_one_id == m_closeFriendOp[i].player_one_id &&
                        data.list_info[j].player_second_id == m_closeFriendOp[i].player_second_id) {
                        m_closeFriendOp.RemoveAt(i);
                        i--;
                        break;
                    }
                }
            }
        }

        GameDispatcher.Dispatch("UI_CLOSE_FRIEND_UPDATE");
        // The rebuild must run before CheckHasCloseFriendOp, which reads m_closefriendData as left
        // by the last rebuild. The returned list itself is not used here.
        GetCloseFriendList();
        RoleData.SetAlertFlag("CloseFriendApply", CheckHasCloseFriendOp(), true);
    }

    /*找出亲密度最高的(包括已经成为亲密人的)*/
    static void FindShowFriend() {
        int maxLevel = 0;
        int maxFriend = -1;
        for (int i = 0; i < m_closeFriend.Count; i++) {
            if (m_closeFriend[i].selected) {
                showFriend = m_closeFriend[i];
                return;
            } else {
                if (maxLevel <= m_closeFriend[i].value) {
                    maxFriend = i;
                    maxLevel = m_closeFriend[i].value;
                }
            }
        }
        if (maxFriend != -1) {
            showFriend = m_closeFriend[maxFriend];
        } else {
            showFriend = null;
        }
    }
    //获得指定id的亲密信息
    public static p_ideal_friend_info GetFriendIdealInfo(long id) {
        for (int i = 0; i < m_closeFriend.Count; i++) {
            if (m_closeFriend[i].player_id == id) {
                return m_closeFriend[i];
            }
        }
        return null;
    }

    //把亲密度操作状态和亲密好友相关联
    public static void SetCloseFriendList() {
        m_closefriendData = new List<CloseFriendData> ();
        for (int i = 0; i < m_closeFriend.Count; i++) {
            CloseFriendData c = new CloseFriendData ();
            c.info = m_closeFriend [i];
            for (int j = 0; j < m_closeFriendOp.Count; j++) {  //如果己方是发申请者 且 某个己方为申请者的态，则己方就不会出现此状态
                if (m_closeFriendOp [j].player_one_id == c.info.player_id || m_closeFriendOp [j].player_second_id == c.info.player_id || m_closeFriendOp [j].sponsor_player_id == c.info.player_id) {
                    if (c.op != null) break;          //某个位置已经出现某个状态时，再有其他关于此好友的状态则略过
                    if (m_closeFriendOp [j].sponsor_player_id != PlayerSystem.roleId)  {
                        if (m_closeFriendOp [j].list_type == 2) {  //对方是解除操作
                            if (m_closeFriendOp [j].stage == 2 || m_closeFriendOp[j].stage == 3 || m_closeFriendOp[j].stage == 5 || m_closeFriendOp[j].stage == 4) { //对方有第二次操做记录 则 这里为空状态
                                c.op = null;
                            } else
                                c.op = m_closeFriendOp[j];
                        } else {
                            if (m_closeFriendOp [j].stage == 2 || m_closeFriendOp[j].stage == 3 || m_closeFriendOp[j].stage == 5) { //对方有第二次操做记录 则 这里为空状态
                                c.op = null;
                            } else
                                c.op = m_closeFriendOp[j];
                        }
                    } else {
                        c.op = m_closeFriendOp[j];
                    }
                }
            }

            m_closefriendData.Add(c);
        }
    }
    //整理好友数据
    public static void CheckAndSortFriendList() {
        for (int i = 0; i < m_closefriendData.Count; i++) {
            if (!m_closefriendData[i].info.is_ideal_friend && m_closefriendData[i].info.value < CREATE_NEED_VALUE) {
                m_closefriendData.RemoveAt(i);
                i--;
            } else if (m_closefriendData[i].info.is_full && !m_closefriendData[i].info.is_ideal_friend) {
                m_closefriendData.RemoveAt(i);
                i--;
            } else {
                m_closefriendData [i].state = CheckStates(m_closefriendData [i]);
            }
        }
        // IsFullCloseFriend counts the raw m_closeFriend list, not the filtered list being sorted
        // here.
        if (IsFullCloseFriend()) {
            for (int i = 0; i < m_closefriendData.Count; i++) {
                if (!m_closefriendData[i].info.is_ideal_friend) {
                    m_closefriendData.RemoveAt(i);
                    i--;
                }
            }
        }
        m_closefriendData.Sort((x, y) => x.state.CompareTo(y.state));
    }
    //根据操作记录获得亲密状态
    public static CloseFriendStates CheckStates(CloseFriendData data) {
        if (data.op == null) {
            if (data.info.value >= CREATE_NEED_VALUE) {
                if (data.info.is_ideal_friend)
                    return CloseFriendStates.CLOSEFRIEND;
                return CloseFriendStates.CANCREATE;
            }
            return CloseFriendStates.NONE;
        }
        if (data.op.list_type == 1) {
            if (data.op.sponsor_player_id == PlayerSystem.roleId) {
                if (data.op.stage == 1)
                    return CloseFriendStates.MYAPPLY;
                return CloseFriendStates.OTHERREFUSE;
            }
            return CloseFriendStates.OTHERAPPLY;
        }
        if (data.op.list_type == 2) {
            if (data.op.sponsor_player_id == PlayerSystem.roleId) {
                if (data.op.stage == 1)
                    return CloseFriendStates.MYDELETE;
                return CloseFriendStates.OTHERREFUSE;
            }
            return CloseFriendStates.OTHERDELETE;
        }
        return CloseFriendStates.NONE;
    }
    //显示所有好友(对方删除 对方申请 对方拒绝 成为好友 己方删除 己方申请 可以创建 无操作)
    public static List<CloseFriendData> GetCloseFriendList() {
        SetCloseFriendList();
        CheckAndSortFriendList();
        return m_closefriendData;
    }
    //获得我已经有的亲密友人
    public static List<CloseFriendData> GetCloseFriendInfoList() {
        // Removing from this list removes from m_closefriendData, so after this call the shared
        // list holds only ideal friends until the next rebuild.
        List<CloseFriendData> friends = GetCloseFriendList();
        for (int i = 0; i < friends.Count; i++) {
            if (!friends [i].info.is_ideal_friend) {
                friends.RemoveAt (i);
                i--;
            }
        }
        return friends;
    }
    //亲密友人总数
    public static int AllCloseFriendNum(int type) {
        // type is 1-based. Example: with 3 configured types and ideal friends whose relation_id
        // values are 1, 1 and 3, the counters become [2, 0, 1] and type 1 returns 2. A relation_id
        // or type outside 1..type count throws ArgumentOutOfRangeException.
        closeFriendType = new List<int> (new int[ConfigManager.GetConfig<ConfigCloseFriendType>().m_dataArr.Length]);
        List<CloseFriendData> friends = GetCloseFriendList();
        for (int i = 0; i < friends.Count; i++) {
            if (friends [i].info.is_ideal_friend) {
                closeFriendType[friends[i].info.relation_id - 1]++;
            }
        }
        return closeFriendType [type - 1];
    }
    //所有关系数量之和
    public static int GetAllCloseNum() {
        // Resets closeFriendType to zeros as a side effect, although the total is counted
        // separately in count.
        closeFriendType = new List<int> (new int[ConfigManager.GetConfig<ConfigCloseFriendType>().m_dataArr.Length]);
        List<CloseFriendData> friends = GetCloseFriendList();
        int count = 0;
        for (int i = 0; i < friends.Count; i++) {
            if (friends [i].info.is_ideal_friend) {
                count++;
            }
        }
        return count;
    }
    //亲密上限数量
    public static int maxCloseFriend(){
        // Cap equals the number of configured types times the per-type limit. Example: 3 types
        // with a limit of 2 give 6.
        return ConfigManager.GetConfig<ConfigCloseFriendType>().m_dataArr.Length * ConfigMisc.GetInt("ideal_friend_same_id_max_number");
    }
    //亲密状态已满
    public static bool IsFullCloseFriend(){
        // Applies the same cap as maxCloseFriend, using closeFriendType.Count for the type count.
        // Example: 6 ideal entries against a cap of 6 returns true.
        int cout = 0;
        closeFriendType = new List<int> (new int[ConfigManager.GetConfig<ConfigCloseFriendType>().m_dataArr.Length]);
        List<p_ideal_friend_info> friend = m_closeFriend;
        for (int i = 0; i < friend.Count; i++) {
            if (friend [i].is_ideal_friend)
                cout++;
        }
        if (cout >= closeFriendType.Count * ConfigMisc.GetInt ("ideal_friend_same_id_max_number"))
            return true;
        else
            return false;
    }
    //是否有亲密操漏未读
    public static bool CheckHasCloseFriendOp() {
        // Reports true if any attached operation was sponsored by another player, or if one of
        // ours has moved past stage 1. Our own still-pending request (stage 1) does not count. It
        // reads whatever the last GetCloseFriendList left behind.
        for (int i = 0; i < m_closefriendData.Count; i++) {
            if (m_closefriendData [i].op != null) {
                if (m_closefriendData [i].op.sponsor_player_id == PlayerSystem.roleId) {
                    if (m_closefriendData [i].op.stage != 1)
                        return true;
                } else
                    return true;
            }
        }
        return false;
    }
    //获得指定id的亲密友人(不是亲密友人则为空)
    public static p_ideal_friend_info GetCloseFriend(long id) {
        // Stops at the first entry with the id. It returns null both when the id is absent and
        // when that entry is not an ideal friend.
        for (int i = 0; i < m_closeFriend.Count; i++) {
            if (m_closeFriend[i].player_id == id) {
                if (m_closeFriend[i].is_ideal_friend)
                    return m_closeFriend[i];
                return null;
            }
        }
        return null;
    }

    #endregion

    //推荐好友列表
    public static bool RequestRcmndList(bool force = false)
    {
        const string RequestKey = "tos_player_friend_rcmnd_list";
        // 10-second throttle under its own key.
        if (force || CheckTimeGap(RequestKey, 10f))
        {
            m_logTime[RequestKey] = Time.time;
            NetLayer.Send(new tos_player_friend_rcmnd_list());
            return true;
        }
        return false;
    }

    #region 获得师徒信息

    /// <summary>
    /// Only records the timestamp and reports whether the 10-second window was open for this key.
    /// </summary>
    public static bool RequestMasterList(bool force = false)
    {
        const string RequestKey = "tos_master_apprentice_info";
        if (force || CheckTimeGap(RequestKey, 10f))
        {
            m_logTime[RequestKey] = Time.time;
            return true;
        }
        return false;
    }

    #endregion

    #region 收徒弟请求
    /// <summary>
    /// Same throttle-only check as RequestMasterList, under its own key.
    /// </summary>
    public static bool RequestMasterApplyList(bool force = false)
    {
        const string RequestKey = "toc_master_apply_master_list";
        if (force || CheckTimeGap(RequestKey, 10f))
        {
            m_logTime[RequestKey] = Time.time;
            return true;
        }
        return false;
    }
    #endregion
    #region 社交
    #region 请求好友生涯信息
    /// <summary>
    /// Same throttle-only check, under its own key.
    /// </summary>
    public static bool RequestMasterGiftData(bool force = false)
    {
        const string RequestKey = "tos_master_master_welfare";
        if (force || CheckTimeGap(RequestKey, 10f))
        {
            m_logTime[RequestKey] = Time.time;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The reply goes to Toc_player_view_career_data, which opens the career panel.
    /// </summary>
    public static void GetViewPlayerById(long id)
    {
        NetLayer.Send(new tos_player_view_career_data() { player_id = id });
    }

    /// <summary>
    /// When id is 0, no request is sent. A reply is assembled locally, with three game-mode
    /// entries, player_id -1 and the given name, and passed straight to
    /// Toc_player_view_career_data. Any other id sends the normal request.
    /// </summary>
    public static void GetViewPlayerById2(long id, string name){
        if (id == 0) {
            toc_player_view_career_data aaa = new toc_player_view_career_data ();
            p_view_career_data[] b = new p_view_career_data[3];
            b [0] = new p_view_career_data ();
            b [0].game_mode_name = "quick_fight";
            b [0].hero_play_time = 10;
            b [0].battle_win_count = 1;
            b [0].battle_count = 8;
            b [0].murder_sum_max_per_game = 0;
            b [0].murder = 0;
            b [0].kill_sum_max_per_game = 0;
            b [0].kill_sum = 0;
            b [0].damage_sum_max_per_game = 0;
            b [0].damage_sum = 0;
            b [0].gold_medal_sum = 0;
            b [0].silver_medal_sum = 0;
            b [0].copper_medal_sum = 0;
            b [0].current_honor = 0;
            b [0].max_honor = 0;
            b [1] = new p_view_career_data ();
            b [1].game_mode_name = "street_fight";
            b [1].hero_play_time = 0;
            b [1].battle_win_count = 0;
            b [1].battle_count = 0;
            b [1].murder_sum_max_per_game = 0;
            b [1].murder = 0;
            b [1].kill_sum_max_per_game = 0;
            b [1].kill_sum = 0;
            b [1].damage_sum_max_per_game = 0;
            b [1].damage_sum = 0;
            b [1].gold_medal_sum = 0;
            b [1].silver_medal_sum = 0;
            b [1].copper_medal_sum = 0;
            b [1].current_honor = 0;
            b [1].max_honor = 0;
            b [2] = new p_view_career_data ();
            b [2].game_mode_name = "ladder_fight";
            b [2].hero_play_time = 0;
            b [2].battle_win_count = 0;
            b [2].battle_count = 0;
            b [2].murder_sum_max_per_game = 0;
            b [2].murder = 0;
            b [2].kill_sum_max_per_game = 0;
            b [2].kill_sum = 0;
            b [2].damage_sum_max_per_game = 0;
            b [2].damage_sum = 0;
            b [2].gold_medal_sum = 0;
            b [2].silver_medal_sum = 0;
            b [2].copper_medal_sum = 0;
            b [2].current_honor = 0;
            b [2].max_honor = 0;
            aaa.view_career_data = b;
            aaa.player_id = -1;
            aaa.name = name;
            aaa.cur_exp = 2100;
            aaa.total_exp = 2200;
            Toc_player_view_career_data (aaa);
        }
        else
            NetLayer.Send(new tos_player_view_career_data() { player_id = id });
    }
    public static void GetViewPlayerByName(string name)
    {
        NetLayer.Send(new tos_player_view_career_data_by_name() { player_name = name });
    }

    /// <summary>
    /// Uses id 0 to mean the id is unknown and falls back to a lookup by name.
    /// </summary>
    public static void GetViewPlayerByUser(long id, string name)
    {
        if (id == 0)
        {
            NetLayer.Send(new tos_player_view_career_data_by_name() { player_name = name });
        }
        else
            NetLayer.Send(new tos_player_view_career_data() { player_id = id });
    }
    #endregion
    #region 申请亲密度
    /// <summary>
    /// Only sends the request. None of the local close-friend lists are changed here.
    /// </summary>
    public static void ApplyCloseFriend(string mynick, string friendnick, long playerid, int relation_id) {
        NetLayer.Send (new tos_player_ideal_friend_apply () {
            my_name = mynick,
            not_my_name = friendnick,
            player_id = playerid,
            relation_id = relation_id
        });
    }
    #endregion
    #region 删除亲密度
    public static void DeleteCloseFriend(long playerid) {
        NetLayer.Send (new tos_player_ideal_friend_delete () {
            player_id = playerid
        });
    }
    #endregion
    #region 检查是否是师徒关系 是否可以申请

    public static bool IsMaster(long roleId)
    {
        return false;
    }

    public static bool IsApprentice(long roleId)
    {
        return false;
    }

    /// <summary>
    /// Returns 1 when IsMaster holds, otherwise 2 when IsApprentice holds, otherwise 0. IsMaster is
    /// checked first.
    /// </summary>
    public static int GetMasterOrApprentice(long roleId)
    {
        if (IsMaster(roleId))
        {
            return 1;
        }
        else if (IsApprentice(roleId))
        {
            return 2;
        }
        return 0;
    }

    #endregion

    #region 好友相关
    /// <summary>
    /// Linear scan of the loaded friend list, so only friends from pages already received are
    /// found.
    /// </summary>
    public static bool IsFriend(long roleId)
    {
        for (int i = 0; i < m_friendList.Count; ++i)
        {
            if (m_friendList[i].player_id == roleId)
            {
                return true;
            }
        }
        return false;
    }

    public static p_friend_data GetFriend(long roleId)
    {
        for (int i = 0; i < m_friendList.Count; ++i)
        {
            if (m_friendList[i].player_id == roleId)
            {
                return m_friendList[i];
            }
        }
        return null;
    }

    public static void AddFriend(long roleId)
    {
        // An id of 0 is never sent. It is only logged.
        if (roleId != 0)
        {
            NetLayer.Send(new tos_player_add_friend() {friend_id = roleId});
        }
        else
        {
            Logger.Log("add_friend 0");
        }
    }

    //专门为推荐列表服务
    public static void AddFriendFunc(long roleId, string name)
    {
        // With no id, the request is sent by name instead.
        if (roleId != 0)
        {
            NetLayer.Send(new tos_player_add_friend() { friend_id = roleId });
        }
        else
        {
            NetLayer.Send(new tos_player_add_friend_by_name() { friend_name = name});
        }
    }

    public static void AddFriend(string name)
    {
        NetLayer.Send(new tos_player_add_friend_by_name() {friend_name = name});
    }

    public static void DelFriend(long roleId)
    {
        NetLayer.Send(new tos_player_del_friend() {friend_id = roleId});
    }
    #endregion
    #region 黑名单相关
    /// <summary>
    /// Scans only the blacklist pages already loaded.
    /// </summary>
    public static bool InBlackList(long roleId)
    {
        for (int i = 0; i < m_blackList.Count; ++i)
        {
            if (m_blackList[i].player_id == roleId)
            {
                return true;
            }
        }
        return false;
    }

    public static void AddBlackList(long roleId)
    {
        // Only sends the request. The local lists change in Toc_player_add_black.
        NetLayer.Send(new tos_player_add_black() {black_id = roleId});
    }

    public static void RemoveBlackList(long roleId)
    {
        NetLayer.Send(new tos_player_del_black() {black_id = roleId});
    }
    #endregion
    #region 举报
    public static void OpenReportPanel(long roleId, string roleName)
    {
        // Arguments are passed in the order name, then id.
        UIManager.PopPanel<PanelReport>(new object[] { roleName, roleId }, true);
    }

    public static void OpenReported(long roleId, string roleName)
    {
    }
    #endregion
    #region get
    /// <summary>
    /// Linear search of m_recentPlayer by player id.
    /// </summary>
    public static bool IsInRecentList(long id)
    {
        for (var i = 0; i < m_recentPlayer.Count; ++i)
        {
            if (m_recentPlayer[i].player_id == id)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    #region asd
    static void Toc_player_friend_rcmnd_list(toc_player_friend_rcmnd_list proto)
    {
        // The whole recommended list is replaced with a copy of the reply.
        m_rcmndList = new List<p_friend_data>(proto.list);
        GameDispatcher.Dispatch("ui_relation_rcmnd_change");
    }

    /// <summary>
    /// Replaces the friend, black and fan lists with the first page of each and stores the totals.
    /// For each list still short of its total, page 2 is requested and isOk is cleared. Example: 45
    /// friends with a page size of 20 arrive as 20, so page 2 is requested. The event fires here
    /// only when all three lists are complete.
    /// </summary>
    static void Toc_player_friend_data(toc_player_friend_data proto)
    {
        isOk = true;
        m_friendList = new List<p_friend_data>(proto.friend_list);
        m_blackList = new List<p_friend_data>(proto.black_list);
        m_fanList = new List<p_friend_data>(proto.fans_list);
        friendCount = proto.total_friends_count;
        applyCount = proto.total_fans_count;
        blackCount = proto.total_black_cnt;
        if (m_friendList.Count < friendCount)
        {
            isOk = false;
            NetLayer.Send(new tos_player_friend_data_by_page(){page = 2});
        }
        if (m_fanList.Count < applyCount)
        {
            isOk = false;
            NetLayer.Send(new tos_player_fans_data_by_page() { page = 2 });
        }
        else
        {
            // When fans are still loading, the alert flag is not set here.
            RoleData.SetAlertFlag("FriendApply", m_fanList.Count, true);
        }
        if (m_blackList.Count < blackCount)
        {
            isOk = false;
            NetLayer.Send(new tos_player_black_data_by_page(){page = 2});
        }
        if (isOk)
            GameDispatcher.Dispatch("ui_relation_data_change");
    }

    static void Toc_player_friend_data_by_page(toc_player_friend_data_by_page proto)
    {
        m_friendList.AddRange(proto.list);
        // The chain stops once page times page size reaches the server count. Example: page size
        // 20 with count 45: page 2 gives 40 < 45, so page 3 is requested; page 3 gives 60 >= 45,
        // so the event is dispatched. The friend, fan and black chains each dispatch on their own,
        // so the event may fire more than once.
        if (proto.page * friendPageSize >= proto.count)
        {
            GameDispatcher.Dispatch("ui_relation_data_change");
        }
        else NetLayer.Send(new tos_player_friend_data_by_page(){page =  proto.page+1});
    }

    static void Toc_player_fans_data_by_page(toc_player_fans_data_by_page proto)
    {
        m_fanList.AddRange(proto.list);
        // Same stop rule as the friend chain, using the fans page size.
        if (proto.page * applyMemberPageSize >= proto.count)
        {
            GameDispatcher.Dispatch("ui_relation_data_change");
        }
        else NetLayer.Send(new tos_player_fans_data_by_page() { page = proto.page + 1 });
    }

    static void Toc_player_black_data_by_page(toc_player_black_data_by_page proto)
    {
        m_blackList.AddRange(proto.list);
        // Same stop rule, using the blacklist page size.
        if (proto.page * blackMemberPageSize >= proto.count)
        { 
            GameDispatcher.Dispatch("ui_relation_data_change");
        }
        else NetLayer.Send(new tos_player_black_data_by_page() { page = proto.page + 1 });
    }

    static void Toc_player_add_black(toc_player_add_black proto)
    {
        // A known friend is moved from the friend list to the blacklist locally. Otherwise both
        // lists are fetched again with force, bypassing the 10-second throttle.
        if (IsFriend(proto.black_id))
        {
            for (int i = 0; i < m_friendList.Count; i++)
            {
                if (m_friendList[i].player_id == proto.black_id)
                {
                    m_blackList.Add(m_friendList[i]);
                    m_friendList.RemoveAt(i);
                }
            }
        }
        else
        {
            RequestFriendList(true);
        }
        GameDispatcher.Dispatch("ui_relation_friend_change");
        GameDispatcher.Dispatch("ui_relation_black_change");
        TipManager.GetInstance().AddTip("Successful");
    }

    static void Toc_player_del_black(toc_player_del_black proto)
    {
        // Removes entries whose id matches the unblocked player.
        for (int i = 0; i < m_blackList.Count; i++)
        {
            if (m_blackList[i].player_id == proto.black_id)
            {
                m_blackList.RemoveAt(i);
            }
        }
        GameDispatcher.Dispatch("ui_relation_black_change");
        TipManager.GetInstance().AddTip("Successfully removed from blacklist");
    }

    static void Toc_player_del_friend(toc_player_del_friend proto)
    {
        // Removes entries whose id matches the deleted friend.
        for (int i = 0; i < m_friendList.Count; i++)
        {
            if (m_friendList[i].player_id == proto.friend_id)
            {
                m_friendList.RemoveAt(i);
            }
        }
        GameDispatcher.Dispatch("ui_relation_friend_change");
    }

    static void Toc_player_friend_msg(toc_player_friend_msg proto)
    {
        // The types are: "add" queues an incoming request; "agree" makes a friend and clears that
        // player from recent players and requests; "ablack" and "del" drop the friend; "update",
        // "login" and "logout" replace the stored entry. "refuse" and unknown types change
        // nothing, though the alert below is still refreshed.
        switch (proto.type)
        {
            case "add":
                m_fanList.Add(proto.friend_data);
                GameDispatcher.Dispatch("ui_relation_apply_change");
                break;
            case "agree":
                // 增加好友
                m_friendList.Add(proto.friend_data);

                // 从最近联系人里移除
                for (int i = 0; i < m_recentPlayer.Count; i++)
                {
                    if (m_recentPlayer[i].player_id == proto.friend_data.player_id)
                    {
                        m_recentPlayer.RemoveAt(i);
                    }
                }
                // 从我的申请里移除
                for (int i = 0; i < m_fanList.Count; i++)
                {
                    if (m_fanList[i].player_id == proto.friend_data.player_id)
                    {
                        m_fanList.RemoveAt(i);
                    }
                }
                GameDispatcher.Dispatch("ui_relation_friend_change");
                GameDispatcher.Dispatch("ui_watch_friend_change");
                break;
            case "refuse":
                
                break;
            case "ablack":
                // 把我从你的好友删除
                var destArr = m_friendList;
                var targetId = proto.friend_data.player_id;

                for (int i = 0; i < destArr.Count; i++)
                {
                    var friData = destArr[i];
                    if (friData.player_id == targetId)
                    {
                        // Removing by reference and then breaking straight away means the loop
                        // never continues over the shifted list.
                        destArr.Remove(friData);
                        break;
                    }
                }

                GameDispatcher.Dispatch("ui_relation_friend_change");
                GameDispatcher.Dispatch("ui_relation_black_change");
                GameDispatcher.Dispatch("ui_watch_friend_change");
                break;
            case "del":
                for (int i = 0; i < m_friendList.Count; i++)
                {
                    if (m_friendList[i].player_id == proto.friend_data.player_id)
                    {
                        m_friendList.RemoveAt(i);
                    }
                }
                GameDispatcher.Dispatch("ui_relation_friend_change");
                break;
            case "update":
            case "login":
            case "logout":
                var frienDatas = m_friendList;
                var id = proto.friend_data.player_id;

                for (int i = 0; i < frienDatas.Count; i++)
                {
                    var friData = frienDatas[i];
                    if (friData.player_id == id)
                    {
                        // Replaced in place, so list order is kept. A player missing from the list
                        // is not added.
                        frienDatas[i] = proto.friend_data;
                        break;
                    }
                }

                Logger.Log(proto.friend_data.name + "####" + proto.friend_data.handle);
                GameDispatcher.Dispatch("ui_relation_friend_change");
                GameDispatcher.Dispatch("ui_watch_friend_change");
                break;
            default:
                break;
        }

        // Runs for every message type, so the request alert always matches the current fan count.
        RoleData.SetAlertFlag("FriendApply", m_fanList.Count, true);
    }

    static void Toc_player_agree_fan(toc_player_agree_fan data)
    {
        // A forced refetch bypasses the throttle to load the new friend. The local removal below
        // updates the request list without waiting for that reply.
        RequestFriendList(true);

        for (int i = 0; i < m_fanList.Count; i++)
        {
            if (m_fanList[i].player_id == data.fan_id)
            {
                m_fanList.RemoveAt(i);
            }
        }

        GameDispatcher.Dispatch("ui_relation_apply_change");
    }

    static void Toc_player_refuse_fan(toc_player_refuse_fan data)
    {
        // Removes the refused request by id, then refreshes the alert count.
        for (int i = 0; i < m_fanList.Count; i++)
        {
            if (m_fanList[i].player_id == data.fan_id)
            {
                m_fanList.RemoveAt(i);
            }
        }
        RoleData.SetAlertFlag("FriendApply", m_fanList.Count, true);
        GameDispatcher.Dispatch("ui_relation_apply_change");
    }

    static void Toc_player_add_friend(toc_player_add_friend data)
    {
        // The invited player is dropped from the recommendations.
        for (int i = 0; i < m_rcmndList.Count; i++)
        {
            if (m_rcmndList[i].player_id == data.friend_id)
            {
                m_rcmndList.RemoveAt(i);
            }
        }
        TipManager.GetInstance().AddTip("Friend invitation sent");
        GameDispatcher.Dispatch("ui_relation_rcmnd_change");
    }

    static void Toc_player_view_career_data(toc_player_view_career_data data)
    {
        // While the recommendation panel is open, the reply is consumed without showing the career
        // panel.
        if (UIManager.IsOpen<PanelMasterRecommend>())
        {
            Logger.Log("师徒推荐中返回玩家信息，不主动打开生涯数据");
            return;
        }
        if (UIManager.IsOpen<PanelChatSmall>()) UIManager.HidePanel<PanelChatSmall>();
        UIManager.PopPanel<PanelCareerInfo>(new object[] { data }, false, null, true);

        // 这里为了区分二级菜单打开的确认界面和聊天界面打开的
        if (DalmelinTools.isOpenCreditFromChatPanel)
        {
            // The flag is cleared before dispatching, so a later opening is not taken as coming
            // from chat.
            DalmelinTools.isOpenCreditFromChatPanel = false;
            GameDispatcher.Dispatch("UI_SHOW_CREDIT");
        }
    }
    #endregion

    /// <summary>
    /// Friend rows count as online when handle is nonzero. state is always false here, so these
    /// rows never show "Fighting".
    /// </summary>
    public static void SetItemRenderBaseInfo(Image imgHead, Image imgSex, Text txtName, Text txtState, p_friend_data vo)
    {
        SetItemRenderBaseInfo(imgHead, imgSex, txtName, txtState, vo.icon, vo.sex, vo.name, vo.handle != 0, false);
    }

    public static void SetItemRenderBaseInfo(Image imgHead, Image imgSex, Text txtName, Text txtState, p_team_player_info vo)
    {
        SetItemRenderBaseInfo(imgHead, imgSex, txtName, txtState, vo.icon, vo.sex, vo.name, vo.online, vo.fight);
    }

    /// <summary>
    /// Passes null for the state text, so no state line is written.
    /// </summary>
    public static void SetItemRenderBaseInfo(Image imgHead, Image imgSex, Text txtName, int icon, int sex, string name)
    {
        SetItemRenderBaseInfo(imgHead, imgSex, txtName, null, icon, sex, name, false, false);
    }

    /// <summary>
    /// When the icon sprite cannot be loaded, the head image is disabled, but SetNativeSize still
    /// runs. Sex 0 selects the male sprite and every other value the female one. The state text is
    /// "Offline" when not online, otherwise "Fighting" or "Online" depending on state.
    /// </summary>
    private static void SetItemRenderBaseInfo(Image imgHead, Image imgSex, Text txtName, Text txtState, int icon, int sex, string name, bool onLine, bool state)
    {
        var headSprite = ResourceManager.LoadRoleIcon(icon);
        imgHead.enabled = (headSprite != null);
        if (headSprite != null) imgHead.SetSprite(headSprite);
        imgHead.SetNativeSize();
        var sexSpirte = ResourceManager.LoadSprite("Common2", (sex == 0) ? "sexMale" : "sexFemale");
        imgSex.SetSprite(sexSpirte);
        txtName.text = name;
        if (txtState != null)
        {
            if (!onLine)
            {
                txtState.text = "Offline";
            }
            else
            {
                txtState.text = state ? "Fighting" : "Online";
            }
        }
    }

    public static void ClearNewFocusList()
    {
        RoleData.SetAlertFlag("NewRelation", 0, true);
    }

    /// <summary>
    /// Returns true for a key never stamped, or when at least gap seconds have passed. With the
    /// default gap of 0, any stamped key passes. Time.time is scaled game time, so the window does
    /// not elapse while timeScale is 0.
    /// </summary>
    static bool CheckTimeGap(string cmdKey, float gap = 0)
    {
        if (!m_logTime.ContainsKey(cmdKey))
            return true;

        return (Time.time - m_logTime[cmdKey] >= gap);
    }
    /// <summary>
    /// A zero handle means offline and wins over the fight flag.
    /// </summary>
    public static FRIEND_STATE GetState(p_friend_data data)
    {
        var state = FRIEND_STATE.OFFLINE;
        if (data.handle == 0)
            state = FRIEND_STATE.OFFLINE;
        else if (data.fight)
            state = FRIEND_STATE.INFIGHT;
        else
            state = FRIEND_STATE.ONLINE;

        return state;
    }

    // 好友状态
    public enum CloseFriendStates{
        OTHERDELETE,
        OTHERAPPLY,
        OTHERREFUSE,
        CLOSEFRIEND,
        MYDELETE,
        MYAPPLY,
        CANCREATE,
        NONE,
    }
    /// <summary>
    /// One relation, at most one chosen operation, and the state derived from both by CheckStates.
    /// </summary>
    public class CloseFriendData{
        public p_ideal_friend_info info;
        public ideal_friend_op_info op;
        public CloseFriendStates state;
    }
    /// <summary>
    /// Replaced by SetCloseFriendList and then filtered in place. Its contents reflect the last
    /// GetCloseFriendList call.
    /// </summary>
    public static List<CloseFriendData> m_closefriendData = new List<CloseFriendData>();
    public static int MAX_IDEAL_VALUE = ConfigMisc.GetInt("ideal_friend_max_value");
    /// <summary>
    /// Read once, when the class is initialized. CheckAndSortFriendList and CheckStates compare
    /// relation values against this threshold.
    /// </summary>
    public static int CREATE_NEED_VALUE = ConfigMisc.GetInt("ideal_friend_create_value");


    /// <summary>
    /// 在聊天界面若要和某人通信，可以使用该接口
    /// </summary>
    public static void ChatToSomeone(long player_id, string name, int sex, int level, int headIcon, BasePanel parentPanel = null)
    {
        // A zero id is rejected with an error log and no panel is opened.
        if (0 == player_id)
        {
            Logger.Error("ChatToSomeone, but the player_id is 0");
            return;
        }

        // Friendship is judged from the loaded friend list, and the target is always marked
        // online.
        bool isFriend = FriendModel.IsFriend(player_id);
        졶.젘 pcd = new 졶.젘();
        pcd.m_iPlayerId = player_id;
        pcd.m_strName = name;
        pcd.m_iSex = sex;
        pcd.m_iLevel = level;
        pcd.m_bOnline = true;
        pcd.m_isFriend = isFriend;
        pcd.m_iHead = headIcon;
        ChatMsgTips chatTips = new ChatMsgTips();
        chatTips.m_rcd = pcd;
        chatTips.m_eChannel = CHAT_CHANNEL.CC_PRIVATE;

        object[] args = { chatTips };
        // Opens the small chat panel on the private channel for this record.
        UIManager.PopChatPanel<PanelChatSmall>(args, false, parentPanel);
    }
    #endregion

    #region facebook好友
    static void Toc_player_social_friends_info(toc_player_social_friends_info proto)
    {
        // Matching dictionary entries are updated in place by plat_uid. Server entries with no
        // matching uid are ignored.
        var fbDicts = SdkManager.CurrentSdk.SdkFriendDataList;
        foreach (var item in proto.list)
        {
            if (fbDicts.ContainsKey(item.plat_uid))
            {
                var vo = fbDicts[item.plat_uid];
                vo.honor = item.honor;
                vo.roleName = item.name;
                vo.pid = item.pid;
                vo.level = item.level;
                vo.icon = item.icon;
            }
        }

        // Built from every dictionary value, including ones this reply did not update, and ordered
        // by honor from high to low. OrderByDescending is stable, so ties keep the dictionary's
        // enumeration order.
        m_fbFriendList = fbDicts.Values.OrderByDescending(a => a.honor).ToList();
        GameDispatcher.Dispatch("ui_show_fb_friends");
    }
    #endregion
}
