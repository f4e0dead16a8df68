// Stand-in for the game's server: play modes and matchmaking (a match starts at once
// with whoever is in the team or room), rooms, teams, and the battle entry and end (enter, game
// info, hero pick, settlement, result). The battle itself (moves, shots, robots) is in Battle.cs.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    static partial class Handlers
    {
        /// <summary>
        /// Sends to another player's session (as a push, sid 0); the sender's reply sid is kept.
        /// </summary>
        static void Push(Session s, long playerId, toc_base msg)
        {
            Session target = s.Server.Find(playerId);
            if (target == null)
                return;
            if (target == s)
            {
                s.Send(msg);
                return;
            }
            uint sid = s.ReplySid;
            target.ReplySid = 0;
            target.Send(msg);
            s.ReplySid = sid;
        }

        static p_player_info PlayerInfo(Player p, int pos)
        {
            return new p_player_info { player_id = p.id, name = p.data.name, icon = p.data.icon, level = p.data.level, honor = p.data.honor, room_pos = pos, vip_level = p.data.vip_level, head_frame_id = p.data.head_frame_id };
        }

        static p_team_player_info TeamPlayer(Session s, Player p)
        {
            return new p_team_player_info
            {
                id = p.id, name = p.data.name, sex = p.data.sex, icon = p.data.icon, online = s.Server.Find(p.id) != null, fight = p.fight != null,
                level = p.data.level, honor = p.data.honor, nick_name = p.data.nick_name, credit = p.credit, total_credit = p.totalCredit, vip_level = p.data.vip_level, head_frame_id = p.data.head_frame_id
            };
        }

        // ---- matchmaking ----

        static int MapFor(string rule)
        {
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigMapList"))
                if (Array.IndexOf(Cell(row, "CanUsingMode").Split(';'), rule) >= 0)
                    return IntCell(row, "MapId");
            return 0;
        }

        /// <summary>
        /// No waiting for other players: the player's team (if the player leads one) enters a battle at once; a ladder
        /// search joins, on camp 2, a ladder battle still in its hero pick with no one on camp 2, so two players meet.
        /// </summary>
        static void On(Session s, tos_player_start_match req)
        {
            Player me = s.Player;
            if (me != null && me.fight != null && me.fight.over)
                me.fight = null;
            if (me == null || me.fight != null)
                return;
            string rule = req.rules != null && req.rules.Length > 0 ? req.rules[0] : req.match_type;
            if (Tables.Row("ConfigGameRule", "Type", rule) == null)
            {
                Err(s, "player", "start_match", "This mode is not open.");
                return;
            }
            List<Player> players = new List<Player> { me };
            Team t;
            if (s.World.teams.TryGetValue(me.teamId, out t))
            {
                if (t.leader != me.id)
                    return;
                players = t.members.ConvertAll(id => s.World.Get(id));
            }
            if (CreditLimited(s, players, new Fight { type = req.match_type == "pvp_4" ? "match#4" : req.match_type, rule = rule }))
                return;
            // the client reads the ladder's fight ("pvp_4") as "match#4" (its settlement's score and rank-up)
            string type = req.match_type == "pvp_4" ? "match#4" : req.match_type;
            Fight open = type != "match#4" ? null : new List<Fight>(s.Server.Fights.Values).Find(f => f.type == type && f.rule == rule && FightState(f).state == 2 && !new List<p_fight_role>(f.roles.Values).Exists(r => r.camp == 2));
            if (open == null)
            {
                StartFight(s, players, type, rule, MapFor(rule), null).stage = req.stage;
                return;
            }
            foreach (Player p in players)
            {
                int actor = open.actors.Count + 1;
                while (open.actors.ContainsKey(actor))
                    actor++;
                p_fight_role r = NewRole(p, actor, 2, 0);
                AddActor(open, r, false);
                // those already in the battle see him join; he has himself in the game info he enters with
                FightSend(s, open, new toc_fight_join { role = r });
                open.roles[p.id] = r;
                p.fight = open;
                SendEnter(s, open, r);
            }
        }

        static void On(Session s, tos_player_stop_match req)
        {
            Team t;
            if (s.Player != null && s.World.teams.TryGetValue(s.Player.teamId, out t))
                foreach (long id in t.members)
                    Push(s, id, new toc_team_state { state = 0, leader = t.leader });
        }

        static Fight StartFight(Session s, List<Player> players, string type, string rule, int map, Room room)
        {
            Fight f = new Fight { rid = s.World.nextFightId++, type = type, rule = rule, map = map, start = Environment.TickCount };
            Dictionary<string, string> ruleRow = Tables.Row("ConfigGameRule", "Type", rule);
            int roundTime = IntCell(ruleRow, "GameTime");
            if (roundTime > 0)
                f.roundTime = roundTime;
            f.reviveTime = FloatCell(ruleRow, "ReviveTime");
            s.Server.Fights[f.rid] = f;
            int actor = 1;
            // a corps match has no hero selection (UISystem shows the battle at once): its players enter with the first hero
            int hero = type.Contains("corps") ? IntCell(Tables.Rows("ConfigHero")[0], "ID") : 0;
            foreach (Player p in players)
            {
                int camp = room != null && room.pos.ContainsKey(p.id) && room.pos[p.id] % 2 == 0 ? 2 : 1;
                f.roles[p.id] = NewRole(p, actor++, camp, hero);
                AddActor(f, f.roles[p.id], false);
                p.fight = f;
            }
            AddRobots(f, room);
            Server server = s.Server;
            foreach (p_fight_role r in f.roles.Values)
                SendEnter(s, f, r);
            f.timer = new Timer(o => { lock (server.World) EndFight(server, f, 0); }, null, (int)(f.roundTime * 1000), Timeout.Infinite);
            return f;
        }

        /// <summary>
        /// A player's role in a battle as the actor given, on the camp given, with the hero given (0: picked in it).
        /// </summary>
        static p_fight_role NewRole(Player p, int actor, int camp, int hero)
        {
            return new p_fight_role
            {
                id = actor, pid = p.id, camp = camp, name = p.data.name, icon = p.data.icon, level = p.data.level, honor = p.data.honor,
                team_id = p.teamId, corps_id = p.corpsId, vip_level = p.data.vip_level, head_frame_id = p.data.head_frame_id, pos = new float[5], state = 1,
                hero_id = hero, select_hero_id = hero, disp_part = hero != 0 ? DispPart(p, hero) : null
            };
        }

        /// <summary>
        /// A player enters the battle as his role.
        /// </summary>
        static void SendEnter(Session s, Fight f, p_fight_role r)
        {
            Server server = s.Server;
            // The fight link is the stand-in's own address; the handle (rhd) names the actor.
            Push(s, r.pid, new toc_fight_enter { type = f.type, rid = f.rid, map = f.map, rule = f.rule, myid = r.id, round_time = f.roundTime, server_addr = server.Battle.Address.Address.ToString(), server_port = server.Battle.Address.Port, rhd = (uint)r.id });
            // The game info follows on the fight link (held until the client's first message there), so it comes
            // before the heroes' places that answer that message: the client keeps it while it loads the map.
            server.Battle.Send(f, r.pid, GameInfo(f));
        }

        /// <summary>
        /// The skins the hero shows: the ones equipped on it, else its default skins (a robot's: p null).
        /// </summary>
        static string[] DispPart(Player p, int heroId)
        {
            List<string> parts = new List<string>();
            p_bag bag = null;
            p?.bags.TryGetValue(heroId, out bag);
            int[] equipped = bag == null ? new int[0] : new[] { bag.equip_list.ROLE, bag.equip_list.WEAPON1 };
            string[] tables = { "ConfigItemHeroSkin", "ConfigItemWeaponSkin" };
            for (int i = 0; i < tables.Length; i++)
            {
                p_item item = i < equipped.Length ? p.items.Find(it => it.uid == equipped[i]) : null;
                if (item != null)
                {
                    parts.Add(item.item_id.ToString());
                    continue;
                }
                foreach (Dictionary<string, string> row in Tables.Rows(tables[i]))
                    if (HeroOf(row) == heroId && Cell(row, "IsDefault").ToLower() == "true")
                    {
                        parts.Add(Cell(row, "ID"));
                        break;
                    }
            }
            return parts.ToArray();
        }

        /// <summary>
        /// To the battle's players on their fight link (the sender's copy answers his request), to its
        /// watchers on their connection.
        /// </summary>
        static void FightSend(Session s, Fight f, toc_base msg)
        {
            Number(f, msg);
            foreach (long id in new List<long>(f.roles.Keys))
                s.Server.Battle.Send(f, id, msg, s.Server.Find(id) == s ? s.ReplySid : 0);
            foreach (long id in f.watchers.ToArray())
                Push(s, id, msg);
        }

        /// <summary>
        /// Back into a battle the player left by disconnecting: enter and game info again.
        /// </summary>
        static void On(Session s, tos_player_reconnect_match req)
        {
            s.Send(new toc_player_reconnect_match());
            Fight f = s.Player?.fight;
            p_fight_role r;
            if (f == null || f.over || !f.roles.TryGetValue(s.Player.id, out r))
                return;
            s.Send(new toc_fight_enter { type = f.type, rid = f.rid, map = f.map, rule = f.rule, myid = r.id, round_time = f.roundTime, server_addr = s.Server.Battle.Address.Address.ToString(), server_port = s.Server.Battle.Address.Port, rhd = (uint)r.id });
            s.Send(GameInfo(f));
        }

        static void On(Session s, tos_player_giveup_match req)
        {
            s.Send(new toc_player_giveup_match());
            if (s.Player?.fight != null)
                On(s, new tos_fight_leave());
        }

        static void On(Session s, tos_fight_select_hero req)
        {
            p_fight_role r;
            if (s.Player?.fight != null && s.Player.fight.roles.TryGetValue(s.Player.id, out r))
                r.select_hero_id = req.hero_id;
        }

        static void On(Session s, tos_fight_change_hero req)
        {
            Fight f = s.Player?.fight;
            p_fight_role r;
            if (f == null || !f.roles.TryGetValue(s.Player.id, out r) || req.hero_id == 0)
                return;
            r.hero_id = req.hero_id;
            r.select_hero_id = req.hero_id;
            r.disp_part = DispPart(s.Player, req.hero_id);
            SetHero(f.actors[r.id], req.hero_id);
            FightSend(s, f, new toc_fight_change_hero { from = r.id, hero_id = req.hero_id });
            FightSend(s, f, new toc_fight_disppart { from = r.id, disp_part = r.disp_part });
            Spawn(s.Server, f, f.actors[r.id]);
        }

        static void On(Session s, tos_fight_battle_settle req)
        {
            p_fight_role r;
            if (s.Player?.fight != null && s.Player.fight.roles.TryGetValue(s.Player.id, out r))
                s.Send(new toc_fight_battle_settle { actor = r.id, actor_info = new[] { new FightProto.p_actor_settle { actor_id = r.id, hero_id = r.hero_id } } });
        }

        /// <summary>
        /// The seconds a closing ladder battle (one left by a player) lasts.
        /// </summary>
        const int SceneCloseSeconds = 10;

        /// <summary>
        /// Leaving a battle takes the player back to the hall (JSON player.leave_scene); a battle left
        /// by everyone ends.
        /// </summary>
        static void On(Session s, tos_fight_leave req)
        {
            Fight f = s.Player?.fight;
            if (f == null)
            {
                LeaveWatch(s);
                return;
            }
            // the play of the game's end leaves an ended battle too; the settlement's leave button is what leaves it
            // (a training battle has no settlement: its play of the game's end leaves)
            if (f.over && !req.is_kick_out && Cell(Tables.Row("ConfigGameRule", "Type", f.rule), "GameType") != "hero_teach")
                return;
            p_fight_role r = f.roles[s.Player.id];
            if (!f.over)
                Record(s.Player, f, r, false, true);
            f.roles.Remove(s.Player.id);
            s.Player.fight = null;
            FightSend(s, f, new toc_fight_leave { from = r.id, val = r.id });
            s.SendJson("player", "leave_scene", "normal");
            if (f.roles.Count == 0)
            {
                f.over = true;
                f.timer.Dispose();
            }
            // a ladder battle left midway by one who has others stay closes: they see its countdown (PanelMatchEndTip)
            // and it ends when that runs out, moving no rank score
            else if (!f.over && !f.sceneClose && CareerMode(f) == "ladder_fight")
            {
                f.sceneClose = true;
                FightSend(s, f, new toc_fight_scene_close { delay_time = SceneCloseSeconds });
                f.timer.Change(SceneCloseSeconds * 1000, Timeout.Infinite);
            }
        }

        /// <summary>
        /// A like on a player's settlement counts once per liker and battle; all in the battle see the count.
        /// </summary>
        static void On(Session s, tos_player_end_settle_like req)
        {
            Fight f = s.Player?.fight;
            Player p = s.World.Get(req.player_id);
            if (f == null || p == null || p == s.Player || !f.roles.ContainsKey(p.id) || !Take(s.Player, "like:" + f.rid + ":" + p.id))
                return;
            p.likes++;
            f.roles[p.id].praised++;
            FightSend(s, f, new toc_player_end_settle_like { actor = req.actor, player_id = p.id, settle_like = f.roles[p.id].praised });
        }

        static void Record(Player p, Fight f, p_fight_role r, bool win, bool leave)
        {
            p.history.Insert(0, new p_match_record { time = World.Now(), is_leave = leave, is_win = win, hero_id = r.hero_id, game_mode = CareerMode(f), kill_sum = f.actors.ContainsKey(r.id) ? f.actors[r.id].kills : 0, dead_sum = f.actors.ContainsKey(r.id) ? f.actors[r.id].deaths : 0, gold_keys = new string[0], silver_keys = new string[0], copper_keys = new string[0] });
            p.matchCount++;
            if (win)
                p.winCount++;
            ChangeCredit(p, f, leave);
        }

        /// <summary>
        /// Ends a battle: the camp with more kills wins (the rule counts kills, robots' and kills of robots
        /// included); on a tie winCamp, else the camp with more players left (camp 1 on a tie); each player gets
        /// the result and the settlement, and the battle counts for missions and the career.
        /// </summary>
        static void EndFight(Server server, Fight f, int winCamp)
        {
            if (f.over)
                return;
            f.over = true;
            f.timer.Dispose();
            int[] count = new int[3];
            foreach (p_fight_role r in f.roles.Values)
                count[Math.Min(2, Math.Max(0, r.camp))]++;
            if (f.campKills[1] != f.campKills[2])
                winCamp = f.campKills[1] > f.campKills[2] ? 1 : 2;
            else if (winCamp == 0)
                winCamp = count[2] > count[1] ? 2 : 1;
            float time = (Environment.TickCount - f.start) / 1000f;
            List<p_result_player> players = new List<p_result_player>();
            List<ProtoDefs.SettleInfo> info = new List<ProtoDefs.SettleInfo>();
            // the players still in the battle and its robots each have a row
            foreach (p_fight_role r in Heroes(f))
            {
                players.Add(new p_result_player { name = r.name, player_id = r.pid, game_time = time, actor_id = r.id, level = r.level, camp = r.camp, icon = r.icon, hero_type = r.hero_id, vip_level = r.vip_level, head_frame_id = r.head_frame_id });
                info.Add(SettleOf(f, server.World.Get(r.pid), r, time, winCamp));
            }
            RankSettle(info);
            // the best is the first ranked with a hero (a player who never picked one has nothing to show)
            ProtoDefs.SettleInfo best = info.Find(i => i.hero_id != 0);
            AddVideo(server.World, f, best);
            Dictionary<long, List<toc_base>> held = new Dictionary<long, List<toc_base>>();
            foreach (p_fight_role r in f.roles.Values)
            {
                Session target = server.Find(r.pid);
                Player p = server.World.Get(r.pid);
                Record(p, f, r, r.camp == winCamp, false);
                if (best != null && best.actor == r.id)
                    p.mvpCount++;
                if (target != null)
                    target.ReplySid = 0;
                if (r.camp == winCamp)
                {
                    AddWinBox(target, p);
                    p.data.stage = Math.Max(p.data.stage, f.stage);
                }
                toc_fight_end_settle_reward reward = SettleReward(target, p, f, r, r.camp == winCamp, time);
                if (target == null)
                    continue;
                SendRoundResult(target, f, winCamp, best);
                target.Send(new toc_fight_game_result
                {
                    players = players.ToArray(), game_time = time, win_camp = winCamp, game_type = f.rule, win_type = "normal", game_round = 1,
                    camp_info = new[] { new p_camp_result { camp = 1, win = winCamp == 1 ? 1 : 0 }, new p_camp_result { camp = 2, win = winCamp == 2 ? 1 : 0 } }
                });
                held[r.pid] = new List<toc_base> { new toc_fight_end_settle { win_camp = winCamp, level = p.data.level, info = info.ToArray(), board_list = new p_end_board_info[0], scene_type = f.rule }, reward };
                UpdateMissions(target);
            }
            RunPlayOfTheGame(server, f, winCamp, best, held);
            EndWatch(server, f);
        }

        // ---- rooms ----

        static void SendRoom(Session s, Room room)
        {
            List<p_player_info> players = new List<p_player_info>(), spectators = new List<p_player_info>(), referees = new List<p_player_info>();
            foreach (KeyValuePair<long, int> kv in room.pos)
                players.Add(kv.Key < 0 ? new p_player_info { player_id = kv.Key, name = room.robots[kv.Key], level = 1, room_pos = kv.Value } : PlayerInfo(s.World.Get(kv.Key), kv.Value));
            foreach (long id in room.spectators)
                spectators.Add(PlayerInfo(s.World.Get(id), -1));
            foreach (long id in room.referees)
                referees.Add(PlayerInfo(s.World.Get(id), -1));
            toc_room_info info = new toc_room_info { leader = room.leader, players = players.ToArray(), referees = referees.ToArray(), spectators = spectators.ToArray(), rule = room.rule, map = room.map, max_player = room.max_player };
            foreach (long id in Members(room))
                Push(s, id, info);
        }

        /// <summary>
        /// Everyone in the room: players, then referees, then spectators.
        /// </summary>
        static List<long> Members(Room room)
        {
            List<long> ids = new List<long>(room.pos.Keys);
            ids.AddRange(room.referees);
            ids.AddRange(room.spectators);
            return ids;
        }

        static Room MyRoom(Session s)
        {
            Room room;
            return s.Player != null && s.World.rooms.TryGetValue(s.Player.roomId, out room) ? room : null;
        }

        /// <summary>
        /// Seats run from 1 to max_player as the client reads them: odd seats are side 1, even seats side 2.
        /// </summary>
        static int FreePos(Room room, int from, int to, int step = 1)
        {
            for (int i = from; i < to; i += step)
                if (!room.pos.ContainsValue(i))
                    return i;
            return -1;
        }

        /// <summary>
        /// Side 1 takes an odd seat, side 2 an even one, side 0 the first free seat.
        /// </summary>
        static void JoinRoom(Session s, Room room, Player p, int side = 0)
        {
            int pos = side == 0 ? FreePos(room, 1, room.max_player + 1) : FreePos(room, side, room.max_player + 1, 2);
            if (pos < 0)
            {
                Err(s, "room", "join", "The room is full.");
                return;
            }
            room.pos[p.id] = pos;
            p.roomId = room.id;
            SendRoom(s, room);
        }

        static void On(Session s, tos_room_create_room req)
        {
            if (s.Player == null || MyRoom(s) != null)
                return;
            Room room = new Room { id = s.World.nextRoomId++, leader = s.Player.id };
            room.map = MapFor(room.rule);
            s.World.rooms[room.id] = room;
            JoinRoom(s, room, s.Player);
        }

        static void On(Session s, tos_room_info req)
        {
            Room room = MyRoom(s);
            if (room != null)
                SendRoom(s, room);
        }

        static void On(Session s, tos_room_set_rule req)
        {
            Room room = MyRoom(s);
            if (room == null || room.leader != s.Player.id)
                return;
            room.rule = req.rule;
            room.map = req.map;
            room.max_player = Math.Max(room.pos.Count, req.max_player);
            SendRoom(s, room);
        }

        static void On(Session s, tos_room_change_side req)
        {
            Room room = MyRoom(s);
            if (room == null || !room.pos.ContainsKey(s.Player.id))
                return;
            int pos = FreePos(room, room.pos[s.Player.id] % 2 == 1 ? 2 : 1, room.max_player + 1, 2);
            if (pos >= 0)
                room.pos[s.Player.id] = pos;
            SendRoom(s, room);
        }

        /// <summary>
        /// Identity 0 plays on the side asked for, 1 referees (PanelPersonRoom's referee seats), any other watches.
        /// </summary>
        static void On(Session s, tos_room_change_identity req)
        {
            Room room = MyRoom(s);
            if (room == null)
                return;
            room.pos.Remove(s.Player.id);
            room.spectators.Remove(s.Player.id);
            room.referees.Remove(s.Player.id);
            if (req.identity == 0)
                JoinRoom(s, room, s.Player, req.side);
            else
            {
                (req.identity == 1 ? room.referees : room.spectators).Add(s.Player.id);
                SendRoom(s, room);
            }
        }

        static void LeaveRoom(Session s, Room room, Player p, string reason)
        {
            toc_room_leave_room msg = new toc_room_leave_room { player = p.id, reason = reason };
            List<long> members = Members(room);
            foreach (long id in members)
                Push(s, id, msg);
            room.pos.Remove(p.id);
            room.spectators.Remove(p.id);
            room.referees.Remove(p.id);
            p.roomId = 0;
            members.Remove(p.id);
            members.RemoveAll(id => id < 0);
            if (members.Count == 0)
            {
                s.World.rooms.Remove(room.id);
                return;
            }
            if (room.leader == p.id)
                room.leader = members[0];
            SendRoom(s, room);
        }

        static void On(Session s, tos_room_leave_room req)
        {
            Room room = MyRoom(s);
            if (room != null)
                LeaveRoom(s, room, s.Player, "leave");
        }

        static void On(Session s, tos_room_kick req)
        {
            Room room = MyRoom(s);
            Player p = s.World.Get(req.player_id);
            if (room != null && p != null && room.leader == s.Player.id && p.roomId == room.id && p != s.Player)
                LeaveRoom(s, room, p, "kicked");
            // a robot (negative id) leaves its seat
            else if (room != null && room.leader == s.Player.id && room.robots.Remove(req.player_id))
            {
                room.pos.Remove(req.player_id);
                foreach (long id in Members(room))
                    Push(s, id, new toc_room_leave_room { player = req.player_id, reason = "kicked" });
                SendRoom(s, room);
            }
        }

        static void On(Session s, tos_room_invite req)
        {
            Room room = MyRoom(s);
            if (room == null)
                return;
            foreach (long id in req.player_id_list ?? new long[0])
                Push(s, id, new toc_room_invite { player = PlayerInfo(s.Player, room.pos.ContainsKey(s.Player.id) ? room.pos[s.Player.id] : -1), room_id = room.id, rule = room.rule, map = room.map, invite_type = req.invite_type });
        }

        static void On(Session s, tos_room_accept_invite req)
        {
            Room room;
            if (s.Player != null && s.Player.roomId == 0 && s.World.rooms.TryGetValue(req.room_id, out room))
                JoinRoom(s, room, s.Player);
        }

        static void On(Session s, tos_room_refuse_invite req)
        {
            Room room;
            if (s.Player != null && s.World.rooms.TryGetValue(req.room_id, out room))
                Push(s, room.leader, new toc_room_refuse_invite { player = PlayerInfo(s.Player, -1) });
        }

        static void On(Session s, tos_room_chat req)
        {
            Room room = MyRoom(s);
            if (room == null)
                return;
            toc_room_chat msg = new toc_room_chat { player = PlayerInfo(s.Player, room.pos.ContainsKey(s.Player.id) ? room.pos[s.Player.id] : -1), msg = req.msg };
            foreach (long id in Members(room))
                Push(s, id, msg);
        }

        static void On(Session s, tos_room_start_game req)
        {
            Room room = MyRoom(s);
            if (room == null || room.leader != s.Player.id)
                return;
            List<Player> players = new List<Player>();
            foreach (long id in room.pos.Keys)
                if (id > 0)
                    players.Add(s.World.Get(id));
            foreach (long id in room.pos.Keys)
                Push(s, id, new toc_room_start_game());
            StartFight(s, players, "room", room.rule, room.map != 0 ? room.map : MapFor(room.rule), room);
        }

        // ---- teams ----

        static Team MyTeam(Session s)
        {
            Team t;
            return s.Player != null && s.World.teams.TryGetValue(s.Player.teamId, out t) ? t : null;
        }

        static void SendTeam(Session s, Team t)
        {
            toc_team_info info = new toc_team_info
            {
                id = t.id, leader = t.leader, name = t.name, open = t.open, verify_join = t.verify_join, verify_range = t.verify_range, type = t.type,
                players = t.members.ConvertAll(id => TeamPlayer(s, s.World.Get(id))).ToArray()
            };
            foreach (long id in t.members)
                Push(s, id, info);
        }

        static void JoinTeam(Session s, Team t, Player p)
        {
            if (p.teamId != 0 || t.members.Count >= 6)
                return;
            t.members.Add(p.id);
            p.teamId = t.id;
            Push(s, p.id, new toc_team_join());
            SendTeam(s, t);
        }

        static void On(Session s, tos_team_create req)
        {
            if (s.Player == null || s.Player.teamId != 0)
                return;
            Team t = new Team { id = s.World.nextTeamId++, leader = s.Player.id, name = req.name, open = req.open, verify_join = req.verify_join, verify_range = req.verify_range, type = req.type, create_time = World.Now() };
            s.World.teams[t.id] = t;
            t.members.Add(s.Player.id);
            s.Player.teamId = t.id;
            s.Send(new toc_team_create { team_id = t.id });
            SendTeam(s, t);
        }

        static void On(Session s, tos_team_list req)
        {
            List<toc_team_list.p_team> teams = new List<toc_team_list.p_team>();
            foreach (Team t in s.World.teams.Values)
            {
                if (!t.open)
                    continue;
                Player leader = s.World.Get(t.leader);
                teams.Add(new toc_team_list.p_team { team_id = t.id, team_name = t.name, leader_name = leader.data.name, leader_icon = leader.data.icon, cnt = (byte)t.members.Count, verify_join = t.verify_join, verify_range = t.verify_range, create_time = t.create_time });
            }
            s.Send(new toc_team_list { page = Math.Max(1, req.page), total_page = 1, teams = teams.ToArray() });
        }

        static void On(Session s, tos_team_member_list req)
        {
            Team t;
            if (!s.World.teams.TryGetValue(req.team_id, out t))
                return;
            s.Send(new toc_team_member_list { members = t.members.ConvertAll(id => { Player p = s.World.Get(id); return new toc_team_member_list.p_member { name = p.data.name, icon = p.data.icon, level = p.data.level }; }).ToArray() });
        }

        static void On(Session s, tos_team_invite req)
        {
            Team t = MyTeam(s);
            if (t == null)
                return;
            foreach (long id in req.player_id_list ?? new long[0])
                Push(s, id, new toc_team_invite { team_id = t.id, player = TeamPlayer(s, s.Player), invite_type = req.invite_type });
        }

        static void On(Session s, tos_team_accept_invite req)
        {
            Team t;
            if (s.Player != null && s.World.teams.TryGetValue(req.team_id, out t))
                JoinTeam(s, t, s.Player);
        }

        /// <summary>
        /// An application joins at once where the team waives verification (verify_join 1, as TeamListItemRender
        /// reads it) or the applicant's score title reaches its verify_range (2); else it goes to its leader.
        /// </summary>
        static void On(Session s, tos_team_apply req)
        {
            Team t;
            if (s.Player == null || !s.World.teams.TryGetValue(req.team_id, out t))
                return;
            if (t.verify_join == 3 || t.verify_join == 2 && ScoreTitleId(s.Player.data.honor) < t.verify_range)
                Push(s, t.leader, new toc_team_apply { player = TeamPlayer(s, s.Player) });
            else
                JoinTeam(s, t, s.Player);
        }

        static void On(Session s, tos_team_accept_apply req)
        {
            Team t = MyTeam(s);
            Player p = s.World.Get(req.player_id);
            if (t != null && p != null && t.leader == s.Player.id)
                JoinTeam(s, t, p);
        }

        static void LeaveTeam(Session s, Team t, Player p, bool kicked)
        {
            toc_team_leave msg = new toc_team_leave { player_id = p.id };
            foreach (long id in t.members)
                Push(s, id, msg);
            if (kicked)
                Push(s, p.id, new toc_team_kick { team_id = t.id });
            t.members.Remove(p.id);
            p.teamId = 0;
            if (t.members.Count == 0)
            {
                s.World.teams.Remove(t.id);
                return;
            }
            if (t.leader == p.id)
                t.leader = t.members[0];
            SendTeam(s, t);
        }

        static void On(Session s, tos_team_leave req)
        {
            Team t = MyTeam(s);
            if (t != null)
                LeaveTeam(s, t, s.Player, false);
        }

        static void On(Session s, tos_team_kick req)
        {
            Team t = MyTeam(s);
            Player p = s.World.Get(req.player_id);
            if (t != null && p != null && t.leader == s.Player.id && p.teamId == t.id && p != s.Player)
                LeaveTeam(s, t, p, true);
        }

        static void On(Session s, tos_team_assign req)
        {
            Team t = MyTeam(s);
            if (t != null && t.leader == s.Player.id && t.members.Contains(req.player_id))
            {
                t.leader = req.player_id;
                SendTeam(s, t);
            }
        }

        static void On(Session s, tos_team_change_info req)
        {
            Team t = MyTeam(s);
            if (t == null || t.leader != s.Player.id)
                return;
            t.name = req.name;
            t.open = req.open;
            t.verify_join = req.verify_join;
            t.verify_range = req.verify_range;
            SendTeam(s, t);
        }

        static void On(Session s, tos_team_chat req)
        {
            Team t = MyTeam(s);
            if (t == null)
                return;
            toc_team_chat msg = new toc_team_chat { player = TeamPlayer(s, s.Player), msg = req.msg };
            foreach (long id in t.members)
                Push(s, id, msg);
        }

        /// <summary>
        /// The players of the last battle (other than the player).
        /// </summary>
        static void On(Session s, tos_team_last_fight_list req)
        {
            List<p_team_player_info> list = new List<p_team_player_info>();
            foreach (Player p in s.World.All)
                if (p != s.Player && p.history.Count > 0 && s.Player?.history.Count > 0 && p.history[0].time == s.Player.history[0].time)
                    list.Add(TeamPlayer(s, p));
            s.Send(new toc_team_last_fight_list { list = list.ToArray() });
        }

        static void On(Session s, tos_team_new_recruit req)
        {
            Team t = MyTeam(s);
            if (t == null)
                return;
            p_recruit r = new p_recruit { team_id = t.id, name = s.Player.data.name, icon = s.Player.data.icon, words = req.words };
            s.World.recruits.RemoveAll(x => x.team_id == t.id);
            s.World.recruits.Add(r);
            foreach (Player p in s.World.All)
                Push(s, p.id, new toc_team_new_recruit { recruit = r });
        }

        static void On(Session s, tos_team_recruit_list req)
        {
            s.World.recruits.RemoveAll(r => !s.World.teams.ContainsKey(r.team_id));
            s.Send(new toc_team_recruit_list { recruits = s.World.recruits.ToArray() });
        }
    }
}
