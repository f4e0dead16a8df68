/*
 * Static hub for team state and team network messages. It holds the current team, the team list
 * page and the recruit list; their setters dispatch ui_team_info_change, ui_team_list and
 * ui_team_recruit_list, which the panels listen to. The send methods build tos_ protos and pass
 * them to NetClient.Send. Most Toc_ methods take a server proto, update state and open or hide
 * panels, skipping UI work during battle. Two client-side throttles apply: a per-player invite
 * cooldown and a per-message request interval.
 */
using System.Collections.Generic;
using UnityEngine;

static public class TeamModel
{
    /// <summary>
    /// Maps player id to the realtimeSinceStartup of the last invite that was actually sent to that
    /// player.
    /// </summary>
    public static Dictionary<long, float> m_invitePlayerTime = new Dictionary<long, float>();
    /// <summary>
    /// Maps message name to the Time.time of its last request; Time.time is scaled game time,
    /// unlike the realtimeSinceStartup used by the other cooldowns.
    /// </summary>
    static Dictionary<string, float> lastReqTimeDict = new Dictionary<string, float>();

    #region 获取数据
    /// <summary>
    /// Starts as an empty array so readers do not need a null check before the first reply.
    /// </summary>
    static p_team_player_info[] team_last_fight_list = new p_team_player_info[0];

    static toc_team_info m_toc_team_info;
    internal static toc_team_info TeamInfo
    {
        get { return m_toc_team_info; }
        set
        {
            m_toc_team_info = value;
            // Dispatches on every assignment, including null and an unchanged value.
            GameDispatcher.Dispatch("ui_team_info_change");
        }
    }
    static internal bool HasTeam
    {
        get { return m_toc_team_info != null; }
    }

    /// <summary>
    /// Whether the player is in a team.
    /// </summary>
    public static bool EnteredTeam()
    {
        return HasTeam;
    }

    /// <summary>
    /// The team the player is in; null when none.
    /// </summary>
    internal static toc_team_info GetCurrentTeam()
    {
        return m_toc_team_info;
    }

    static internal p_team_player_info[] LastFightPlayerList
    {
        get { return team_last_fight_list; }
    }

    static toc_team_list m_teamList;
    static internal toc_team_list TeamList
    {
        get { return m_teamList; }
        set
        {
            m_teamList = value;
            GameDispatcher.Dispatch("ui_team_list");
        }
    }

    static List<p_recruit> m_recruitList;
    static internal List<p_recruit> RecruitList
    {
        get { return m_recruitList; }
        set
        {
            m_recruitList = value;
            GameDispatcher.Dispatch("ui_team_recruit_list");
        }
    }
    #endregion

    public static bool getIsSelfCaptain()
    {
        // The HasTeam check comes first, so with no team the leader field is never read and the
        // result is false.
        if (HasTeam && m_toc_team_info.leader == PlayerSystem.roleId)
            return true;
        return false;
    }

    public static bool getIsTeamPublic()
    {
        if (HasTeam && m_toc_team_info.open)
            return true;
        return false;
    }



    #region 响应

    static void Toc_team_info(toc_team_info proto)
    {
        // State is updated before the battle check, so team info stays current in battle; only the
        // logging is skipped.
        TeamInfo = proto;

        if (UIManager.IsBattle())
        {
            return;
        }
        TeamDefine.log("Toc_team_info");
        TeamDefine.log(string.Format("open={0}", proto.open));
    }

    static void Toc_team_invite(toc_team_invite proto)
    {
        if (UIManager.IsBattle())
        {
            return;
        }
        PanelInviteTip.show(proto);
    }

    static void Toc_team_kick(toc_team_kick proto)
    {
        TeamInfo = null;

        if (UIManager.IsBattle())
        {
            return;
        }
        if (UIManager.IsOpen<PanelTeam>())//关闭队伍（如有）
        {
            UIManager.HidePanel<PanelTeam>();
        }

        if (UIManager.IsOpen<PanelMatchingTips>())
        {
            UIManager.HidePanel<PanelMatchingTips>();
        }

        TipsManager.Instance.ShowTips("You are kicked from the team");
    }

    static void Toc_team_leave(toc_team_leave proto)
    {
        // Leave messages about other players are ignored; only the player's own leave clears the
        // team, and ui_team_leave fires after the setter's ui_team_info_change.
        if (proto.player_id == PlayerSystem.roleId)
        {
            TeamInfo = null;
            GameDispatcher.Dispatch("ui_team_leave");

            if (UIManager.IsOpen<PanelMatchingTips>())
            {
                UIManager.HidePanel<PanelMatchingTips>();
            }
        }
    }

    static void Toc_team_last_fight_list(toc_team_last_fight_list data)
    {
        team_last_fight_list = data.list;
    }


