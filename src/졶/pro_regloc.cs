/*
 * Holds helper records, a connection-outcome enum and a run of factory methods nested in 점. Each
 * factory takes no arguments and returns a fresh toc_* message typed as toc_base, so a caller can
 * fill any of them through toc_base.Load. The enum lists each outcome once under a descriptive
 * name and again under aliases that share its value. ConnectContext keeps the Socket returned by a
 * single call.
 */
using System;
using System.Reflection;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace 졶
{
    internal static partial class 점
    {
        private partial class MethodHandler
        {
            /// <summary>
            /// Holds a reflected method and the object it belongs to; MethodInfo.Invoke takes a
            /// null target when the method is static.
            /// </summary>
            public MethodInfo method;

            public object target;
        }

        /// <summary>
        /// A member without an initializer takes the previous member's value plus one. So Success
        /// through Unknown are 0 to 12, userInvalid, coming after 졺졢 = Unknown, becomes 13, and the
        /// three nego entries become 14, 15 and 16.
        /// </summary>
        public enum ConnectErrorType
        {
            Success,
            AddressInvalid,
            DnsResolveFailed,
            SocketCreateFailed,
            ConnectTimeout,
            ConnectRefused,
            ConnectFailed,
            HostUnreachable,
            NetworkUnreachable,
            SendFailed,
            ReceiveFailed,
            RemoteClosed,
            Unknown,
            // The same outcomes under the names the connection code uses.
            졺젴 = Success,
            졺젉 = SocketCreateFailed,
            졺졷 = ConnectTimeout,
            졺젞 = ReceiveFailed,
            /// <summary>
            /// 졺젞 and 졺졆 both equal ReceiveFailed, and 졺졡 and 졺졌 both equal SendFailed, so code
            /// that compares values cannot tell such names apart.
            /// </summary>
            졺졆 = ReceiveFailed,
            졺젙 = ConnectRefused,
            졺졡 = SendFailed,
            졺졌 = SendFailed,
            졺젡 = RemoteClosed,
            졺젹 = HostUnreachable,
            졺졼 = ConnectFailed,
            /// <summary>
            /// Because several names share one value, ToString on that value may return any of
            /// them, and a switch cannot have case labels for two names with the same value.
            /// </summary>
            졺졂 = Unknown,
            졺졢 = Unknown,
            // The login refusals Driver's reconnect checks for, and the names the hall's error tip uses.
            userInvalid,
            negoKeyTimeout,
            negoKeyFailed,
            negoKeyMismatch,
            /// <summary>
            /// These two have explicit values and add no new numbers: CreatSocket equals
            /// SocketCreateFailed (3) and ConnectServer equals ConnectTimeout (4).
            /// </summary>
            CreatSocket = SocketCreateFailed,
            ConnectServer = ConnectTimeout
        }

        private partial class ErrorCallback
        {
            /// <summary>
            /// Pairs a name and a sid with a handler that takes toc_player_err_msg, the message
            /// that carries proto_type, proto_key, err_msg and err_code.
            /// </summary>
            public string name;

            public uint sid;

            public Action<toc_player_err_msg> callback;
        }

        private partial class MessageTime
        {
            /// <summary>
            /// id is an int like toc_base.Id, and time is a long, wide enough for millisecond or
            /// tick counts that would overflow an int.
            /// </summary>
            public int id;

            public long time;
        }

        private sealed partial class ConnectContext
        {
            /// <summary>
            /// This is null until Connect runs, and each Connect call replaces it with whatever 점.졶
            /// returns.
            /// </summary>
            public Socket socket;

            public void Connect()
            {
                // The two 점 fields and true are passed through unchanged; Connect adds no checks
                // and catches nothing, so any exception from the call reaches Connect's caller.
                this.socket = global::졶.점.졶(global::졶.점.젲젳, global::졶.점.젲젫, true);
            }
        }

        /// <summary>
        /// Each factory builds a new object on every call, so no message instance is reused between
        /// decodes.
        /// </summary>
        private static toc_base CreateCorpsDonateInfo()
        {
            return new toc_corps_donate_info();
        }

        private static toc_base CreateCorpsEnterMall()
        {
            return new toc_corps_enter_mall();
        }

        private static toc_base CreateCorpsBuyMallBox()
        {
            return new toc_corps_buymallbox();
        }

        private static toc_base CreateCorpsMallBid()
        {
            return new toc_corps_mallbid();
        }

        private static toc_base CreateCorpsMissionData()
        {
            return new toc_corps_mission_data();
        }

        private static toc_base CreateCorpsNotifyMission()
        {
            return new toc_corps_notify_mission();
        }

        private static toc_base CreateCorpsGetActivenessReward()
        {
            return new toc_corps_get_activeness_reward();
        }

        /// <summary>
        /// None of these factories take arguments, so each one can be stored as a
        /// Func&lt;toc_base&gt;.
        /// </summary>
        private static toc_base CreateCorpsOpenInstance()
        {
            return new toc_corps_open_instance();
        }

        private static toc_base CreateCorpsRecmdList()
        {
            return new toc_corps_recmd_list();
        }

        private static toc_base CreateCorpsGetHurtList()
        {
            return new toc_corps_get_hurt_list();
        }

        private static toc_base CreateCorpsUpgradeMaxMember()
        {
            return new toc_corps_upgrade_max_member();
        }

        /// <summary>
        /// The corps team factories build toc_corps_team_* types, which are separate from the
        /// toc_team_* types further down; CreateCorpsTeamCreate and CreateTeamCreate are not
        /// interchangeable.
        /// </summary>
        private static toc_base CreateCorpsTeamCreate()
        {
            return new toc_corps_team_create();
        }

        private static toc_base CreateCorpsTeamInfo()
        {
            return new toc_corps_team_info();
        }

        private static toc_base CreateCorpsTeamInvite()
        {
            return new toc_corps_team_invite();
        }

        private static toc_base CreateCorpsTeamInviteInfo()
        {
            return new toc_corps_team_invite_info();
        }

        private static toc_base CreateCorpsTeamAccept()
        {
            return new toc_corps_team_accept();
        }

        private static toc_base CreateCorpsTeamKick()
        {
            return new toc_corps_team_kick();
        }

        private static toc_base CreateCorpsTeamLeave()
        {
            return new toc_corps_team_leave();
        }

        private static toc_base CreateCorpsTeamReady()
        {
            return new toc_corps_team_ready();
        }

        /// <summary>
        /// The method name and the type name differ here: the type is toc_corps_team_be_acceptd.
        /// </summary>
        private static toc_base CreateCorpsTeamBeAccepted()
        {
            return new toc_corps_team_be_acceptd();
        }

        private static toc_base CreateCorpsShopInfo()
        {
            return new toc_corps_shop_info();
        }

        private static toc_base CreateCorpsShopBuy()
        {
            return new toc_corps_shop_buy();
        }

        private static toc_base CreateCorpsShopRefresh()
        {
            return new toc_corps_shop_refresh();
        }

        private static toc_base CreateCorpsGetPrepareList()
        {
            return new toc_corps_get_prepare_list();
        }

        private static toc_base CreateCorpsTeamLeaderName()
        {
            return new toc_corps_team_leader_name();
        }

        private static toc_base CreateCorpsTeamMemberList()
        {
            return new toc_corps_team_member_list();
        }

        private static toc_base CreateCorpsTeamApplyList()
        {
            return new toc_corps_team_apply_list();
        }

        /// <summary>
        /// Returns toc_corps_match_info, a different type from the toc_corpsmatch_match_info built
        /// by CreateCorpsmatchMatchInfo; the underscore separates the two families.
        /// </summary>
        private static toc_base CreateCorpsMatchInfo()
        {
            return new toc_corps_match_info();
        }

        /// <summary>
        /// toc_corps_match_stage here and toc_corpsmatch_stage from CreateCorpsmatchStage are
        /// distinct types, so choosing the wrong factory decodes with the wrong Load.
        /// </summary>
        private static toc_base CreateCorpsMatchStage()
        {
            return new toc_corps_match_stage();
        }

        private static toc_base CreateCorpsChangeName()
        {
            return new toc_corps_change_name();
        }

        /// <summary>
        /// From here through CreateCorpsmatchTop16, every factory builds a toc_corpsmatch_* type.
        /// </summary>
        private static toc_base CreateCorpsmatchScoreInfo()
        {
            return new toc_corpsmatch_score_info();
        }

        private static toc_base CreateCorpsmatchStage()
        {
            return new toc_corpsmatch_stage();
        }

        private static toc_base CreateCorpsmatchGroupScore()
        {
            return new toc_corpsmatch_group_score();
        }

        private static toc_base CreateCorpsmatchIsRegistered()
        {
            return new toc_corpsmatch_is_registered();
        }

        private static toc_base CreateCorpsmatchRegisterNum()
        {
            return new toc_corpsmatch_register_num();
        }

        private static toc_base CreateCorpsmatchTimeline()
        {
            return new toc_corpsmatch_timeline();
        }

        private static toc_base CreateCorpsmatchVote()
        {
            return new toc_corpsmatch_vote();
        }

        private static toc_base CreateCorpsmatchVoteResult()
        {
            return new toc_corpsmatch_vote_result();
        }

        /// <summary>
        /// The method says MatchTable, but the type is toc_corpsmatch_matchtable, with no
        /// underscore before table.
        /// </summary>
        private static toc_base CreateCorpsmatchMatchTable()
        {
            return new toc_corpsmatch_matchtable();
        }

        private static toc_base CreateCorpsmatchLastResult()
        {
            return new toc_corpsmatch_last_result();
        }

        private static toc_base CreateCorpsmatchMatchInfo()
        {
            return new toc_corpsmatch_match_info();
        }

        private static toc_base CreateCorpsmatchRoom()
        {
            return new toc_corpsmatch_room();
        }

        private static toc_base CreateCorpsmatchRecord()
        {
            return new toc_corpsmatch_record();
        }

        private static toc_base CreateCorpsmatchLastRecord()
        {
            return new toc_corpsmatch_last_record();
        }

        private static toc_base CreateCorpsmatchMatchList()
        {
            return new toc_corpsmatch_match_list();
        }

        private static toc_base CreateCorpsmatchResult()
        {
            return new toc_corpsmatch_result();
        }

        private static toc_base CreateCorpsmatchFull()
        {
            return new toc_corpsmatch_full();
        }

        private static toc_base CreateCorpsmatchTop16()
        {
            return new toc_corpsmatch_top16();
        }

        /// <summary>
        /// The two record factories build the history list and the message, two separate
        /// toc_record_* types.
        /// </summary>
        private static toc_base CreateRecordHistoryList()
        {
            return new toc_record_history_list();
        }

        private static toc_base CreateRecordMessage()
        {
            return new toc_record_message();
        }

        /// <summary>
        /// From CreateTeamInfo through CreateTeamMemberList, each factory builds a toc_team_* type
        /// from the plain team family, apart from the corps team family.
        /// </summary>
        private static toc_base CreateTeamInfo()
        {
            return new toc_team_info();
        }

        private static toc_base CreateTeamState()
        {
            return new toc_team_state();
        }

        private static toc_base CreateTeamCreate()
        {
            return new toc_team_create();
        }

        private static toc_base CreateTeamInvite()
        {
            return new toc_team_invite();
        }

        private static toc_base CreateTeamApply()
        {
            return new toc_team_apply();
        }

        private static toc_base CreateTeamKick()
        {
            return new toc_team_kick();
        }

        private static toc_base CreateTeamChat()
        {
            return new toc_team_chat();
        }

        private static toc_base CreateTeamLeave()
        {
            return new toc_team_leave();
        }

        private static toc_base CreateTeamLastFightList()
        {
            return new toc_team_last_fight_list();
        }

        private static toc_base CreateTeamGameLimit()
        {
            return new toc_team_game_limit();
        }

        private static toc_base CreateTeamList()
        {
            return new toc_team_list();
        }

        private static toc_base CreateTeamNewRecruit()
        {
            return new toc_team_new_recruit();
        }

        private static toc_base CreateTeamRecruitList()
        {
            return new toc_team_recruit_list();
        }

        private static toc_base CreateTeamJoin()
        {
            return new toc_team_join();
        }

        /// <summary>
        /// Builds toc_team_member_list; CreateCorpsTeamMemberList builds the separate type
        /// toc_corps_team_member_list.
        /// </summary>
        private static toc_base CreateTeamMemberList()
        {
            return new toc_team_member_list();
        }

        /// <summary>
        /// The master factories up to CreateMasterUpdateInfo each build a toc_master_* type.
        /// </summary>
        private static toc_base CreateMasterAgreeMaster()
        {
            return new toc_master_agree_master();
        }

        private static toc_base CreateMasterAgreeApprentice()
        {
            return new toc_master_agree_apprentice();
        }

        private static toc_base CreateMasterList()
        {
            return new toc_master_list();
        }

        private static toc_base CreateMasterApplyList()
        {
            return new toc_master_apply_list();
        }

        private static toc_base CreateMasterApplyInfo()
        {
            return new toc_master_apply_info();
        }

        private static toc_base CreateMasterRecomMasterList()
        {
            return new toc_master_recom_master_list();
        }

        private static toc_base CreateMasterRecomApprenticeList()
        {
            return new toc_master_recom_apprentice_list();
        }

        private static toc_base CreateMasterInfo()
        {
            return new toc_master_info();
        }

        private static toc_base CreateMasterUpdateInfo()
        {
            return new toc_master_update_info();
        }

        /// <summary>
        /// The video factories close the run: a history list and a data message, both toc_video_*
        /// types.
        /// </summary>
        private static toc_base CreateVideoHistoryList()
        {
            return new toc_video_history_list();
        }

        /// <summary>
        /// Only calls the parameterless constructor; no data is read here.
        /// </summary>
        private static toc_base CreateVideoData()
        {
            return new toc_video_data();
        }
    }
}
