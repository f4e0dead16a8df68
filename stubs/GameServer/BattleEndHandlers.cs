// Stand-in for the game's server: the end of a battle (round result, highlights, play of
// the game video, settlement and its reward), fight videos, and inside a battle: chat, the objective's
// state and hero broadcasts. All is computed from the battle the stand-in ran (its roles, kills, times).
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    static partial class Handlers
    {
        /// <summary>
        /// Milliseconds the round result shows before the play of the game, its interlude before the replay, and the
        /// part of ConfigBattleRecord's Time_video the client does not play (PlayOfTheGameReplay.DelayTime).
        /// </summary>
        const int RoundResultMs = 500, InterludeMs = 300, ReplayDelayMs = 3000;

        /// <summary>
        /// The seconds a camp holds an objective's point to take it fully: the server's own setting (the client's
        /// tables hold none).
        /// </summary>
        const float ControlSeconds = 100;

        static int Kills(Fight f, long pid)
        {
            // the battle counts a hero's kills on its actor (Die)
            Actor a = new List<Actor>(f.actors.Values).Find(x => x.role.pid == pid);
            return a == null ? 0 : a.kills;
        }

        /// <summary>
        /// A hero's settlement row (its player_id is the actor, as the settlement's readers match it): the time in the battle, kills, and a score of 100 a kill and 1 a second,
        /// with 50 more on the winning side. A player's hero gains a degree (the battles played with it) from the ones before.
        /// </summary>
        static ProtoDefs.SettleInfo SettleOf(Fight f, Player p, p_fight_role r, float time, int winCamp)
        {
            int kills = Kills(f, r.pid);
            return new ProtoDefs.SettleInfo
            {
                actor = r.id, player_id = r.id, hero_id = r.hero_id, life_time = time, used_seconds = time, head_kills = kills,
                score = kills * 100 + (int)time + (r.camp == winCamp ? 50 : 0),
                add_degree = p != null && r.hero_id != 0 ? 1 : 0, current_degree = p == null ? 0 : p.history.FindAll(h => h.hero_id == r.hero_id).Count
            };
        }

        /// <summary>
        /// Ranks the rows by score; the first is the play of the game.
        /// </summary>
        static void RankSettle(List<ProtoDefs.SettleInfo> info)
        {
            info.Sort((a, b) => b.score - a.score);
            for (int i = 0; i < info.Count; i++)
                info[i].rank = info[i].score_rank = i + 1;
        }

        /// <summary>
        /// The heroes of a battle: the players still in it and its robots.
        /// </summary>
        static p_fight_role[] Heroes(Fight f)
        {
            return Array.ConvertAll(new List<Actor>(f.actors.Values).FindAll(a => a.robot || f.roles.ContainsKey(a.role.pid)).ToArray(), a => a.role);
        }

        /// <summary>
        /// A running battle begins (the hero pick's countdown) for the rule's Time_begin seconds, then plays; the
        /// state's time is the seconds played.
        /// </summary>
        static p_fight_state FightState(Fight f)
        {
            float passed = (Environment.TickCount - f.start) / 1000f;
            bool begin = !f.over && passed < FloatCell(Tables.Row("ConfigGameRule", "Type", f.rule), "Time_begin");
            return new p_fight_state { state = begin ? 2 : 3, round = 1, state_time = passed };
        }

        /// <summary>
        /// The fight's heroes and state; round_time is the seconds played, as the client's clock reads it.
        /// </summary>
        static toc_fight_game_info GameInfo(Fight f)
        {
            p_fight_state state = FightState(f);
            return new toc_fight_game_info
            {
                now = Environment.TickCount - f.start, list = Heroes(f), state = state,
                round_time = state.state_time, free_heros = Array.ConvertAll(Tables.Rows("ConfigHero").ToArray(), row => IntCell(row, "ID")),
                camps = new[] { new p_camp_info { camp = 1 }, new p_camp_info { camp = 2 } }
            };
        }

        /// <summary>
        /// The round's result: the winner's camp wins the round (game score, each camp's score its kills, as the
        /// battle is won), then the round is done (state 4); the highlight of the best player follows (show time,
        /// then the game info its recording starts from).
        /// </summary>
        static void SendRoundResult(Session target, Fight f, int winCamp, ProtoDefs.SettleInfo best)
        {
            target.Send(new toc_fight_game_score { camps = Array.ConvertAll(new[] { 1, 2 }, c => new p_camp_info { camp = c, win = winCamp == c ? 1 : 0, kill = f.campKills[c], score = f.campKills[c] }) });
            target.Send(new toc_fight_state { state = new p_fight_state { state = 4, round = 1, last_win = winCamp, final_win = winCamp } });
            if (best == null)
                return;
            target.Send(ShowTime(f, best.actor, best.hero_id));
            target.Send(GameInfo(f));
        }

        /// <summary>
        /// Exp, gold and rank score for the battle: a second in it gives 1 exp, a kill 10, the end 20 to the winners
        /// and 10 to the others; gold is half that; a ladder battle's rank score goes 15 up on a win and 10 down on a loss, its best with it
        /// (not in one a player left: sceneClose).
        /// Weekly totals stop at the ConfigMisc caps.
        /// </summary>
        static toc_fight_end_settle_reward SettleReward(Session target, Player p, Fight f, p_fight_role r, bool win, float time)
        {
            int kills = Kills(f, r.pid);
            int exp = (int)time + kills * 10 + (win ? 20 : 10);
            int coin = exp / 2;
            int weekExp;
            p.options.TryGetValue("week_added_exp", out weekExp);
            exp = Math.Max(0, Math.Min(exp, IntCell(Tables.Row("ConfigMisc", "Key", "week_added_exp_max"), "ValueInt") - weekExp));
            coin = Math.Max(0, Math.Min(coin, IntCell(Tables.Row("ConfigMisc", "Key", "week_added_coin_max"), "ValueInt") - p.data.week_added_coin));
            p.options["week_added_exp"] = weekExp + exp;
            p.data.week_added_coin += coin;
            int honorOld = p.data.honor;
            if (CareerMode(f) == "ladder_fight" && !f.sceneClose)
                p.data.honor = Math.Max(0, honorOld + (win ? 15 : -10));
            p.data.honor_max = Math.Max(p.data.honor_max, p.data.honor);
            p.data.exp += exp;
            if (target != null)
            {
                SendAttr(target, "add_exp", p.data.exp);
                SendAttr(target, "honor", p.data.honor);
                SendAttr(target, "honor_max", p.data.honor_max);
                Give(target, "COIN", coin);
            }
            else
                p.data.coin += coin;
            return new toc_fight_end_settle_reward { add_exp = exp, add_coin = coin, week_exp = weekExp + exp, week_coin = p.data.week_added_coin, honor_old = honorOld, honor2add = p.data.honor - honorOld };
        }

        /// <summary>
        /// After the round result the game is over (state 5) and the play of the game is prepared: the client
        /// records it from the game info on; the settlement and its reward wait with the client until it ends.
        /// Without a best to show it is skipped: the settlement comes at once.
        /// </summary>
        static void SendPlayOfTheGame(Session target, Fight f, int winCamp, ProtoDefs.SettleInfo best, List<toc_base> held)
        {
            target.Send(new toc_fight_state { state = new p_fight_state { state = 5, round = 1, last_win = winCamp, final_win = winCamp } });
            if (best == null)
                f.videoSkipped.Add(target.Player.id);
            else
            {
                target.Send(new toc_fight_prepare_video { video_type = 3 });
                target.Send(GameInfo(f));
                target.Send(new toc_fight_play_of_the_game_info { actor_id = best.actor, reason = best.head_kills > 0 ? best.head_kills + " kills" : "Top score " + best.score });
            }
            foreach (toc_base msg in held)
                target.Send(msg);
        }

        /// <summary>
        /// Milliseconds the round result shows on the attack_rank rule (the ConfigGameRule Type the client shows
        /// PanelRankScore for): its score board comes in 2 s after its round label, scaled in over 0.5 s, and goes 2 s
        /// after it came, at the round end's half speed: in from the player's 150th frame to his 240th, a frame being
        /// about 10 ms of wall time here.
        /// </summary>
        const int RankScoreMs = 2000;

        /// <summary>
        /// The end after the round result: the play of the game is prepared, its replay starts after the
        /// interlude, replays the best player's highlight and stops when it has run as long as the client plays it
        /// (Time_video less the client's delay); a player who skipped it is left out, and so is one who never picked
        /// a hero (the battle HUD it shows reads his own hero).
        /// </summary>
        static void RunPlayOfTheGame(Server server, Fight f, int winCamp, ProtoDefs.SettleInfo best, Dictionary<long, List<toc_base>> held)
        {
            float video;
            float.TryParse(Cell(Tables.Row("ConfigBattleRecord", "ID", "1"), "Time_video"), out video);
            List<long> ids = new List<long>(held.Keys);
            Action<int, Action<Session, long>> at = (ms, step) => f.stepTimers.Add(new Timer(o =>
            {
                lock (server.World)
                    foreach (long id in ids)
                    {
                        Session s = server.Find(id);
                        if (s == null || f.videoSkipped.Contains(id))
                            continue;
                        s.ReplySid = 0;
                        step(s, id);
                    }
            }, null, ms, Timeout.Infinite));
            List<long> heroless = ids.FindAll(id => f.roles[id].hero_id == 0);
            int shown = f.rule == "attack_rank" ? RankScoreMs : RoundResultMs;
            at(shown, (s, id) => SendPlayOfTheGame(s, f, winCamp, heroless.Contains(id) ? null : best, held[id]));
            at(shown + InterludeMs, (s, id) => s.Send(new toc_fight_start_video()));
            int length = Math.Max(0, (int)(video * 1000) - ReplayDelayMs);
            at(shown + InterludeMs + length, (s, id) => s.Send(new toc_fight_stop_video()));
            // meanwhile the best player's highlight is sent again as it ran, its last part as long as the replay
            int[] h = best == null ? null : Highlight(f, best.actor);
            for (int i = h == null ? 0 : h[0]; h != null && i <= h[1]; i++)
            {
                toc_fight_base msg = f.sent[i].Value;
                int offset = f.sent[i].Key - f.sent[h[1]].Key + length - 100;
                if (offset >= 0)
                    at(shown + InterludeMs + offset, (s, id) => s.Send(msg));
            }
        }

        /// <summary>
        /// A player skips the play of the game: it ends at once for him.
        /// </summary>
        static void On(Session s, tos_fight_skip_video req)
        {
            Fight f = s.Player?.fight;
            if (f == null || !f.over || f.videoSkipped.Contains(s.Player.id))
                return;
            f.videoSkipped.Add(s.Player.id);
            s.Send(new toc_fight_skip_video());
        }

        /// <summary>
        /// Each battle played is a fight video of its best player, listed newest first, 10 a page.
        /// </summary>
        static void AddVideo(World world, Fight f, ProtoDefs.SettleInfo best)
        {
            p_fight_role r = best == null ? null : new List<p_fight_role>(f.roles.Values).Find(x => x.id == best.actor);
            Player p = r == null ? null : world.Get(r.pid);
            if (p == null)
                return;
            world.videos.Insert(0, new p_video_history
            {
                id = f.rid.ToString(), game_mode = f.rule, map = f.map, time = World.Now(),
                player = new p_video_player { player_id = p.id, name = p.data.name, icon = p.data.icon, vip_level = p.data.vip_level, head_frame_id = p.data.head_frame_id }
            });
        }

        static void On(Session s, tos_video_history_list req)
        {
            const int size = 10;
            List<p_video_history> all = s.World.videos;
            int pages = Math.Max(1, (all.Count + size - 1) / size), page = Math.Min(Math.Max(1, req.page), pages);
            s.Send(new toc_video_history_list
            {
                game_mode = req.game_mode, level = req.level, page = page, total_page = pages,
                list = all.GetRange((page - 1) * size, Math.Min(size, all.Count - (page - 1) * size)).ToArray()
            });
        }

        // ---- inside a battle ----

        /// <summary>
        /// Battle chat: the client sends 1 for its team and 0 for everyone, and reads 0 as team and anything else
        /// as everyone; a team line goes to the sender's camp only. An empty line is not passed on.
        /// </summary>
        static void On(Session s, tos_fight_chat req)
        {
            Fight f = s.Player?.fight;
            p_fight_role me;
            if (f == null || !f.roles.TryGetValue(s.Player.id, out me) || string.IsNullOrEmpty(req.msg))
                return;
            bool team = req.type == 1;
            toc_fight_chat msg = new toc_fight_chat { type = team ? 0 : 1, msg = req.msg, command_id = req.command_id, from = (int)s.Player.id };
            foreach (p_fight_role r in new List<p_fight_role>(f.roles.Values))
                if (!team || r.camp == me.camp)
                    Push(s, r.pid, msg);
        }

        /// <summary>
        /// The objective's state once the player's battle scene is loaded: the first target, locked until the
        /// rule's begin time (ConfigGameRule Time_begin) has passed, the time the round has left, and the seconds a
        /// camp holds the point to take it fully (ControlSeconds; the client reads a hundredth of it, the seconds a
        /// percent takes).
        /// </summary>
        static void On(Session s, tos_fight_res_load_done req)
        {
            Fight f = s.Player?.fight;
            if (f == null || f.over)
                return;
            float passed = (Environment.TickCount - f.start) / 1000f;
            s.Send(new toc_fight_update_target
            {
                target_id = 1, control_time = ControlSeconds, unlock_cd = Math.Max(0, IntCell(Tables.Row("ConfigGameRule", "Type", f.rule), "Time_begin") - passed), remain_time = Math.Max(0, f.roundTime - passed),
                camp_list = new[] { new target_camp_data { camp = 1, actor_list = new int[0] }, new target_camp_data { camp = 2, actor_list = new int[0] } }
            });
        }

        /// <summary>
        /// A kill in a battle (Die counts it on the killer's actor): a killer who uses a hero broadcast card
        /// has it shown to everyone in the battle, as the kind of ConfigHeroBroadCast his kills so far make.
        /// </summary>
        static void OnKill(Server server, Fight f, p_fight_role killer, p_fight_role killed)
        {
            Player p = server.World.Get(killer.pid);
            int uid;
            p_item card = p != null && p.options.TryGetValue("hero_broadcast", out uid) ? p.items.Find(it => it.uid == uid) : null;
            int kills = Kills(f, killer.pid);
            if (card != null)
                FightSend(server, f, new toc_fight_hero_broadcast { killed_actor_id = killed.id, item_id = card.item_id, actor_id = killer.id, broadcast_key_name = kills == 1 ? "kill" : kills == 2 ? "double_kill" : "multi_kill" });
        }
    }
}