    static void Toc_team_state(toc_team_state data)//状态提示
    {
        // State 1 shows the matching tips panel on the chat layer and any other state hides it;
        // with a team the leader id is passed as a parameter, and without one no parameters are
        // passed.
        if (data.state == 1)
        {
            if (HasTeam)
            {
                if (UIManager.IsOpen<PanelRaise>())//自己发起,开启匹配中
                {
                    var panel = UIManager.PopPanel<PanelMatchingTips>(new object[] { TeamInfo.leader }, false, null, false, LayerType.Chat);
                    // Only when PanelRaise is open is the tips panel marked to survive scene
                    // loads; the teammate branch pops the same panel without this flag.
                    panel.DontDestroyOnLoad = true;

                }
                else//队友发起,开启匹配中
                {
                    UIManager.PopPanel<PanelMatchingTips>(new object[] { TeamInfo.leader }, false, null, false, LayerType.Chat);
                }
            }
            else
            {
                UIManager.PopPanel<PanelMatchingTips>(null, false, null, false, LayerType.Chat);
            }
        }
        else
        {
            if (UIManager.IsOpen<PanelMatchingTips>())
            {
                UIManager.HidePanel<PanelMatchingTips>();
            }
        }
    }

    #endregion

    #region 发送

    public static void InvitePlayers(long[] playerIds, int inviteType)
    {
        List<long> playerIdList = new List<long>(playerIds.Length);
        if (playerIds != null && playerIds.Length > 0)
        {
            for (int i = 0; i < playerIds.Length; i++)
            {
                // Each player has their own cooldown. With CD_INVITE at 10, a player invited at
                // 100.0 is skipped at 105.0, but included at 110.5 and their time is reset. A
                // player never invited before is always included.
                if (m_invitePlayerTime.ContainsKey(playerIds[i]))
                {
                    if (Time.realtimeSinceStartup - m_invitePlayerTime[playerIds[i]] > TeamDefine.CD_INVITE)
                    {
                        playerIdList.Add(playerIds[i]);
                        m_invitePlayerTime[playerIds[i]] = Time.realtimeSinceStartup;
                    }
                }
                else
                {
                    playerIdList.Add(playerIds[i]);
                    m_invitePlayerTime[playerIds[i]] = Time.realtimeSinceStartup;
                }
            }
        }

        // The tip appears only when every given id was filtered out; an empty input array still
        // sends a proto with an empty list.
        if (playerIdList.Count == 0 && playerIds.Length > 0)
        {
            TipsManager.Instance.ShowTips("Can’t repeatedly invite the same player. Try later");
            return;
        }

        tos_team_invite proto = new tos_team_invite();
        proto.invite_type = inviteType;
        proto.player_id_list = playerIdList.ToArray();
        NetClient.Send(proto);

    }

    public static void InvitePlayer(long playerId)
    {
        List<long> ids = new List<long>();
        ids.Add(playerId);
        if (ids.Count > 0)
        {
            // The name "invite" maps to InviteType.Friend.
            InvitePlayers(ids.ToArray(), (int)TeamModel.GetInviteType("invite"));
        }
    }

    public static void AcceptInvite(int teamId)
    {
        tos_team_accept_invite proto = new tos_team_accept_invite();
        proto.team_id = teamId;
        NetClient.Send(proto);
    }

