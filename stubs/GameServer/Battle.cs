// Stand-in for the game's battle server: the fight link the client opens (UDP, on the game-server
// stand-in's own address and port) and the battle itself as a plain server runs it: life, shots and
// their hits, damage from the weapon's bullet row (ConfigBullet), death with kill counts, revive after
// the rule's ReviveTime (ConfigGameRule), ammo by the weapon's ClipSize (ConfigWeapon) and reload.
// Answers go back on the fight link. Robots stand still as heroes on their side.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace GameServer
{
    /// <summary>
    /// One hero in a battle, player or robot: what the server keeps beside its p_fight_role.
    /// </summary>
    internal class Actor
    {
        public p_fight_role role;
        public bool robot;
        public int maxLife, ammo, clip, kills, deaths;
        public Timer revive;
    }

    partial class Fight
    {
        /// <summary>
        /// Every hero by actor id, players and robots.
        /// </summary>
        public Dictionary<int, Actor> actors = new Dictionary<int, Actor>();
        public float reviveTime = 5f;
        public int[] campKills = new int[3];
        /// <summary>
        /// The fight messages sent to all its players, numbered from 1 (msgId), with when each was sent (ms after the start).
        /// </summary>
        public List<KeyValuePair<int, toc_fight_base>> sent = new List<KeyValuePair<int, toc_fight_base>>();
        /// <summary>
        /// Each player's fight link (where his last datagram came from), and what waits for it.
        /// </summary>
        public Dictionary<long, IPEndPoint> links = new Dictionary<long, IPEndPoint>();
        public Dictionary<long, List<byte[]>> pending = new Dictionary<long, List<byte[]>>();
        /// <summary>
        /// What went to each player's link lately, with when (ms), to send again to the next link he opens.
        /// </summary>
        public Dictionary<long, List<KeyValuePair<int, byte[]>>> recent = new Dictionary<long, List<KeyValuePair<int, byte[]>>>();
    }

    partial class Room
    {
        /// <summary>
        /// Robots by their (negative) id, as seated in pos.
        /// </summary>
        public Dictionary<long, string> robots = new Dictionary<long, string>();
    }

    /// <summary>
    /// The fight link: UDP datagrams [UInt32 sid][UInt32 checksum][UInt32 handle][UInt32 battle id]
    /// [Int32 message id][message], all after the sid masked as the client's 점 masks them. The handle
    /// is the actor id toc_fight_enter gave (rhd), the battle id its rid. Answers go back as 점's
    /// UdpReceiveLoop and TryReceive read them: [UInt16 length][UInt32 seed][UInt32 checksum][Int32 message
    /// id][message], masked after the seed by it.
    /// </summary>
    public class BattleLink
    {
        /// <summary>
        /// How long what went to a link is sent again to the next one the player opens.
        /// </summary>
        const int ResendMs = 500;
        readonly Server m_server;
        readonly UdpClient m_udp;
        volatile bool m_running;
        int m_seed;

        public IPEndPoint Address { get { return (IPEndPoint)m_udp.Client.LocalEndPoint; } }

        public BattleLink(Server server, IPEndPoint address)
        {
            m_server = server;
            m_udp = new UdpClient(address);
        }

        public void Start()
        {
            m_running = true;
            new Thread(ReadLoop) { IsBackground = true, Name = "fight link" }.Start();
        }

        public void Stop()
        {
            m_running = false;
            m_udp.Close();
        }

        void ReadLoop()
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            while (m_running)
            {
                byte[] data;
                try
                {
                    data = m_udp.Receive(ref from);
                }
                catch (Exception)
                {
                    if (!m_running)
                        return;
                    continue;
                }
                if (data.Length < 20)
                    continue;
                uint sid = BitConverter.ToUInt32(data, 0);
                Codec.Mask(data, sid ^ (uint)data.Length, 4, data.Length - 4);
                if (BitConverter.ToUInt32(data, 4) != Codec.Checksum(data, 8, data.Length))
                {
                    Console.Error.WriteLine("[fight] bad checksum from {0}", from);
                    continue;
                }
                m_server.HandleFight(BitConverter.ToUInt32(data, 8), BitConverter.ToUInt32(data, 12), sid, data, 16, new IPEndPoint(from.Address, from.Port));
            }
        }

        /// <summary>
        /// A fight message to a player of the battle, on his fight link (kept until he has one), with the
        /// sid of the request it answers (0 for a push).
        /// </summary>
        internal void Send(Fight f, long playerId, toc_base msg, uint sid = 0)
        {
            msg.sid = sid;
            Send(f, playerId, Codec.Packet(msg));
        }

        internal void Send(Fight f, long playerId, byte[] packet)
        {
            IPEndPoint to;
            if (!f.links.TryGetValue(playerId, out to))
            {
                if (!f.pending.ContainsKey(playerId))
                    f.pending[playerId] = new List<byte[]>();
                f.pending[playerId].Add(packet);
                return;
            }
            if (!f.recent.ContainsKey(playerId))
                f.recent[playerId] = new List<KeyValuePair<int, byte[]>>();
            f.recent[playerId].RemoveAll(m => Environment.TickCount - m.Key > ResendMs);
            f.recent[playerId].Add(new KeyValuePair<int, byte[]>(Environment.TickCount, packet));
            Write(packet, to);
        }

        /// <summary>
        /// The player's fight link is at this address: what waited for his first link goes there; on a new link
        /// (a client that opens one drops what it had not read from the old) what went to the old in the last ResendMs.
        /// </summary>
        internal void Link(Fight f, long playerId, IPEndPoint to)
        {
            IPEndPoint old = f.links.GetValueOrDefault(playerId);
            f.links[playerId] = to;
            List<byte[]> waiting;
            List<KeyValuePair<int, byte[]>> recent;
            if (f.pending.Remove(playerId, out waiting))
                foreach (byte[] m in waiting)
                    Write(m, to);
            else if (!to.Equals(old) && f.recent.TryGetValue(playerId, out recent))
                foreach (KeyValuePair<int, byte[]> m in recent)
                    if (Environment.TickCount - m.Key <= ResendMs)
                        Write(m.Value, to);
        }

        void Write(byte[] packet, IPEndPoint to)
        {
            byte[] data = new byte[10 + packet.Length];
            BitConverter.GetBytes((ushort)(data.Length - 2)).CopyTo(data, 0);
            uint seed = (uint)Interlocked.Increment(ref m_seed);
            BitConverter.GetBytes(seed).CopyTo(data, 2);
            packet.CopyTo(data, 10);
            BitConverter.GetBytes(Codec.Checksum(data, 10, data.Length)).CopyTo(data, 6);
            Codec.Mask(data, seed, 6, data.Length - 6);
            try
            {
                m_udp.Send(data, data.Length, to);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[fight] send to {0}: {1}", to, e.Message);
            }
        }
    }

    partial class Server
    {
        BattleLink m_battle;
        /// <summary>
        /// Battles by id, for the fight link.
        /// </summary>
        internal readonly Dictionary<uint, Fight> Fights = new Dictionary<uint, Fight>();

        /// <summary>
        /// The fight link listens on the game server's own address and port (UDP).
        /// </summary>
        public BattleLink Battle { get { return m_battle ?? (m_battle = new BattleLink(this, (IPEndPoint)m_listener.LocalEndpoint)); } }

        /// <summary>
        /// A request read from the fight link: handled as from the session of the player who owns
        /// the actor, the reply carrying the datagram's sid.
        /// </summary>
        internal void HandleFight(uint actorId, uint rid, uint sid, byte[] data, int offset, IPEndPoint from)
        {
            Type type;
            MethodInfo handler;
            int id = BitConverter.ToInt32(data, offset);
            if (!m_requests.TryGetValue(id, out type) || !m_handlers.TryGetValue(type, out handler))
            {
                Console.WriteLine("[fight] request id {0}: no handler", id);
                return;
            }
            tos_base req;
            try
            {
                req = (tos_base)Codec.Read(new BinaryReader(new MemoryStream(data, offset + 4, data.Length - offset - 4)), type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[fight] bad {0}: {1}", type.Name, e.Message);
                return;
            }
            req.sid = sid;
            lock (World)
            {
                Fight f;
                Actor a;
                Session s;
                if (!Fights.TryGetValue(rid, out f) || !f.actors.TryGetValue((int)actorId, out a) || a.robot || (s = Find(a.role.pid)) == null)
                    return;
                if (!from.Equals(f.links.GetValueOrDefault(a.role.pid)))
                    Console.WriteLine("[fight] {0}'s fight link at {1}", a.role.name, from);
                Battle.Link(f, a.role.pid, from);
                if (!(req is tos_fight_move))
                    Console.WriteLine("[fight] {0}", type.Name);
                s.ReplySid = sid;
                try
                {
                    handler.Invoke(null, new object[] { s, req });
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine("[fight] {0} failed: {1}", type.Name, e.InnerException);
                }
                s.ReplySid = 0;
            }
        }
    }

    static partial class Handlers
    {
        /// <summary>
        /// Where each side stands: side 1 about the origin facing +z, side 2 twelve metres ahead
        /// facing it; the n-th hero of a side two metres aside.
        /// </summary>
        static float[] SpawnPos(Fight f, Actor a)
        {
            int n = 0;
            foreach (Actor o in f.actors.Values)
                if (o.role.camp == a.role.camp && o.role.id < a.role.id)
                    n++;
            float x = (n % 2 == 0 ? 1 : -1) * 2f * ((n + 1) / 2);
            return a.role.camp == 2 ? new float[] { x, 0f, 12f, 0f, 180f, 0f } : new float[] { x, 0f, 0f, 0f, 0f, 0f };
        }

        /// <summary>
        /// Takes a hero (player or robot) into the battle's actors.
        /// </summary>
        static Actor AddActor(Fight f, p_fight_role role, bool robot)
        {
            Actor a = new Actor { role = role, robot = robot };
            f.actors[role.id] = a;
            role.pos = SpawnPos(f, a);
            if (role.hero_id != 0)
                SetHero(a, role.hero_id);
            return a;
        }

        /// <summary>
        /// The hero's full life (ConfigHero MaxHP) and a full clip of its weapon (ConfigWeapon ClipSize).
        /// </summary>
        static void SetHero(Actor a, int heroId)
        {
            a.maxLife = IntCell(Tables.Row("ConfigHero", "ID", heroId.ToString()), "MaxHP");
            a.clip = IntCell(Tables.Row("ConfigWeapon", "HeroID", heroId.ToString()), "ClipSize");
            a.ammo = a.clip;
            a.role.life = a.maxLife;
            a.role.state = 1;
        }

        static p_life_info[] LifeInfo(Actor a)
        {
            return new[] { new p_life_info { life = a.role.life, life_max = a.maxLife } };
        }

        /// <summary>
        /// A hero stands up at its side's place with full life: revive and life to everyone.
        /// </summary>
        static void Spawn(Server server, Fight f, Actor a)
        {
            if (f.over)
                return;
            a.role.life = a.maxLife;
            a.role.state = 1;
            a.role.pos = SpawnPos(f, a);
            Console.WriteLine("[fight] {0} revives with life {1}", a.role.name, a.role.life);
            FightSend(server, f, new toc_fight_revive { actor = a.role.id, pos = a.role.pos });
            FightSend(server, f, new toc_fight_actor_life { from = a.role.id, life = a.role.life, life_info = LifeInfo(a) });
            FightSend(server, f, Stand(a));
        }

        /// <summary>
        /// Where a hero stands, as a move (a move is what tells the client's idle check that the fight link works).
        /// </summary>
        static toc_fight_move Stand(Actor a)
        {
            float[] p = a.role.pos;
            return new toc_fight_move { from = a.role.id, pos = new[] { (short)(100f * p[0]), (short)(100f * p[1]), (short)(100f * p[2]) }, anglePitch = (short)(50f * p[3]), angleY = (short)(50f * p[4]) };
        }

        static float FloatCell(Dictionary<string, string> row, string key)
        {
            float v;
            return float.TryParse(Cell(row, key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : 0f;
        }

        /// <summary>
        /// To every player of the battle, on the fight link, as a push (timers send without a request).
        /// </summary>
        static void FightSend(Server server, Fight f, toc_base msg)
        {
            Number(f, msg);
            foreach (long id in new List<long>(f.roles.Keys))
            {
                Session target = server.Find(id);
                if (target == null)
                    continue;
                server.Battle.Send(f, id, msg);
            }
        }

        /// <summary>
        /// A fight message sent to all of a battle gets the battle's next message number, and is kept.
        /// </summary>
        static void Number(Fight f, toc_base msg)
        {
            toc_fight_base numbered = msg as toc_fight_base;
            if (numbered == null)
                return;
            numbered.msgId = (uint)f.sent.Count + 1;
            f.sent.Add(new KeyValuePair<int, toc_fight_base>(Environment.TickCount - f.start, numbered));
        }

        /// <summary>
        /// A hero's highlight, as indexes into the battle's numbered messages: the ConfigBattleRecord Time_video
        /// seconds up to his last kill (without one, up to his last own message); null when he sent nothing.
        /// </summary>
        static int[] Highlight(Fight f, int actor)
        {
            int end = f.sent.FindLastIndex(m => m.Value is toc_fight_actor_die && ((toc_fight_actor_die)m.Value).killer == actor);
            if (end < 0)
                end = f.sent.FindLastIndex(m => m.Value.from == actor);
            if (end < 0)
                return null;
            int start = end, from = f.sent[end].Key - (int)(1000 * FloatCell(Tables.Row("ConfigBattleRecord", "ID", "1"), "Time_video"));
            while (start > 0 && f.sent[start - 1].Key >= from)
                start--;
            return new[] { start, end };
        }

        /// <summary>
        /// The show time of a hero's highlight: the message ids it starts and ends with (-1 when it has none).
        /// </summary>
        static toc_fight_show_time ShowTime(Fight f, int actor, int heroId)
        {
            int[] h = Highlight(f, actor);
            return new toc_fight_show_time { actor_id = actor, hero_id = heroId, start_id = h == null ? -1 : (int)f.sent[h[0]].Value.msgId, end_id = h == null ? -1 : (int)f.sent[h[1]].Value.msgId };
        }

        static Actor MyActor(Session s)
        {
            Fight f = s.Player?.fight;
            p_fight_role r;
            Actor a;
            return f != null && f.roles.TryGetValue(s.Player.id, out r) && f.actors.TryGetValue(r.id, out a) ? a : null;
        }

        /// <summary>
        /// The first message on a fight link the client opens: the fight's state, then where each hero stands (a
        /// player with no hero yet has no body to stand).
        /// </summary>
        static void On(Session s, tos_fight_spectate req)
        {
            Fight f = s.Player?.fight;
            if (f == null || f.over || MyActor(s) == null)
                return;
            s.Server.Battle.Send(f, s.Player.id, new toc_fight_state { state = FightState(f) }, s.ReplySid);
            foreach (Actor a in f.actors.Values)
                if (a.role.hero_id != 0)
                    s.Server.Battle.Send(f, s.Player.id, Stand(a));
        }

        /// <summary>
        /// A move is kept and sent to everyone (to the mover too: its echo, with the move's sid,
        /// closes the client's link ping).
        /// </summary>
        static void On(Session s, tos_fight_move req)
        {
            Actor a = MyActor(s);
            if (a == null || req.pos == null || req.pos.Length < 3)
                return;
            a.role.pos = new float[] { req.pos[0] / 100f, req.pos[1] / 100f, req.pos[2] / 100f, req.anglePitch / 50f, req.angleY / 50f, 0f };
            FightSend(s, s.Player.fight, new toc_fight_move { from = a.role.id, pos = req.pos, angleY = req.angleY, anglePitch = req.anglePitch, time = req.time, moveState = req.moveState, moveSpeed = req.clientSpeed });
        }

        /// <summary>
        /// A shot: it takes ammo as the bullet row says (none left, no shot), and hits the live enemies the client reports
        /// and those its aim (cameraRot: pitch and yaw times 50, from the eye above firePos) passes
        /// within half a metre of.
        /// </summary>
        static void On(Session s, tos_fight_fire req)
        {
            Actor a = MyActor(s);
            if (a == null || a.role.state != 1)
                return;
            Dictionary<string, string> bullet = Tables.Row("ConfigBullet", "ID", req.bullet_id.ToString());
            if (bullet == null)
                return;
            // clip types 1 and 3 spend ammo from the clip
            int clipType = IntCell(bullet, "ClipType");
            if (a.clip > 0 && (clipType == 1 || clipType == 3))
            {
                if (a.ammo <= 0)
                    return;
                a.ammo = Math.Max(0, a.ammo - IntCell(bullet, "UseClipCount"));
            }
            Fight f = s.Player.fight;
            List<Actor> hits = new List<Actor>();
            foreach (p_hit_info[] group in req.hitList ?? new p_hit_info[0][])
                foreach (p_hit_info h in group)
                {
                    Actor t;
                    if (f.actors.TryGetValue(h.actorId, out t) && !hits.Contains(t))
                        hits.Add(t);
                }
            if (req.cameraRot != null && req.cameraRot.Length >= 2)
            {
                float pitch = req.cameraRot[0] / 50f * Mathf.Deg2Rad, yaw = req.cameraRot[1] / 50f * Mathf.Deg2Rad;
                Vector3 dir = new Vector3(Mathf.Sin(yaw) * Mathf.Cos(pitch), -Mathf.Sin(pitch), Mathf.Cos(yaw) * Mathf.Cos(pitch));
                // The stand-in's map is a flat floor at height 0 (it holds no map geometry): heroes stand on it.
                Vector3 eye = new Vector3(req.firePos.x, 0.9f * HeroHeight(a), req.firePos.z);
                foreach (Actor t in f.actors.Values)
                    if (!hits.Contains(t) && InLine(eye, dir, t, FloatCell(bullet, "DamageMinDis")))
                        hits.Add(t);
            }
            List<p_hit_info_toc> list = new List<p_hit_info_toc>();
            List<Actor> killed = new List<Actor>();
            foreach (Actor t in hits)
            {
                if (t == a || t.role.camp == a.role.camp || t.role.state != 1)
                    continue;
                float dist = Vector2.Distance(new Vector2(t.role.pos[0], t.role.pos[2]), new Vector2(req.firePos.x, req.firePos.z));
                t.role.life = Math.Max(0, t.role.life - Damage(bullet, dist));
                list.Add(new p_hit_info_toc { actorId = t.role.id, bodyPart = 2, life = t.role.life, die = t.role.life == 0 });
                if (t.role.life == 0)
                    killed.Add(t);
            }
            Console.WriteLine("[fight] shot by {0} at ({4:0.0}, {5:0.0}, {6:0.0}): ammo {1}/{2}, {3} hit", a.role.id, a.ammo, a.clip, list.Count, a.role.pos[0], a.role.pos[1], a.role.pos[2]);
            FightSend(s, f, new toc_fight_fire
            {
                from = a.role.id, hitList = list.ToArray(), cameraRot = req.cameraRot, hitPos = req.hitPos, bullet_id = req.bullet_id,
                firePos = new[] { (short)(100f * req.firePos.x), (short)(100f * req.firePos.y), (short)(100f * req.firePos.z) }
            });
            // the shooter's client applies the shot's hits itself; the others take them as hits
            if (list.Count > 0)
            {
                toc_fight_hit hit = new toc_fight_hit { from = a.role.id, hitList = list.ToArray(), fromPos = req.firePos, bullet_id = req.bullet_id, atkIdx = -1 };
                foreach (long id in new List<long>(f.roles.Keys))
                    if (id != s.Player.id)
                        s.Server.Battle.Send(f, id, hit);
                foreach (long id in f.watchers.ToArray())
                    Push(s, id, hit);
            }
            foreach (Actor t in killed)
                Die(s.Server, f, t, a, req.bullet_id);
        }

        static float HeroHeight(Actor a)
        {
            float h = FloatCell(Tables.Row("ConfigHero", "ID", a.role.hero_id.ToString()), "StandHeight");
            return h > 0f ? h : 1.8f;
        }

        /// <summary>
        /// Whether the line from eye along dir, within range, passes within half a metre of the
        /// hero's upright body (from the floor to its height).
        /// </summary>
        static bool InLine(Vector3 eye, Vector3 dir, Actor t, float range)
        {
            if (t.role.pos == null || t.role.pos.Length < 3)
                return false;
            Vector3 feet = new Vector3(t.role.pos[0], 0f, t.role.pos[2]);
            Vector2 flat = new Vector2(dir.x, dir.z);
            Vector2 to = new Vector2(feet.x - eye.x, feet.z - eye.z);
            if (flat.sqrMagnitude < 1e-6f)
                return false;
            // nearest approach to the body's axis, seen from above
            float tAxis = Vector2.Dot(to, flat) / flat.sqrMagnitude;
            if (tAxis <= 0f || (range > 0f && tAxis > range))
                return false;
            Vector2 near = new Vector2(eye.x + dir.x * tAxis, eye.z + dir.z * tAxis);
            float y = eye.y + dir.y * tAxis;
            return Vector2.Distance(near, new Vector2(feet.x, feet.z)) <= 0.5f && y >= feet.y && y <= feet.y + HeroHeight(t);
        }

        /// <summary>
        /// DamageMax up to DamageMaxDis, DamageMin from DamageMinDis, in a line between.
        /// </summary>
        static int Damage(Dictionary<string, string> bullet, float dist)
        {
            float max = FloatCell(bullet, "DamageMax"), min = FloatCell(bullet, "DamageMin");
            float near = FloatCell(bullet, "DamageMaxDis"), far = FloatCell(bullet, "DamageMinDis");
            if (dist <= near || far <= near)
                return (int)max;
            if (dist >= far)
                return (int)min;
            return (int)Mathf.Lerp(max, min, (dist - near) / (far - near));
        }

        /// <summary>
        /// A hero at 0 life dies: the killer's kill and the dead hero's death count, the sides'
        /// kills go to everyone, and the hero revives after the rule's revive time.
        /// </summary>
        static void Die(Server server, Fight f, Actor dead, Actor killer, int weapon)
        {
            dead.role.state = 2;
            dead.deaths++;
            killer.kills++;
            Console.WriteLine("[fight] {0} killed {1}: {2} kills, {3} deaths", killer.role.name, dead.role.name, killer.kills, dead.deaths);
            f.campKills[killer.role.camp]++;
            OnKill(server, f, killer.role, dead.role);
            FightSend(server, f, new toc_fight_actor_die { actor_id = dead.role.id, killer = killer.role.id, part = 2, weapon = weapon, timeStamp = (Environment.TickCount - f.start) / 1000f, revive_time = (int)f.reviveTime });
            FightSend(server, f, new toc_fight_game_score { camps = new[] { new p_camp_info { camp = 1, kill = f.campKills[1] }, new p_camp_info { camp = 2, kill = f.campKills[2] } } });
            if (dead.revive != null)
                dead.revive.Dispose();
            dead.revive = new Timer(o => { lock (server.World) Spawn(server, f, dead); }, null, (int)(f.reviveTime * 1000), Timeout.Infinite);
        }

        /// <summary>
        /// A reload fills the clip; the others see it.
        /// </summary>
        static void On(Session s, tos_fight_reload req)
        {
            Actor a = MyActor(s);
            if (a == null || a.role.state != 1)
                return;
            a.ammo = a.clip;
            FightSend(s, s.Player.fight, new toc_fight_reload { from = a.role.id });
        }

        /// <summary>
        /// A skill used or begun: everyone sees it on the hero.
        /// </summary>
        static void On(Session s, tos_fight_use_skill req)
        {
            Actor a = MyActor(s);
            if (a != null && a.role.state == 1)
                FightSend(s, s.Player.fight, new toc_fight_use_skill { from = a.role.id, skill_id = req.skill_id, pos = req.pos, target = req.target, param = req.param });
        }

        static void On(Session s, tos_fight_chant_skill req)
        {
            Actor a = MyActor(s);
            if (a != null && a.role.state == 1)
                FightSend(s, s.Player.fight, new toc_fight_chant_skill { from = a.role.id, skill_id = req.skill_id });
        }

        /// <summary>
        /// A robot takes a seat on the side the seat asks for (odd seats side 1, even side 2).
        /// </summary>
        static void On(Session s, tos_room_add_robot req)
        {
            Room room = MyRoom(s);
            if (room == null || room.leader != s.Player.id)
                return;
            int pos = req.pos > 0 && req.pos <= room.max_player && !room.pos.ContainsValue(req.pos) ? req.pos : FreePos(room, req.pos % 2 == 0 ? 2 : 1, room.max_player + 1, 2);
            if (pos < 0)
            {
                Err(s, "room", "add_robot", "The room is full.");
                return;
            }
            long id = -(room.robots.Count + 1);
            while (room.robots.ContainsKey(id))
                id--;
            room.robots[id] = "Robot " + (-id);
            room.pos[id] = pos;
            SendRoom(s, room);
        }

        /// <summary>
        /// GM: a robot joins the running battle on the camp asked, with the hero robot_id names (else the first
        /// hero); everyone sees it join.
        /// </summary>
        static void On(Session s, tos_fight_add_robot req)
        {
            Fight f = s.Player?.fight;
            if (f == null || f.over)
                return;
            int hero = Tables.Row("ConfigHero", "ID", req.robot_id.ToString()) != null ? req.robot_id : IntCell(Tables.Rows("ConfigHero")[0], "ID");
            long pid = -1;
            while (new List<Actor>(f.actors.Values).Exists(o => o.role.pid == pid))
                pid--;
            p_fight_role r = new p_fight_role { id = f.actors.Count + f.roles.Count + 1, pid = pid, camp = req.camp == 2 ? 2 : 1, name = req.name, level = 1, hero_id = hero, select_hero_id = hero, state = 1, disp_part = DispPart(null, hero) };
            while (f.actors.ContainsKey(r.id))
                r.id++;
            AddActor(f, r, true);
            FightSend(s, f, new toc_fight_join { role = r });
            s.Send(new toc_fight_add_robot { actor = r.id, camp = r.camp, robot_id = req.robot_id, name = req.name });
        }

        /// <summary>
        /// Robots of a room as battle roles, each with the first hero, on its seat's side.
        /// </summary>
        static void AddRobots(Fight f, Room room)
        {
            if (room == null)
                return;
            int hero = IntCell(Tables.Rows("ConfigHero")[0], "ID");
            foreach (KeyValuePair<long, string> kv in room.robots)
            {
                p_fight_role r = new p_fight_role { id = f.actors.Count + f.roles.Count + 1, pid = kv.Key, camp = room.pos[kv.Key] % 2 == 0 ? 2 : 1, name = kv.Value, level = 1, hero_id = hero, select_hero_id = hero, state = 1, disp_part = DispPart(null, hero) };
                while (f.actors.ContainsKey(r.id))
                    r.id++;
                AddActor(f, r, true);
            }
        }
    }
}
