// Stand-in for the game's server: missions, achievements, events, sign-in and
// online rewards. Progress comes from what the stand-in tracks (battles fought and won, level,
// VIP level); each reward is granted once and then marked taken.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Handlers
    {
        /// <summary>
        /// A reward cell: a ConfigReward id, else an "id#cnt;..." list.
        /// </summary>
        static ItemInfo[] GiveAny(Session s, string reward)
        {
            return Tables.Row("ConfigReward", "ID", reward ?? "") != null ? GiveReward(s, reward) : GiveList(s, reward);
        }

        static int Progress(Player p, string cond, string param, int hero)
        {
            switch (cond)
            {
                // a hero's mission (its HeroId set) counts the battles played with that hero
                case "finish_game": case "game_mode": return hero == 0 ? p.matchCount : p.history.FindAll(h => h.hero_id == hero).Count;
                // battles of the rule param played to their end (a training battle's career mode is its rule)
                case "hero_train": return p.history.FindAll(h => h.game_mode == param && !h.is_leave).Count;
                case "win_game": return p.winCount;
                case "level": case "level_up": return p.data.level;
                case "vip": return p.data.vip_level;
                case "daily_activity": return Activity(p, 1);
                case "weekly_activity": return Activity(p, 2);
                case "hero_activity": return HeroActivity(p, hero);
                default: return 0;
            }
        }

        // ---- missions: status 1 doing, 2 done, 3 reward taken ----

        static p_mission_data_toc Mission(Player p, Dictionary<string, string> row)
        {
            int id = IntCell(row, "ID");
            p_mission_data_toc m;
            if (!p.missions.TryGetValue(id, out m))
                p.missions[id] = m = new p_mission_data_toc { id = id, status = 1 };
            if (m.status < 3)
            {
                m.progress = Math.Min(Progress(p, Cell(row, "Cond"), Cell(row, "Params"), IntCell(row, "HeroId")), Math.Max(1, IntCell(row, "Count")));
                m.status = m.progress >= Math.Max(1, IntCell(row, "Count")) ? 2 : 1;
            }
            return m;
        }

        /// <summary>
        /// The master tasks are the apprentice's (type 52) for one who has a master, the master's (53) for one
        /// who has apprentices; the client lists those it gets.
        /// </summary>
        static bool Offered(Player p, Dictionary<string, string> row)
        {
            int type = IntCell(row, "Type");
            return type == 52 ? p.masterId != 0 : type != 53 || p.apprentices.Count > 0;
        }

        static void SendMissions(Session s)
        {
            List<p_mission_data_toc> list = new List<p_mission_data_toc>();
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigMission"))
                if (Offered(s.Player, row))
                    list.Add(Mission(s.Player, row));
            s.Send(new toc_player_mission_data { missions = list.ToArray() });
        }

        /// <summary>
        /// Later progress goes as updates, of the missions it changed: the client takes the full list only for
        /// missions it doesn't know yet, and counts each "done" update it gets towards the screen's bubble.
        /// </summary>
        static void UpdateMissions(Session s)
        {
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigMission"))
            {
                if (!Offered(s.Player, row))
                    continue;
                p_mission_data_toc was;
                string before = s.Player.missions.TryGetValue(IntCell(row, "ID"), out was) ? was.status + "/" + was.progress : "";
                p_mission_data_toc m = Mission(s.Player, row);
                if (m.status + "/" + m.progress != before)
                    s.Send(new toc_player_modify_mission { type = "update", mission = m });
            }
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigAchievement"))
            {
                p_achievement a = Achievement(s.Player, row);
                int was;
                s.Player.options.TryGetValue("achieve_val:" + a.id, out was);
                s.Player.options["achieve_val:" + a.id] = a.val;
                if (a.val == was)
                    continue;
                if (a.stat == 2 && !s.Player.options.ContainsKey("achieve_time:" + a.id))
                    s.Player.options["achieve_time:" + a.id] = World.Now();
                s.Send(new toc_player_achieve_update { achieve = a });
            }
        }

        static void On(Session s, tos_player_mission_data req)
        {
            if (s.Player != null)
                SendMissions(s);
        }

        static void On(Session s, tos_player_get_mission_reward req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigMission", "ID", req.mission_id.ToString());
            if (s.Player == null || row == null)
                return;
            p_mission_data_toc m = Mission(s.Player, row);
            if (m.status != 2)
            {
                Err(s, "player", "get_mission_reward", m.status == 3 ? "The reward was already taken." : "The mission is not done yet.");
                return;
            }
            m.status = 3;
            GiveAny(s, Cell(row, "RewardId"));
            s.Send(new toc_player_modify_mission { type = "update", mission = m });
            s.Send(new toc_player_get_mission_reward { mission_id = m.id });
            // a taken daily or weekly mission adds its activity: the screen's totals and the activity chests follow
            UpdateMissions(s);
            if (IntCell(row, "Type") == 1 || IntCell(row, "Type") == 2)
            {
                s.Send(new toc_player_daily_mission_activity { daily_activity = Activity(s.Player, 1) });
                s.Send(new toc_player_weekly_mission_activity { weekly_activity = Activity(s.Player, 2) });
            }
        }

        /// <summary>
        /// The career's mode of a battle, by its fight type (quick, ladder, street).
        /// </summary>
        static string CareerMode(Fight f)
        {
            if (f.type == "pvp")
                return "quick_fight";
            if (f.type == "match#4")
                return "ladder_fight";
            return f.type != null && f.type.StartsWith("pvp_") && f.type.Split('_').Length == 3 ? "street_fight" : f.rule;
        }

        /// <summary>
        /// The activity of the taken missions of one type (1 daily, 2 weekly).
        /// </summary>
        static int Activity(Player p, int type)
        {
            int sum = 0;
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigMission"))
                if (IntCell(row, "Type") == type && p.missions.ContainsKey(IntCell(row, "ID")) && p.missions[IntCell(row, "ID")].status == 3)
                    sum += IntCell(row, "ActivityAdd");
            return sum;
        }

        static void On(Session s, tos_player_daily_mission_activity req)
        {
            if (s.Player != null)
                s.Send(new toc_player_daily_mission_activity { daily_activity = Activity(s.Player, 1) });
        }

        static void On(Session s, tos_player_weekly_mission_activity req)
        {
            if (s.Player != null)
                s.Send(new toc_player_weekly_mission_activity { weekly_activity = Activity(s.Player, 2) });
        }

        /// <summary>
        /// A hero's activity: the ActivityAdd of its taken missions (the stages its type 41 rows list).
        /// </summary>
        static int HeroActivity(Player p, int hero)
        {
            int sum = 0;
            p_mission_data_toc m;
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigMission"))
                if (hero != 0 && IntCell(row, "HeroId") == hero && p.missions.TryGetValue(IntCell(row, "ID"), out m) && m.status == 3)
                    sum += IntCell(row, "ActivityAdd");
            return sum;
        }

        /// <summary>
        /// Hero missions are the type 41 rows, per hero; its activity opens the hero's type 42 rewards.
        /// </summary>
        static void On(Session s, tos_player_hero_mission_activity req)
        {
            if (s.Player == null)
                return;
            Dictionary<int, List<p_mission_data_toc>> byHero = new Dictionary<int, List<p_mission_data_toc>>();
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigMission"))
            {
                if (IntCell(row, "Type") != 41)
                    continue;
                int hero = IntCell(row, "HeroId");
                if (!byHero.ContainsKey(hero))
                    byHero[hero] = new List<p_mission_data_toc>();
                byHero[hero].Add(Mission(s.Player, row));
            }
            List<p_hero_mission_activity_data> list = new List<p_hero_mission_activity_data>();
            foreach (KeyValuePair<int, List<p_mission_data_toc>> kv in byHero)
                list.Add(new p_hero_mission_activity_data { hero_id = kv.Key, mission = kv.Value.ToArray(), current_activity = HeroActivity(s.Player, kv.Key) });
            s.Send(new toc_player_hero_mission_activity { hero_mission_data = list.ToArray() });
        }

        // ---- achievements: stat 1 doing, 2 finished, 3 rewarded; progress is battles fought ----

        static p_achievement Achievement(Player p, Dictionary<string, string> row)
        {
            int id = IntCell(row, "ID"), count = Math.Max(1, IntCell(row, "Count"));
            int val = Math.Min(p.matchCount, count);
            return new p_achievement { id = id, val = val, stat = p.taken.Contains("achieve:" + id) ? 3 : val >= count ? 2 : val > 0 ? 1 : 0 };
        }

        static void SendAchievements(Session s, Player p, bool view)
        {
            if (p == null)
                return;
            List<p_achievement> list = new List<p_achievement>();
            List<int> titles = new List<int>(), icons = new List<int>(), levels = new List<int>();
            int points = 0;
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigAchievement"))
            {
                p_achievement a = Achievement(p, row);
                list.Add(a);
                if (a.stat != 3)
                    continue;
                points += IntCell(row, "Point");
                if (IntCell(row, "AchieveTitle") != 0)
                    titles.Add(IntCell(row, "AchieveTitle"));
                if (IntCell(row, "AchieveIcon") != 0)
                    icons.Add(IntCell(row, "AchieveIcon"));
            }
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigAchievementLevel"))
                if (p.taken.Contains("achieve_level:" + Cell(row, "ID")))
                    levels.Add(IntCell(row, "ID"));
            if (view)
                s.Send(new toc_player_view_achievement_data { achieve_list = list.ToArray(), achieve_chenghao_list = titles.ToArray(), achieve_head_icon_list = icons.ToArray(), achieve_point = points, level_rewarded = levels.ToArray() });
            else
                s.Send(new toc_player_achievement_data { achieve_list = list.ToArray(), achieve_chenghao_list = titles.ToArray(), achieve_head_icon_list = icons.ToArray(), achieve_point = points, level_rewarded = levels.ToArray() });
        }

        static void On(Session s, tos_player_achievement_data req)
        {
            SendAchievements(s, s.Player, false);
        }

        static void On(Session s, tos_player_view_achievement_data req)
        {
            SendAchievements(s, s.World.Get(req.player_id), true);
        }

        static achievement_reward_time[] RewardTimes(Player p)
        {
            List<achievement_reward_time> list = new List<achievement_reward_time>();
            if (p != null)
                foreach (Dictionary<string, string> row in Tables.Rows("ConfigAchievement"))
                {
                    int t;
                    if (p.options.TryGetValue("achieve_time:" + Cell(row, "ID"), out t))
                        list.Add(new achievement_reward_time { achievement_id = IntCell(row, "ID"), rewarded_time = t });
                }
            return list.ToArray();
        }

        static void On(Session s, tos_player_achievement_rewarded_time req)
        {
            s.Send(new toc_player_achievement_rewarded_time { list = RewardTimes(s.Player), finish_time_list = RewardTimes(s.Player) });
        }

        static void On(Session s, tos_player_view_achievement_rewarded_time req)
        {
            Player p = s.World.Get(req.player_id);
            s.Send(new toc_player_view_achievement_rewarded_time { list = RewardTimes(p), finish_time_list = RewardTimes(p) });
        }

        static void On(Session s, tos_player_get_achieve_reward req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigAchievement", "ID", req.achieve_id.ToString());
            if (s.Player == null || row == null || Achievement(s.Player, row).stat != 2 || !Take(s.Player, "achieve:" + req.achieve_id))
            {
                Err(s, "player", "get_achieve_reward", "This achievement has no reward to take.");
                return;
            }
            s.Player.options["achieve_time:" + req.achieve_id] = World.Now();
            GiveAny(s, Cell(row, "RewardId"));
            // the rewarded update pops the reward up and marks it claimed; the answer adds its points
            s.Send(new toc_player_achieve_update { achieve = Achievement(s.Player, row) });
            s.Send(new toc_player_get_achieve_reward { achieve_id = req.achieve_id });
        }

        /// <summary>
        /// An achievement level is reached with its AchievementePoint of achievement points.
        /// </summary>
        static void On(Session s, tos_player_achievement_level_reward req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigAchievementLevel", "ID", req.achievement_level_id.ToString());
            int points = 0;
            foreach (Dictionary<string, string> a in Tables.Rows("ConfigAchievement"))
                if (s.Player != null && s.Player.taken.Contains("achieve:" + Cell(a, "ID")))
                    points += IntCell(a, "Point");
            bool ok = s.Player != null && row != null && points >= IntCell(row, "AchievementePoint") && Take(s.Player, "achieve_level:" + req.achievement_level_id);
            if (ok)
                GiveAny(s, Cell(row, "RewardID"));
            s.Send(new toc_player_achievement_level_reward { achievement_level_id = req.achievement_level_id, result = ok });
        }

        // ---- events: welfare events (status 2 may take, 3 taken) and activity events ----

        static void On(Session s, tos_player_event_list req)
        {
            Player me = s.Player;
            if (me == null)
                return;
            List<p_event> events = new List<p_event>();
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigEventWelfare"))
                events.Add(new p_event { id = IntCell(row, "Id"), status = me.taken.Contains("welfare:" + Cell(row, "Id")) ? 3 : 2 });
            s.Send(new toc_player_event_list { events = events.ToArray(), items = new ItemInfo[0] });
            List<p_player_event> list = new List<p_player_event>();
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigEventList"))
                list.Add(new p_player_event { id = IntCell(row, "Id"), open = true, progress = Cell(row, "EventType") == "recharge" ? Math.Min(me.data.pay_money, 1) : 1, total = 1, reward = me.taken.Contains("event:" + Cell(row, "Id")) ? 1 : 0 });
            s.Send(new toc_player_eventlist { list = list.ToArray() });
        }

        static void On(Session s, tos_player_get_event req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigEventWelfare", "Id", req.id.ToString());
            if (s.Player == null || row == null || !Take(s.Player, "welfare:" + req.id))
            {
                Err(s, "player", "get_event", row == null ? "No such event." : "This reward was already taken.");
                return;
            }
            GiveAny(s, Cell(row, "Item"));
            On(s, new tos_player_event_list());
        }

        /// <summary>
        /// The stand-in tracks no event conditions: an event in ConfigEventList counts as done, but a
        /// recharge event (EventType "recharge") only after a top-up.
        /// </summary>
        static void On(Session s, tos_player_take_event_reward req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigEventList", "Id", req.event_id.ToString());
            bool unpaid = Cell(row, "EventType") == "recharge" && s.Player?.data.pay_money == 0;
            if (s.Player == null || row == null || unpaid || !Take(s.Player, "event:" + req.event_id))
            {
                Err(s, "player", "take_event_reward", row == null ? "No such event." : unpaid ? "Top up first." : "This reward was already taken.");
                return;
            }
            GiveAny(s, Cell(row, "Reward"));
            s.Send(new toc_player_take_event_reward { event_id = req.event_id });
        }

        // ---- sign-in: type 1 monthly, 3 seven-day, 4 cumulative, 5 corps, 6 newcomer fourteen days ----

        static readonly Dictionary<int, string> SignTables = new Dictionary<int, string>
        {
            { 1, "ConfigMonthlySignIn" }, { 3, "ConfigSevenDaySignin" }, { 4, "ConfigCumulateSignInNew" }, { 6, "ConfigNewerFourteenDaysSignIn" }
        };

        static p_signin_data_toc Signin(Player p, int type)
        {
            p_signin_data_toc d;
            if (!p.signins.TryGetValue(type, out d))
                p.signins[type] = d = new p_signin_data_toc { rewarded = new int[0] };
            return d;
        }

        static void On(Session s, tos_player_signin_data req)
        {
            Player p = s.Player;
            if (p == null)
                return;
            s.Send(new toc_player_signin_data
            {
                monthly_signin = Signin(p, 1), cumulate_signin = Signin(p, 2), day_signin = Signin(p, 3), cumulate_signin_new = Signin(p, 4),
                corps_signin = Signin(p, 5), newer_fourteen_signin = Signin(p, 6)
            });
        }

        /// <summary>
        /// Once a day per type; the day's reward is the table row of the new sign-in count.
        /// </summary>
        static void On(Session s, tos_player_sign_in req)
        {
            Player p = s.Player;
            if (p == null)
                return;
            p_signin_data_toc d = Signin(p, req.type);
            if (d.signined_times > 0 && d.last_sginin_time / 86400 == Today())
            {
                Err(s, "player", "sign_in", "Already signed in today.");
                return;
            }
            d.signined_times++;
            d.last_sginin_time = World.Now();
            string table;
            if (SignTables.TryGetValue(req.type, out table))
            {
                Dictionary<string, string> row = Tables.Row(table, "ID", d.signined_times.ToString());
                GiveAny(s, Cell(row, "Reward"));
                d.rewarded = new List<int>(d.rewarded) { d.signined_times }.ToArray();
            }
            if (req.type == 5 && p.corpsId != 0)
            {
                // the corps sign-in also gives the reward of the player's score title, which PanelCorps shows
                Give(s, "CORPS_COIN", 10);
                GiveAny(s, Cell(ScoreTitle(p.data.honor), "Reward"));
            }
            s.Send(new toc_player_sign_in { type = req.type, supplement = false, data = d, flag = 1 });
        }

        // ---- online and level rewards (ConfigWelfareReward, RewardCond "online" after CondParam seconds, "level" from level CondParam) ----

        static p_welfare_data_toc Welfare(Player p)
        {
            List<int> states = new List<int>();
            int online = World.Now() - p.loginTime;
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigWelfareReward"))
                states.Add(p.taken.Contains("online:" + Cell(row, "ID")) ? 2 : (Cell(row, "RewardCond") == "online" ? online : Cell(row, "RewardCond") == "level" ? p.data.level : -1) >= IntCell(row, "CondParam") ? 1 : 0);
            return new p_welfare_data_toc { welfare_list = states.ToArray(), last_online_time = p.loginTime, total_online_time = World.Now() };
        }

        static void On(Session s, tos_player_welfare_data req)
        {
            if (s.Player != null)
                s.Send(new toc_player_welfare_data { data = Welfare(s.Player) });
        }

        static void On(Session s, tos_player_get_welfare_reward req)
        {
            Player p = s.Player;
            List<Dictionary<string, string>> rows = Tables.Rows("ConfigWelfareReward");
            int index = rows.FindIndex(r => IntCell(r, "ID") == req.id);
            if (p == null || index < 0 || Welfare(p).welfare_list[index] != 1 || !Take(p, "online:" + req.id))
            {
                Err(s, "player", "get_welfare_reward", "This reward cannot be taken now.");
                return;
            }
            GiveAny(s, Cell(rows[index], "Reward"));
            s.Send(new toc_player_get_welfare_reward { id = req.id, data = Welfare(p) });
        }

        // ---- account-bound and invite rewards: the stand-in has no bound accounts or invites ----

        static void On(Session s, tos_player_bind_account_query_rewarded req)
        {
            s.Send(new toc_player_bind_account_query_rewarded { state = 0 });
        }

        static void On(Session s, tos_player_take_bind_account_reward req)
        {
            Err(s, "player", "take_bind_account_reward", "No account is bound.");
        }

        static void On(Session s, tos_player_view_comment_guide_info req)
        {
            s.Send(new toc_player_view_comment_guide_info { start_time = 0, status = 0 });
        }

        static void On(Session s, tos_player_get_oldplayer_gift_info req)
        {
            s.Send(new toc_player_get_oldplayer_gift_info());
        }

        /// <summary>
        /// The exchange codes the stand-in holds, each with the ConfigReward row it gives (once per player).
        /// </summary>
        public static readonly Dictionary<string, string> ExchangeCodes = new Dictionary<string, string> { { "WELCOME2026", "R6001" } };

        static void On(Session s, tos_player_use_exchange_code req)
        {
            string code = (req.exchange_code ?? "").Trim().ToUpper(), reward;
            if (s.Player == null || !ExchangeCodes.TryGetValue(code, out reward))
            {
                Err(s, "player", "use_exchange_code", "Invalid code.");
                return;
            }
            if (!Take(s.Player, "code:" + code))
            {
                Err(s, "player", "use_exchange_code", "This code was already used.");
                return;
            }
            GiveReward(s, reward);
            s.Send(new toc_player_use_exchange_code { exchange_code = req.exchange_code });
        }
    }
}
