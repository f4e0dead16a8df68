// Stand-in for the game's server: what reads or sets the player's profile: rank lists and
// seasons, career and cards, quiz, settings, report, chat ban, anti-addiction, vote kick, GM commands.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Handlers
    {
        // ---- rank and seasons ----

        /// <summary>
        /// A rank list's value: the RoleData field its DataName names, else the level.
        /// </summary>
        static int RankValue(Player p, string list)
        {
            list = list.StartsWith("newer_") ? list.Substring(6) : list;
            string data = Cell(Tables.Row("ConfigRanklist", "Name", list), "DataName").ToLower();
            System.Reflection.FieldInfo f = typeof(RoleData).GetField(data);
            return f != null && f.FieldType == typeof(int) ? (int)f.GetValue(p.data) : p.data.level;
        }

        static List<Player> Ranked(Session s, string list)
        {
            // A "newer_" board (PanelRankList2 asks for it below level 10) holds the players below level 10.
            List<Player> all = new List<Player>(s.World.All).FindAll(p => !list.StartsWith("newer_") || p.data.level < 10);
            all.Sort((a, b) => RankValue(b, list) != RankValue(a, list) ? RankValue(b, list) - RankValue(a, list) : a.id.CompareTo(b.id));
            return all;
        }

        static void On(Session s, tos_player_rank_list req)
        {
            List<Player> all = Ranked(s, req.name);
            int page = Math.Max(1, req.page), start = (page - 1) * 30;
            List<toc_player_rank_list.RankData> list = new List<toc_player_rank_list.RankData>();
            for (int i = start; i < Math.Min(all.Count, start + 30); i++)
            {
                Player p = all[i];
                Corps c;
                s.World.corps.TryGetValue(p.corpsId, out c);
                list.Add(new toc_player_rank_list.RankData { id = p.id, name = p.data.name, corps_name = c?.data.name ?? "", val = RankValue(p, req.name), ext = p.data.level, icon = p.data.icon });
            }
            s.Send(new toc_player_rank_list { name = req.name, page = page, start = start + 1, size = all.Count, list = list.ToArray() });
        }

        static toc_player_my_ranks.rank_info[] Ranks(Session s, Player p, string name)
        {
            List<toc_player_my_ranks.rank_info> ranks = new List<toc_player_my_ranks.rank_info>();
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigRanklist"))
            {
                string list = Cell(row, "Name");
                if (!string.IsNullOrEmpty(name) && name == "newer_" + list)
                    list = name;
                if (p != null && (string.IsNullOrEmpty(name) || name == list))
                    ranks.Add(new toc_player_my_ranks.rank_info { name = list, rank = Ranked(s, list).IndexOf(p) + 1, val = RankValue(p, list), ext = p.data.level });
            }
            return ranks.ToArray();
        }

        static void On(Session s, tos_player_my_ranks req)
        {
            s.Send(new toc_player_my_ranks { ranks = Ranks(s, s.Player, req.name) });
        }

        static void On(Session s, tos_player_view_ranks req)
        {
            Player p = s.World.Get(req.player_id) ?? s.World.FindByName(req.name);
            s.Send(new toc_player_view_ranks { ranks = Array.ConvertAll(Ranks(s, p, null), r => new toc_player_view_ranks.rank_info { name = r.name, rank = r.rank, val = r.val, ext = r.ext }) });
        }

        static int TimeCell(Dictionary<string, string> row, string key)
        {
            int t;
            DateTime d;
            if (int.TryParse(Cell(row, key), out t))
                return t;
            return DateTime.TryParse(Cell(row, key), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal, out d) ? (int)new DateTimeOffset(d).ToUnixTimeSeconds() : 0;
        }

        /// <summary>
        /// The first ended season (ConfigRankSeason) whose reward the player has not taken.
        /// </summary>
        static Dictionary<string, string> EndedSeason(Player p)
        {
            return Tables.Rows("ConfigRankSeason").Find(r => TimeCell(r, "EndTime") > 0 && TimeCell(r, "EndTime") < World.Now() && !p.taken.Contains("season:" + Cell(r, "Season")));
        }

        static void On(Session s, tos_player_season_reward req)
        {
            Dictionary<string, string> row = s.Player == null ? null : EndedSeason(s.Player);
            if (row != null)
                s.Send(new toc_player_season_reward { season = (byte)IntCell(row, "Season"), honor_max = s.Player.data.honor_max });
        }

        /// <summary>
        /// The season reward is the ConfigRanklistReward row of the player's place in the list it names.
        /// </summary>
        static void On(Session s, tos_player_get_season_reward req)
        {
            Dictionary<string, string> season = s.Player == null ? null : EndedSeason(s.Player);
            if (season == null || !Take(s.Player, "season:" + Cell(season, "Season")))
            {
                Err(s, "player", "get_season_reward", "No season reward to take.");
                return;
            }
            GiveAny(s, Cell(ScoreTitle(s.Player.data.honor_max), "SeasonReward"));
        }

        /// <summary>
        /// The ConfigScoreTitle row a score reaches (the highest ScoreLower at or below it), as PanelSeasonReward reads it.
        /// </summary>
        static Dictionary<string, string> ScoreTitle(int score)
        {
            Dictionary<string, string> title = null;
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigScoreTitle"))
                if (IntCell(row, "ScoreLower") <= score && (title == null || IntCell(row, "ScoreLower") > IntCell(title, "ScoreLower")))
                    title = row;
            return title;
        }

        /// <summary>
        /// At login (before the role) and on the JSON "reset_honor" request: once per ended season, the honor drops to its title's ScoreReset.
        /// </summary>
        internal static void ResetHonor(Session s)
        {
            Player p = s.Player;
            Dictionary<string, string> season = p == null ? null : Tables.Rows("ConfigRankSeason").Find(r => TimeCell(r, "EndTime") > 0 && TimeCell(r, "EndTime") < World.Now() && !p.taken.Contains("reset:" + Cell(r, "Season")));
            if (season == null || !Take(p, "reset:" + Cell(season, "Season")))
                return;
            int last = p.data.honor;
            p.data.honor = IntCell(ScoreTitle(last), "ScoreReset");
            s.Send(new toc_player_reset_honor { honor = p.data.honor, last_honor = last, item_reward = new ItemInfo[0] });
        }

        // ---- career and profile ----

        static void SendCareer(Session s, Player p)
        {
            if (p == null)
            {
                Err(s, "player", "view_career_data", "No such player.");
                return;
            }
            // Every mode the career screen lists has an entry, played or not.
            Dictionary<string, p_view_career_data> modes = new Dictionary<string, p_view_career_data>();
            foreach (string m in new[] { "quick_fight", "ladder_fight", "street_fight" })
                modes[m] = new p_view_career_data { game_mode_name = m, current_honor = p.data.honor, max_honor = p.data.honor_max };
            foreach (p_match_record r in p.history)
            {
                p_view_career_data d;
                if (!modes.TryGetValue(r.game_mode, out d))
                    modes[r.game_mode] = d = new p_view_career_data { game_mode_name = r.game_mode, current_honor = p.data.honor, max_honor = p.data.honor_max };
                d.battle_count++;
                if (r.is_win)
                    d.battle_win_count++;
                d.murder += r.kill_sum;
                d.murder_sum_max_per_game = Math.Max(d.murder_sum_max_per_game, r.kill_sum);
            }
            s.Send(new toc_player_view_career_data
            {
                view_career_data = new List<p_view_career_data>(modes.Values).ToArray(), player_id = p.id, cur_exp = p.data.exp, total_exp = p.data.exp, sex = p.data.sex,
                level = p.data.level, name = p.data.name, icon = p.data.icon, forever_hero_count = p.items.FindAll(i => Cell(ItemRow(i.item_id), "SubType") == "HERO").Count,
                match_count = p.matchCount, like_count = p.likes, win_count = p.winCount, vip_level = p.data.vip_level, head_frame_id = p.data.head_frame_id
            });
        }

        static void On(Session s, tos_player_view_career_data req)
        {
            SendCareer(s, s.World.Get(req.player_id != 0 ? req.player_id : s.Player?.id ?? 0));
        }

        static void On(Session s, tos_player_view_career_data_by_name req)
        {
            SendCareer(s, s.World.FindByName(req.player_name));
        }

        static void On(Session s, tos_player_view_hero_career_data req)
        {
            Player p = s.World.Get(req.player_id);
            if (p == null)
                return;
            Dictionary<string, Dictionary<int, p_view_hero_career_data_hero_data>> modes = new Dictionary<string, Dictionary<int, p_view_hero_career_data_hero_data>>();
            // Every mode the hero stats screen lists has an entry, played or not.
            foreach (string m in new[] { "quick_fight", "ladder_fight", "street_fight" })
                modes[m] = new Dictionary<int, p_view_hero_career_data_hero_data>();
            foreach (p_match_record r in p.history)
            {
                if (!modes.ContainsKey(r.game_mode))
                    modes[r.game_mode] = new Dictionary<int, p_view_hero_career_data_hero_data>();
                p_view_hero_career_data_hero_data h;
                if (!modes[r.game_mode].TryGetValue(r.hero_id, out h))
                    modes[r.game_mode][r.hero_id] = h = new p_view_hero_career_data_hero_data { hero_name = Cell(Tables.Row("ConfigHero", "ID", r.hero_id.ToString()), "DispName") };
                h.hero_battle_count++;
                if (r.is_win)
                    h.hero_win_battle_count++;
                h.hero_degree++;
                h.kill_sum += r.kill_sum;
                h.dead_sum += r.dead_sum;
            }
            List<p_view_hero_career_data_game_mode_data> data = new List<p_view_hero_career_data_game_mode_data>();
            foreach (KeyValuePair<string, Dictionary<int, p_view_hero_career_data_hero_data>> kv in modes)
                data.Add(new p_view_hero_career_data_game_mode_data { game_mode_name = kv.Key, hero_data = new List<p_view_hero_career_data_hero_data>(kv.Value.Values).ToArray() });
            s.Send(new toc_player_view_hero_career_data { mode_data = data.ToArray(), player_id = p.id });
        }

        /// <summary>
        /// The player's 20 latest battles, oldest first: the client turns the list round to show the latest on top.
        /// </summary>
        static void On(Session s, tos_player_view_match_history req)
        {
            Player p = s.World.Get(req.player_id);
            if (p == null)
                return;
            List<p_match_record> latest = p.history.GetRange(0, Math.Min(20, p.history.Count));
            latest.Reverse();
            s.Send(new toc_player_view_match_history { player_id = p.id, records = latest.ToArray() });
        }

        /// <summary>
        /// The badges of the player asked about: mvp counts the battles he ended as their best (the play of the
        /// game); a badge never earned is not listed.
        /// </summary>
        static void On(Session s, tos_player_view_honor_badge req)
        {
            Player p = s.World.Get(req.player_id);
            s.Send(new toc_player_view_honor_badge { infos = p == null || p.mvpCount == 0 ? new p_honor_badge_info[0] : new[] { new p_honor_badge_info { reason = "mvp", times = p.mvpCount } } });
        }

        /// <summary>
        /// A player's credit, total credit and log, as the battles he left or finished moved them (ChangeCredit).
        /// </summary>
        static void On(Session s, tos_player_view_credit_data req)
        {
            Player p = s.World.Get(req.player_id);
            if (p != null)
                s.Send(new toc_player_view_credit_data { player_id = p.id, credit = p.credit, total_credit = p.totalCredit, infos = p.creditLog.ToArray() });
        }

        static void On(Session s, tos_player_credit_history req)
        {
            if (s.Player != null)
                s.Send(new toc_player_credit_history { infos = s.Player.creditLog.ToArray() });
        }

        /// <summary>
        /// A battle's end for a player moves his credit by the ConfigCredit row of its mode and reason (a battle left
        /// midway takes credit, a finished quick match gives it back), the credit kept within 0 and 100; the total
        /// moves with it, and each change is logged.
        /// </summary>
        static void ChangeCredit(Player p, Fight f, bool leave)
        {
            Dictionary<string, string> row = Tables.Rows("ConfigCredit").Find(r => Cell(r, "GameMode") == CareerMode(f) && Cell(r, "Reason") == (leave ? "leave" : "finish"));
            int add = row == null ? 0 : Math.Max(0, Math.Min(100, p.credit + IntCell(row, "Credit"))) - p.credit;
            if (add == 0)
                return;
            p.credit += add;
            p.totalCredit += add;
            p.creditLog.Add(new p_credit_info { time = World.Now(), add_credit = add, credit = p.credit, cfg_id = IntCell(row, "ID") });
        }

        /// <summary>
        /// A match of a mode that a player's credit tier (ConfigCreditLimit) or total credit tier
        /// (ConfigCreditTotalLimit) limits is refused: every player of the match is told of each limited one.
        /// </summary>
        static bool CreditLimited(Session s, List<Player> players, Fight f)
        {
            string mode = CareerMode(f);
            List<Player> limited = players.FindAll(p => LimitsMode("ConfigCreditLimit", p.credit, mode) || LimitsMode("ConfigCreditTotalLimit", p.totalCredit, mode));
            foreach (Player q in limited)
                foreach (Player p in players)
                    Push(s, p.id, new toc_team_game_limit { game_mode = mode, is_team = p != q, player_id = q.id });
            return limited.Count > 0;
        }

        /// <summary>
        /// Whether the first row of a limit table whose Low to High holds the value lists the mode.
        /// </summary>
        static bool LimitsMode(string table, int value, string mode)
        {
            Dictionary<string, string> row = Tables.Rows(table).Find(r => value >= IntCell(r, "Low") && value <= IntCell(r, "High"));
            return row != null && Array.IndexOf(Cell(row, "LimitGameModes").Split(';'), mode) >= 0;
        }

        static void On(Session s, tos_player_view_card_info req)
        {
            Player p = s.World.Get(req.player_id);
            if (p == null)
                return;
            Corps c;
            s.World.corps.TryGetValue(p.corpsId, out c);
            s.Send(new toc_player_view_card_info
            {
                player_id = p.id, name = p.data.name, icon = p.data.icon, level = p.data.level, corps_name = c?.data.name ?? "", vip_level = p.data.vip_level,
                head_frame_id = p.data.head_frame_id, card_info = p.card ?? new p_view_card_info { tag = new string[0], need_mate = new string[0], hero_of_expertise = new string[0], online_day = new string[0], online_time = new string[0], signature = new string[0] }
            });
        }

        static void On(Session s, tos_player_edit_card_info req)
        {
            if (s.Player == null)
                return;
            s.Player.card = req.card_info;
            s.Send(new toc_player_edit_card_info());
        }

        static void On(Session s, tos_player_get_zone_info req)
        {
            Player p = s.World.Get(req.owner_id);
            if (p != null)
                s.Send(new toc_player_get_zone_info { p_zone_info = p.zone.ToArray() });
        }

        static void On(Session s, tos_player_edit_zone req)
        {
            if (s.Player == null)
                return;
            foreach (p_zone_info_item item in req.p_zone_info ?? new p_zone_info_item[0])
            {
                s.Player.zone.RemoveAll(z => z.key == item.key);
                s.Player.zone.Add(item);
            }
            s.Send(new toc_player_edit_zone());
        }

        static void On(Session s, tos_player_view_master_info req)
        {
            s.Send(new toc_player_view_master_info { master_name = "" });
        }

        /// <summary>
        /// Head frames are ConfigRoleIconBox rows; op_type 0 takes the frame off.
        /// </summary>
        static void On(Session s, tos_player_equip_frame_head_data req)
        {
            bool ok = s.Player != null && (req.op_type == 0 || Tables.Row("ConfigRoleIconBox", "ID", req.id.ToString()) != null);
            if (ok)
                s.Player.data.head_frame_id = req.op_type == 0 ? 0 : req.id;
            s.Send(new toc_player_equip_frame_head_data { id = req.id, result = ok ? 0 : 1 });
        }

        static void On(Session s, tos_player_view_sharedcoin_data req)
        {
            if (s.Player != null)
                s.Send(new toc_player_view_sharedcoin_data { daily_inc_cnt = 0, accumulate_cnt = s.Player.data.sharedcoin });
        }

        // ---- quiz: bets are kept; the stand-in decides no matches, so no bet wins ----

        static void On(Session s, tos_player_quiz_select req)
        {
            if (s.Player == null || req.amount <= 0 || !Charge(s, "QUIZ#" + req.amount, 1, "player", "quiz_select"))
                return;
            s.Player.quiz.Add(new p_quiz_info { id = s.Player.quiz.Count + 1, season_id = req.season_id, stage_id = req.stage_id, team_id = req.team_id, amount = req.amount });
            s.Send(new toc_player_quiz_select());
        }

        static void On(Session s, tos_player_quiz_his req)
        {
            if (s.Player != null)
                s.Send(new toc_player_quiz_his { infos = s.Player.quiz.ToArray() });
        }

        static void On(Session s, tos_player_quiz_update req)
        {
            s.Send(new toc_player_quiz_update { have_reward = false });
        }

        static void On(Session s, tos_player_quiz_reward req)
        {
            s.Send(new toc_player_quiz_reward { reward_amount = 0 });
        }

        // ---- settings ----

        static void SendOptions(Session s)
        {
            List<option> list = new List<option>();
            foreach (KeyValuePair<string, int> kv in s.Player.options)
                if (kv.Key.StartsWith("opt:"))
                    list.Add(new option { option_type = kv.Key.Substring(4), option_val = kv.Value });
            s.Send(new toc_player_options { options = list.ToArray() });
        }

        static void On(Session s, tos_player_set_option req)
        {
            if (s.Player == null || string.IsNullOrEmpty(req.option_type))
                return;
            s.Player.options["opt:" + req.option_type] = req.option_val;
            SendOptions(s);
        }

        static void On(Session s, tos_player_client_value_update req)
        {
            if (s.Player != null && req.dict != null)
                foreach (KeyValuePair<string, object> kv in req.dict)
                    s.Player.clientValues[kv.Key] = kv.Value;
        }

        // ---- report, advice, chat ban, anti-addiction ----

        static void On(Session s, tos_player_complain req)
        {
            Console.WriteLine("[server] complaint from {0} (type {1}): {2}", s.Player?.data.name, req.complain_type, req.content);
            s.Player?.complaints.Add(req.complain_type + ":" + req.content);
        }

        /// <summary>
        /// One ConfigMisc cost entry "seconds#money item id#amount#icon" of a list split by ';'.
        /// </summary>
        static string[] BanCost(string key, int cfg)
        {
            string[] entries = Cell(Tables.Row("ConfigMisc", "Key", key), "ValueStr").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            return cfg >= 0 && cfg < entries.Length ? entries[cfg].Split('#') : entries.Length > 0 ? entries[0].Split('#') : null;
        }

        /// <summary>
        /// The money item ids the client's ItemDataManager.GetMoneyType knows.
        /// </summary>
        static readonly Dictionary<int, string> MoneyItems = new Dictionary<int, string> { { 5002, "COIN" }, { 5003, "DIAMOND" }, { 5010, "VOUNCH" } };

        static bool ChargeBan(Session s, string[] cost, string key)
        {
            string money;
            if (cost == null || cost.Length < 3)
                return false;
            if (cost[1] == "0")
                return true;
            return MoneyItems.TryGetValue(int.Parse(cost[1]), out money) && Charge(s, money + "#" + cost[2], 1, "player", key);
        }

        static void On(Session s, tos_player_ban_chat req)
        {
            Player p = s.World.Get(req.player_id);
            string[] cost = BanCost("ban_chat_cost", req.cfg_id - 1);
            if (s.Player == null || p == null || !ChargeBan(s, cost, "ban_chat"))
                return;
            p.banUntil = World.Now() + int.Parse(cost[0]);
            s.Send(new toc_player_ban_chat { player_id = req.player_id, cfg_id = req.cfg_id });
        }

        static void On(Session s, tos_player_unban_chat req)
        {
            Player p = s.World.Get(req.player_id);
            if (s.Player == null || p == null || p.banUntil <= World.Now())
                return;
            if (!ChargeBan(s, BanCost(p == s.Player ? "unban_my_chat_cost" : "unban_others_chat_cost", 0), "unban_chat"))
                return;
            p.banUntil = 0;
            s.Send(new toc_player_unban_chat { player_id = req.player_id, cfg_id = req.cfg_id });
        }

        static void On(Session s, tos_player_query_ban_chat_data req)
        {
            Player p = s.World.Get(req.player_id);
            s.Send(new toc_player_query_ban_chat_data { player_id = req.player_id, ban_timestamp = p != null && p.banUntil > World.Now() ? (uint)p.banUntil : 0 });
        }

        /// <summary>
        /// The stand-in has no identity service: a name and an id number pass.
        /// </summary>
        static void On(Session s, tos_player_anti_addiction req)
        {
            bool ok = !string.IsNullOrEmpty(req.player_name) && !string.IsNullOrEmpty(req.id);
            if (ok && s.Account != null)
                s.World.realNamed.Add(s.Account);
            s.Send(new toc_player_anti_addiction { anti_addiction = ok ? 1 : 0 });
        }

        /// <summary>
        /// The account's game time today (earlier sessions and this one) and its anti-addiction state: 1 when it
        /// passed the real-name check, else 2 from 3 hours on (where the client's timers halve rewards), else 0.
        /// </summary>
        static void SendGameTime(Session s)
        {
            int seconds = s.World.PlayedToday(s.Account) + World.Now() - s.Player.loginTime;
            int state = s.World.realNamed.Contains(s.Account) ? 1 : seconds >= 3 * 3600 ? 2 : 0;
            s.Send(new toc_player_game_time_today { anti_addiction = state, game_time = seconds });
        }

        static void On(Session s, tos_player_set_anti_addiction_rate req)
        {
        }

        // ---- vote kick: the kicked player's camp votes; a majority of its other players kicks ----

        const int VoteKickSeconds = 30;

        static bool HasTeammate(Fight f, long pid)
        {
            p_fight_role me;
            if (!f.roles.TryGetValue(pid, out me))
                return false;
            foreach (p_fight_role r in Heroes(f))
                if (r.pid != pid && r.camp == me.camp)
                    return true;
            return false;
        }

        /// <summary>
        /// The hero a vote may kick by the pid the scoreboard's row sends: a player still in the battle or a robot.
        /// </summary>
        static p_fight_role Kickable(Fight f, long pid)
        {
            return Array.Find(Heroes(f), r => r.pid == pid);
        }

        static void On(Session s, tos_fight_can_vote_kick req)
        {
            Fight f = s.Player?.fight;
            s.Send(new toc_fight_can_vote_kick { can_vote = f != null && !f.over && f.kickVote == null && HasTeammate(f, s.Player.id) });
        }

        static void On(Session s, tos_fight_begin_vote_kick req)
        {
            Fight f = s.Player?.fight;
            p_fight_role me, kicked;
            if (f == null || f.over || f.kickVote != null || !f.roles.TryGetValue(s.Player.id, out me) || (kicked = Kickable(f, req.kicked_player_id)) == null || kicked == me || kicked.camp != me.camp)
                return;
            f.kickVote = new Dictionary<long, bool> { { s.Player.id, true } };
            f.kicked = req.kicked_player_id;
            FightSend(s, f, new toc_fight_begin_vote_kick { sponsor_name = me.name, sponsor_id = me.id, kicked_player_name = kicked.name, kicked_player_id = kicked.id, reason = req.reason });
            Server server = s.Server;
            Dictionary<long, bool> vote = f.kickVote;
            f.stepTimers.Add(new System.Threading.Timer(o => { lock (server.World) if (f.kickVote == vote) EndVoteKick(s, f, true); }, null, VoteKickSeconds * 1000, System.Threading.Timeout.Infinite));
            EndVoteKick(s, f, false);
        }

        /// <summary>
        /// pro_or_con 1 accepts, 2 objects; an accept is passed on to the battle (toc_fight_vote_kick carries
        /// only who voted), an objection is counted here.
        /// </summary>
        static void On(Session s, tos_fight_vote_kick req)
        {
            Fight f = s.Player?.fight;
            p_fight_role me;
            if (f == null || f.kickVote == null || s.Player.id == f.kicked || !f.roles.TryGetValue(s.Player.id, out me) || f.kickVote.ContainsKey(s.Player.id) || Kickable(f, f.kicked) == null || me.camp != Kickable(f, f.kicked).camp)
                return;
            f.kickVote[s.Player.id] = req.pro_or_con == 1;
            if (req.pro_or_con == 1)
                FightSend(s, f, new toc_fight_vote_kick { from = me.id });
            EndVoteKick(s, f, false);
        }

        /// <summary>
        /// Ends the vote once a majority of the voters (the kicked player's camp but him) accepted, all voted,
        /// or the time is up; the result (from: the actor kicked out, 0 when none) goes to the battle.
        /// </summary>
        static void EndVoteKick(Session s, Fight f, bool timeUp)
        {
            p_fight_role kicked = Kickable(f, f.kicked);
            if (kicked == null)
            {
                f.kickVote = null;
                return;
            }
            int voters = 0, pro = 0;
            foreach (p_fight_role r in f.roles.Values)
                if (r.camp == kicked.camp && r != kicked)
                    voters++;
            foreach (bool v in f.kickVote.Values)
                pro += v ? 1 : 0;
            bool kickedOut = pro * 2 > voters;
            if (!kickedOut && !timeUp && f.kickVote.Count < voters)
                return;
            f.kickVote = null;
            s.ReplySid = 0;
            FightSend(s, f, new toc_fight_vote_kick_result { from = kickedOut ? kicked.id : 0 });
            if (!kickedOut)
                return;
            Session target = s.Server.Find(kicked.pid);
            if (target != null)
            {
                target.ReplySid = 0;
                On(target, new tos_fight_leave { is_kick_out = true });
                return;
            }
            // a robot has no role: its actor leaves the battle
            if (!f.roles.Remove(kicked.pid))
                f.actors.Remove(kicked.id);
            FightSend(s, f, new toc_fight_leave { from = kicked.id, val = kicked.id });
        }

        // ---- GM commands: "add_money TYPE n", "add_item ID n", "level n", "vip n", "end_fight" ----

        static void On(Session s, tos_player_gm req)
        {
            Player p = s.Player;
            if (p == null)
                return;
            string[] args = (req.cmd ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int n = args.Length > 2 ? int.Parse(args[2]) : args.Length > 1 && int.TryParse(args[1], out n) ? n : 1;
            switch (args.Length > 0 ? args[0] : "")
            {
                case "add_money": Give(s, args[1].ToUpper(), n); break;
                case "add_item": Give(s, args[1], n); break;
                case "level": p.data.level = n; SendAttr(s, "level_up", n); UpdateMissions(s); break;
                case "vip": p.data.vip_level = n; SendAttr(s, "vip_level", n); break;
                case "end_fight": if (p.fight != null) EndFight(s.Server, p.fight, p.fight.roles[p.id].camp); break;
                case "add_game_time": s.World.AddPlayed(s.Account, n); SendGameTime(s); break;
            }
            SendGmList(s);
        }

        /// <summary>
        /// A player attribute push ("level_up", "vip_level") in the form the client's attribute handler reads.
        /// </summary>
        static void SendAttr(Session s, string key, int val)
        {
            CDict v = new CDict();
            v["key"] = key;
            v["val"] = val;
            s.SendJson("player", "attribute", v);
        }

        /// <summary>
        /// The GM command list for the client's GM panel; the stand-in gives it to every role at login.
        /// </summary>
        static void SendGmList(Session s)
        {
            Player p = s.Player;
            List<string> items = new List<string>();
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigMall"))
                items.Add("add_item " + Cell(row, "ItemId") + " 1");
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigItemChip"))
                items.Add("add_item " + Cell(row, "ID") + " 1");
            s.Send(new toc_player_gm
            {
                list = new[]
                {
                    new toc_player_gm.gm_def { name = "money", cmds = new[] { "add_money COIN 10000", "add_money DIAMOND 1000", "add_money RUNE_CHIP 1000", "add_money SHAREDCOIN 100", "add_money VOUNCH 1000", "add_money HERO_SOUL 100", "add_money SKIN_SOUL 100", "add_money WEAPON_SKIN_SOUL 100" } },
                    new toc_player_gm.gm_def { name = "item", cmds = items.ToArray() },
                    new toc_player_gm.gm_def { name = "role", cmds = new[] { "level " + (p.data.level + 1), "vip " + (p.data.vip_level + 1) } },
                    new toc_player_gm.gm_def { name = "fight", cmds = new[] { "end_fight" } },
                    new toc_player_gm.gm_def { name = "anti-addiction", cmds = new[] { "add_game_time 10800" } }
                }
            });
        }
    }
}
