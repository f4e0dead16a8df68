/*
 * Holds the client-side state of one battle in a singleton. Static Toc_ handlers receive server
 * messages and forward them to Instance. InitState builds the SBattleState and SBattleInfo from
 * the game-info message, then adds every player and spectator. Join, leave and state updates
 * change those objects in place, and the vote-kick handlers track one running vote on the shared
 * fields. Release drops the references, so the accessors that read _battle_info or
 * _campKillNumRankDic need InitState to have run first.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Lanratix;
using DG.Tweening;
using UnityEngine.SceneManagement;
namespace Lanratix
{
    public class FightManager: Singleton<FightManager>
    {
        #region PRIVATE_FIELD
        private SBattleState _battle_state;
        private SBattleInfo _battle_info;
        /// <summary>
        /// Release resets this to -1.
        /// </summary>
        public int fight_role;
        public bool bag_selected = false;
        public bool pre_bag_selected = false;
        private int[] _select_zombie;
        private int _mvp;
        private int _goldACE;
        private int _silverACE;
        private List<p_role_fight_result_info> _arrTopPlayers;
        private bool _canVoteKick = false;
        public bool hasBlockVotePanel = false;
        private toc_fight_begin_vote_kick _VoteKickInfo;
        /// <summary>
        /// Length of a vote-kick countdown, in seconds.
        /// </summary>
        private const int VOTE_KICK_SECONDS = 30;
        private int _voteKickPro;
        /// <summary>
        /// The value of realtimeSinceStartup at which the current vote ends. Remaining seconds are
        /// computed from it for each incoming vote.
        /// </summary>
        private float _voteKickEnd;
        /// <summary>
        /// One kill-rank list per camp number. The entries are reused between rebuilds rather than
        /// reallocated.
        /// </summary>
        private Dictionary<int, List<KillNumRankData>> _campKillNumRankDic;
        /// <summary>
        /// Accumulates frame time so that UpdateMVPAndACE does its work at most once per second.
        /// </summary>
        private float _stageTimer;
        #endregion PRIVATE_FIELD

        #region PUBLIC_PROPERTY
        #endregion PUBLIC_PROPERTY

        #region PUBLIC_METHOD
        /// <summary>
        /// Leaves the MVP and ACE ids untouched; ClearBattleRecord sets those to -1.
        /// </summary>
        public void Release()
        {
            _battle_info = null;
            _battle_state = null;
            fight_role = -1;
            _select_zombie =null;
            _arrTopPlayers = null;
            _VoteKickInfo = null;
            _campKillNumRankDic = null;
        }

        public void ClearBattleRecord()
        {
            _mvp = -1;
            _goldACE = -1;
            _silverACE = -1;
        }

        /// <summary>
        /// True when there is no battle info yet. Otherwise it turns false at the first camp below
        /// the rule's CampPlayersMin. For example, with a minimum of 2, camps of 3 and 1 players
        /// give false.
        /// </summary>
        public bool canStart
        {
            get
            {
                bool result = true;
                if (battle_info == null)
                {
                    return result;
                }
                foreach (SBattleCamp c in battle_info.camps)
                {
                    if (c.players.Count < GameRuleHelper.CurrentRule().CampPlayersMin)
                    {
                        result = false;
                        break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// The order matters. The battle info fields are filled before SetGameInfo, players are
        /// added only after _battle_info exists so that NewPlayer's null check passes, and the
        /// event is dispatched last with the finished state. The MVP and ACE ids start at 0 here.
        /// </summary>
        internal void InitState(toc_fight_game_info state)
        {
            p_fight_state fight = state.state;
            bag_selected = false;
            _battle_state = new SBattleState();
            _battle_state.UpdateState(fight);
            _battle_info = new SBattleInfo();
            _battle_info.bomb_point = new float[] { };
            _battle_info.is_set_once = true;
            _battle_info.round_time = state.round_time;
            _battle_info.round_total_time = (int)GameRuleHelper.CurrentRule().Time_play;
            _battle_info.win_param = GameRuleHelper.CurrentRule().WinParam;
            {
                string modeName = GameRuleHelper.ModeName();
                // The mode name is split on '#'. "a#b" gives channel type "a" and sub-type "b";
                // "a" gives "a" and ""; an empty name gives "" for both.
                var arr = string.IsNullOrEmpty(modeName)? null : modeName.Split('#');
                _battle_info.channel_type = arr == null || arr.Length <= 0 ? "" : arr[0];
                _battle_info.channel_sub_type = arr == null || arr.Length <= 1 ? "" : arr[1];
            }
            {
                _mvp = 0;
                _goldACE = 0;
                _silverACE = 0;
                _arrTopPlayers = new List<p_role_fight_result_info>();
                _campKillNumRankDic = new Dictionary<int, List<KillNumRankData>>();
            }
            _battle_info.SetGameInfo(state);

            for (int i = 0; i < state.list.Length; i++)
            {
                this.NewPlayer(state.list[i]);
            }
            for (int i = 0; i < state.spectator_list.Length; i++)
            {
                this._battle_info.AddSpectator(state.spectator_list[i],true);
            }
            GameDispatcher.Dispatch("proxy_player_fight_state",FightManager.Instance.battle_state);
        }

        public void Update()
        {
        }

        /// <summary>
        /// Both objects are null-checked because state updates can arrive before InitState or after
        /// Release.
        /// </summary>
        internal void UpdateFightState(p_fight_state cards)
        {
            AudioManager.StopUISoundLoop();
            if (_battle_state != null)
            {
                _battle_state.UpdateState(cards);
            }
            if (_battle_info != null)
            {
                _battle_info.UpdateCampWin(cards);
            }
            var fightState = cards.state;
        }

        public int double_cost
        {
            get
            {
                return 0;
            }
        }

        public SBattleState battle_state
        {
            get
            {
                return _battle_state;
            }
        }

        public SBattleInfo battle_info
        {
            get
            {
                return _battle_info;
            }
        }

        /// <summary>
        /// Syncs each camp's list with that camp's current players by index. A list grows when the
        /// camp has more players than entries and never shrinks. Entries past the player count are
        /// reset instead of removed. For example, if a camp drops from 5 players to 3, entries 0 to
        /// 2 get the new ids and names, while entries 3 and 4 are reset.
        /// </summary>
        private void UpdateCampKillNumRankDic()
        {
            SBattleCamp campInfo = null;
            for (int i = 0; i < _battle_info.camps.Count; i++)
            {
                campInfo = _battle_info.camps[i];
                if (!_campKillNumRankDic.ContainsKey(campInfo.camp))
                {
                    _campKillNumRankDic.Add(campInfo.camp, new List<KillNumRankData>());
                }

                var dataList = _campKillNumRankDic[campInfo.camp];
                int playersCount = campInfo.players.Count;
                for (int j = 0; j < playersCount; j++)
                {
                    if (dataList.Count <= j)
                    {
                        dataList.Add(new KillNumRankData());
                    }
                    KillNumRankData data = dataList[j];
                    data.id = (int)campInfo.players[j].GetPid();
                    data.name = campInfo.players[j].GetName();
                }

                for (int j = playersCount; j < dataList.Count;j++)
                {
                    KillNumRankData data = dataList[j];
                    data.reset();
                }
            }
        }

        /// <summary>
        /// Rebuilds every camp before the lookup and returns the stored list itself, so a later
        /// call changes what the caller holds. Returns null for an unknown camp.
        /// </summary>
        public List<KillNumRankData> GetKillNumRankDataList(int camp)
        {
            UpdateCampKillNumRankDic();
            if (!_campKillNumRankDic.ContainsKey(camp))
            {
                return null;
            }

            return _campKillNumRankDic[camp];
        }

        public bool CheckRoundWin(int playerID)
        {
            // Returns false when no win type is set. Otherwise it compares selfKillCount with
            // needKillCount, which both stay 0 here, so the result is true.
            if (string.IsNullOrEmpty(GameRuleHelper.WinType())) return false;
            bool isTeamWin = GameRuleHelper.CurrentRule().WinType != "playerkill";

            int needKillCount = 0;
            int selfKillCount = 0;

            // In quick match a non-positive player id is only logged. Other rooms go through
            // CheckCustomRoom.
            if (GameRuleHelper.IsQuickMatch()) 
            {
                if (playerID <=0)
                {
                    Logger.Error("CheckRoundWin, selected player: "+playerID);
                }
            }
            else 
            {
                GameRuleHelper.CheckCustomRoom();
            }


            return selfKillCount >= needKillCount;
        }

        public bool CheckGameWin(int playerID)
        {
            if (string.IsNullOrEmpty(GameRuleHelper.WinType())) return false;
            bool isTeamWin = GameRuleHelper.CurrentRule().WinType != "playerkill";

            // Passes the same WinType check, then the round check decides the result.
            return CheckRoundWin(playerID);
        }

        /// <summary>
        /// Returns the 1-based position of id in _select_zombie, or 0 when it is absent or there is
        /// no array. For example, [7, 9] with id 9 gives 2.
        /// </summary>
        public int getPlayerZombieData(int id)
        {
            if (_select_zombie != null)
            {
                for (int i = 0; i < _select_zombie.Length; ++i)
                {
                    if (_select_zombie[i] == id)
                    {
                        return i + 1;
                    }
                }
            }
            return 0;
        }

        public ConfigKingLine GetKingSolo()
        {
            int count = 0;
            var table = ConfigManager.GetConfig<ConfigKing>();
            foreach (TDGunKingRule rule in table.m_dataArr)
            {
                count += rule.SoloNeedKill;
            }

            return null;
        }

        /// <summary>
        /// Does nothing without a running vote or a local hero. An open panel is refreshed in
        /// place; otherwise the panel is popped with the same parameter array.
        /// </summary>
        public void ShowKickOutVotePanel(int pro, int con, int sec)
        {
            var kickInfo = FightManager.Instance._VoteKickInfo;
            if (kickInfo == null || HeroMain.singleton == null)
            {
                return;
            }
            // The sponsor and the player voted on take no part in the vote.
            bool canVote = HeroMain.singleton.id != kickInfo.sponsor_id && HeroMain.singleton.id != kickInfo.kicked_player_id;
            // The parameter order is name, reason, sponsor, accept count, reject count, seconds
            // left, can-vote. Both refresh and PopPanel receive this order.
            object[] param = new object[] { kickInfo.kicked_player_name, kickInfo.reason, kickInfo.sponsor_name, pro, con, sec, canVote };
            PanelBattleKickInfo panel = UIManager.GetPanel<PanelBattleKickInfo>();
            if (panel != null && panel.IsOpen())
            {
                panel.refresh(param);
            }
            else
            {
                UIManager.PopPanel<PanelBattleKickInfo>(param, false, null, false, LayerType.POP);
            }
        }

        public bool isShowMVPAndACE
        {
            get
            {
                return !GameRuleHelper.IsTeamSiege()
                && !GameRuleHelper.IsQuickMode();
            }
        }

        private void UpdateMVPAndACE()
        {
            if (!isShowMVPAndACE) return;

            // Frame time is added up and the body runs only once it reaches 1 second. The timer
            // then restarts from 0, and any remainder is dropped.
            _stageTimer += UnityEngine.Time.deltaTime;
            if (_stageTimer >= 1f)
            {
                _stageTimer = 0f;
            }
            else return;

            var camps = _battle_info.camps;

            var ace_off = false;
            if (!ace_off)
            {
                // Ordered by total score descending, then kills descending, then deaths ascending.
                // For example, A (10 score, 3 kills, 1 death) and B (10, 3, 0) sort B first.
                _arrTopPlayers.Sort((a, b) =>
                {
                    if (b.total_score == a.total_score)
                    {
                        if (b.kill_count == a.kill_count)
                        {
                            return a.death_count - b.death_count;
                        }
                        else return b.kill_count - a.kill_count;
                    }
                    else return b.total_score - a.total_score;
                });
                var mvpPlayer = _arrTopPlayers.FirstOrDefault();
                // A top score of 0 leaves the previous MVP in place.
                if (mvpPlayer != null && mvpPlayer.total_score != 0)
                {
                    _mvp = mvpPlayer.role_id;
                }

                //gold ace
                _arrTopPlayers.Sort((a, b) =>
                {
                    if (b.kill_count == a.kill_count)
                    {
                        return a.death_count - b.death_count;
                    }
                    else return b.kill_count - a.kill_count;
                });
                // Only indices 0 and 1 are looked at. An entry with 0 kills leaves its ACE id
                // unchanged.
                for (int i = 0,cnt = _arrTopPlayers.Count; i < cnt; i++)
                {
                    var playerInfo = _arrTopPlayers[i];
                    if (i > 1)
                    {
                        break;
                    }
                    if (i == 0 && playerInfo.kill_count != 0)
                    {
                        _goldACE = playerInfo.role_id;
                    }
                    else if (i == 1 && playerInfo.kill_count != 0)
                    {
                        _silverACE = playerInfo.role_id;
                    }
                }
            }
            // Cleared after each evaluation, so the next one sees only the entries added since.
            _arrTopPlayers.Clear();
        }

        /// <summary>
        /// Linear search over the spectators. Returns "" when the id is absent.
        /// </summary>
        public string GetSpecatorName(long id)
        {
            for (int i = 0; i < _battle_info.spectators.Count; i++)
            {
                var sinfo = _battle_info.spectators[i];
                if (sinfo.id == id)
                {
                    return sinfo.name;
                }
            }
            return "";
        }

        public int MVP
        {
            get { return _mvp; }
        }

        public int GoldACE
        {
            get { return _goldACE; }
        }

        public int SilverACE
        {
            get { return _silverACE; }
        }

        public bool CanVoteKick
        {
            get { return _canVoteKick; }
        }

        public int bombHolder
        {
            // Reads and writes straight through to _battle_info, so this needs InitState to have
            // run.
            get { return _battle_info.bomb_holder; }
            set { _battle_info.bomb_holder = value; }
        }

        /// <summary>
        /// 战斗房间清理
        /// </summary>
        public void clear()
        {
            // Each list is emptied before the dictionary, which drops the reused entries as well.
            // This needs _campKillNumRankDic, which InitState creates.
            AudioManager.StopUISoundLoop();
            foreach (KeyValuePair<int,List<KillNumRankData>> kvp in _campKillNumRankDic)
            {
                kvp.Value.Clear();
            }

            _campKillNumRankDic.Clear();
        }

        public void TosSelectZombie(int idx)
        {
            var data = new tos_fight_select_zombie();
            data.index = idx;
            NetLayer.Send(data);
        }

        public void TosUseSkill(int code)
        {
            AudioManager.PlayFightUISound("bioUseSkill");
        }

        public void TosUseWeaponSkill(int code)
        {
        }
        
        public void TosDoubleGameReward()
        {
            var data = new tos_player_double_game_reward();
            NetLayer.Send(data);
        }

        /// <summary>
        /// Joins that arrive before InitState or after Release are ignored.
        /// </summary>
        internal void NewPlayer(p_fight_role data)
        {
            if(_battle_info != null)
            {
                this._battle_info.AddPlayer(data);
            }
        }

        internal void RemovePlayer(int player_id)
        {
            if (_battle_info != null)
            {
                this._battle_info.RemovePlayer(player_id);
            }
        }
        #region SOCKET_RESPONSE

        /// <summary>
        /// The static socket handlers only forward to the singleton, which holds all the state.
        /// </summary>
        static void Toc_fight_game_info(toc_fight_game_info proto)
        {
            Instance.InitState(proto);
        }

        static void Toc_fight_join(toc_fight_join proto)
        {
            Instance.NewPlayer(proto.role);
        }

        static void Toc_fight_leave(toc_fight_leave proto)
        {
            Instance.RemovePlayer(proto.val);
        }

        /// <summary>
        /// The answer to the scoreboard's kick button: the vote buttons show on the teammates one may vote on.
        /// </summary>
        static void Toc_fight_can_vote_kick(toc_fight_can_vote_kick proto)
        {
            // The flag is stored even when the record panel is closed. Only an open panel gets its
            // vote button updated at once.
            Instance._canVoteKick = proto.can_vote;
            PanelBattleRecord panel = UIManager.GetPanel<PanelBattleRecord>();
            if (panel != null && panel.IsOpen())
            {
                panel.ShowVoteBtn(proto.can_vote);
            }
        }

        /// <summary>
        /// A vote runs VOTE_KICK_SECONDS; the sponsor's own vote is the first accept, and each vote the battle
        /// passes on is one more.
        /// </summary>
        static void Toc_fight_begin_vote_kick(toc_fight_begin_vote_kick proto)
        {
            // A new vote replaces any earlier one and disables further kick requests until the
            // result.
            Instance._VoteKickInfo = proto;
            Instance._canVoteKick = false;
            Instance._voteKickPro = 1;
            Instance._voteKickEnd = UnityEngine.Time.realtimeSinceStartup + VOTE_KICK_SECONDS;
            Instance.ShowKickOutVotePanel(Instance._voteKickPro, 0, VOTE_KICK_SECONDS);
        }

        static void Toc_fight_vote_kick(toc_fight_vote_kick proto)
        {
            if (Instance._VoteKickInfo == null)
            {
                return;
            }
            // Votes that arrive with no vote known are dropped. Seconds left are truncated and
            // clamped at 0: an end of 130.7 at time 112.2 gives 18.
            Instance._voteKickPro++;
            Instance.ShowKickOutVotePanel(Instance._voteKickPro, 0, Math.Max(0, (int)(Instance._voteKickEnd - UnityEngine.Time.realtimeSinceStartup)));
        }

        /// <summary>
        /// from is the actor kicked out, 0 when the vote failed.
        /// </summary>
        static void Toc_fight_vote_kick_result(toc_fight_vote_kick_result proto)
        {
            // The vote info is cleared before anything else, so later vote messages are ignored.
            // With no vote known, the panel is still hidden but no tip is shown.
            var kickInfo = Instance._VoteKickInfo;
            Instance._VoteKickInfo = null;
            UIManager.HidePanel<PanelBattleKickInfo>();
            if (kickInfo == null)
            {
                return;
            }
            // The player counts as kicked only when from equals the id of the player the vote was
            // on.
            string result = proto.from == kickInfo.kicked_player_id ? kickInfo.kicked_player_name + " was kicked out." : kickInfo.kicked_player_name + " stays: the vote failed.";
            UIManager.PopPanel<PanelTransparentTip>(new object[] { 2, "Vote kick", result }, false, null, false, LayerType.POP);
        }

        static void Toc_fight_achieve(toc_fight_achieve proto)
        {
            
        }

        static void Toc_fight_state(toc_fight_state proto)
        {

        }

        static void Toc_fight_king_camp(toc_fight_king_camp proto)
        {
        
        }

        static void Toc_fight_bomb_info(toc_fight_bomb_info proto)
        {
           
        }

        static void Toc_player_fight_stat(CDict data)
        {

        }
        //选择僵尸结果
        static void Toc_fight_select_zombie(toc_fight_select_zombie data)
        {

        }

        static void Toc_fight_select_equip(toc_fight_select_equip data)
        {
        }

        #endregion
        #endregion PUBLIC_METHOD

        #region PRIVATE_METHOD
        #endregion PRIVATE_METHOD
    }
}