    public static bool RequestRecentFightPlayerList()
    {
        string msgName = "tos_team_last_fight_list";
        // Sends at most once per 10 seconds of Time.time, and returns false when throttled so the
        // caller knows nothing was sent.
        if (IsPassTime(msgName, 10) == true)
        {
            lastReqTimeDict[msgName] = Time.time;
            tos_team_last_fight_list proto = new tos_team_last_fight_list();
            NetClient.Send(proto);
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void LeaveTeam()
    {
        if (HasTeam)
        {
            tos_team_leave proto = new tos_team_leave();
            proto.msg = "";
            NetClient.Send(proto);
            // Clears the field directly instead of going through the TeamInfo setter, so no
            // ui_team_info_change is dispatched here.
            m_toc_team_info = null;
        }
    }

    public static void KickPlayer(long playerId)
    {
        tos_team_kick proto = new tos_team_kick();
        proto.player_id = playerId;
        NetClient.Send(proto);
    }

    #endregion

    #region 接受

    #region 已迁移进队伍大厅

    static bool IsPassTime(string msgName, float time = 0f)
    {
        // The first request under a name always passes; with the default time of 0, every later
        // request passes too.
        if (!lastReqTimeDict.ContainsKey(msgName) || Time.time - lastReqTimeDict[msgName] >= time)
            return true;
        return false;
    }
    #endregion

    #region 邀请方式
    public static string GetInviteTypeName(InviteType inviteType)
    {
        switch (inviteType)
        {
            case InviteType.Friend:
                return "Friend invitation";
            case InviteType.Recent:
                return "Latest battle companions";
            case InviteType.Newer:
                return "New invitation";
            case InviteType.NearBy:
                return "Nearby invitation";
            case InviteType.TeamApply:
                return "Application";
            default:
                return "Invite";
        }
    }
    public static InviteType GetInviteType(string typeName)
    {
        if (typeName == "invite")
            return InviteType.Friend;
        if (typeName == "recent")
            return InviteType.Recent;
        if (typeName == "newer")
            return InviteType.Newer;
        if (typeName == "nearby")
            return InviteType.NearBy;
        // Unknown names give InviteType.None, which GetInviteTypeName shows as the default
        // "Invite".
        return InviteType.None;
    }
    #endregion

    public static void send_team_create(string teamName, bool _pub, byte _verify_join, int _verify_range)//创建队伍
    {
        TeamDefine.log("send_team_create");
        tos_team_create proto = new tos_team_create();
        proto.name = teamName;
        proto.verify_join = _verify_join;
        proto.verify_range = _verify_range;
        proto.open = _pub;

        NetClient.Send(proto);
    }

    static void Toc_team_create(toc_team_create proto)
    {
        TeamDefine.log("Toc_team_create " + proto.team_id);
        // After a successful create, page 1 is requested, resetting the list to the first page.
        send_team_list(1);//创建成功获取一次当前队伍列表信息
        
        UIManager.HidePanel<PanelCreateTeam>();
        TipsManager.Instance.ShowTips("Team successfully created ");
    }


    public static void send_team_list(int _page)//队伍列表
    {
        tos_team_list proto = new tos_team_list();
        proto.page = _page;

        NetClient.Send(proto);
    }

    static void Toc_team_list(toc_team_list proto)
    {
        TeamList = proto;
    }



    public static void send_team_recruit(byte msgId)//招募新队员
    {
        tos_team_new_recruit proto = new tos_team_new_recruit();
        // words carries the recruit config line id, not text; TeamRecruitMsgItemRender passes
        // ConfigTeamRecruitLine.ID cast to byte.
        proto.words = msgId;

        NetClient.Send(proto);
    }

    static void Toc_team_new_recruit(toc_team_new_recruit proto)//招募消息推送
    {
        TeamDefine.log("Toc_team_new_recruit  recruit.words="+ proto.recruit.words);
        // The event fires before the message is appended, and Add on the list does not trigger the
        // RecruitList setter, so no ui_team_recruit_list follows.
        GameDispatcher.Dispatch("ui_team_new_recruit", proto.recruit);

        // Until the first recruit list reply sets RecruitList, pushed messages are only dispatched
        // and not stored.
        if (RecruitList != null)
        {
            RecruitList.Add(proto.recruit);
        }
    }


    public static void send_team_recruit_list()//招募消息列表
    {
        tos_team_recruit_list proto = new tos_team_recruit_list();
        NetClient.Send(proto);
    }

    static void Toc_team_recruit_list( toc_team_recruit_list proto)
    {
        TeamDefine.log("Toc_team_recruit_list  Length=" + proto.recruits.Length);
        // The list is copied from the proto array so that later Add calls do not touch the proto.
        List<p_recruit> list = new List<p_recruit>(proto.recruits);
        RecruitList = list;
    }


    public static void send_team_enter_hall()
    {
        tos_team_enter_hall proto = new tos_team_enter_hall();
        NetClient.Send(proto);
    }

    public static void send_team_leave_hall()
    {
        tos_team_leave_hall proto = new tos_team_leave_hall();
        NetClient.Send(proto);
    }

    public static void send_team_member_list(int id)
    {
        tos_team_member_list proto = new tos_team_member_list();
        proto.team_id = id;
        NetClient.Send(proto);
    }

    public static void send_team_apply(int teamId)
    {
        tos_team_apply proto = new tos_team_apply();
        proto.team_id = teamId;
        NetClient.Send(proto);
    }

    static void Toc_team_apply(toc_team_apply proto)
    {
        if (UIManager.IsBattle())
        {
            return;
        }
        // Applications use the same tip panel as invites.
        PanelInviteTip.show(proto);
    }

    public static void send_team_accept_apply(long playerId)
    {
        tos_team_accept_apply proto = new tos_team_accept_apply();
        proto.player_id = playerId;
        NetClient.Send(proto);
    }

    public static void send_team_change_info(string _name, bool _open, byte _verify_join, int _verify_range)
    {
        tos_team_change_info proto = new tos_team_change_info();
        proto.name = _name;
        proto.open = _open;
        proto.verify_join = _verify_join;
        proto.verify_range = _verify_range;
        NetClient.Send(proto);
    }

    static void Toc_team_join(toc_team_join proto)
    {
        
        // Only shows a tip; TeamInfo is not changed here.
        TipsManager.Instance.ShowTips("Team successfully joined");
    }
    #endregion
}
