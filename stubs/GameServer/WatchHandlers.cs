// Stand-in for the game's server: watching a friend's battle that runs on this stand-in. The watcher
// enters the battle as a spectator (actor 0) with its game info, gets what the battle sends its players, and
// goes back to the hall when he leaves or the battle ends.
using System.Collections.Generic;

namespace GameServer
{
    static partial class Handlers
    {
        static void On(Session s, tos_player_follow_player_fight req)
        {
            Player friend = s.World.Get(req.player_id);
            Fight f = friend?.fight;
            if (s.Player == null || s.Player.fight != null && !s.Player.fight.over)
                return;
            if (f == null || f.over)
            {
                Err(s, "player", "follow_player_fight", "This player is not in a battle.");
                return;
            }
            s.Player.fight = null;
            if (!f.watchers.Contains(s.Player.id))
                f.watchers.Add(s.Player.id);
            s.Send(new toc_fight_enter { type = f.type, rid = f.rid, map = f.map, rule = f.rule, myid = 0, round_time = f.roundTime, server_addr = "", server_port = 0 });
            s.Send(GameInfo(f));
        }

        static Fight Watched(Session s)
        {
            foreach (Player p in s.World.All)
                if (p.fight != null && p.fight.watchers.Contains(s.Player.id))
                    return p.fight;
            return null;
        }

        /// <summary>
        /// A watcher leaves the battle he watches: back to the hall.
        /// </summary>
        static void LeaveWatch(Session s)
        {
            Fight f = s.Player == null ? null : Watched(s);
            if (f == null)
                return;
            f.watchers.Remove(s.Player.id);
            s.SendJson("player", "leave_scene", "normal");
        }

        /// <summary>
        /// The watched battle ended: its watchers go back to the hall.
        /// </summary>
        static void EndWatch(Server server, Fight f)
        {
            foreach (long id in new List<long>(f.watchers))
            {
                Session target = server.Find(id);
                if (target == null)
                    continue;
                target.ReplySid = 0;
                target.SendJson("player", "leave_scene", "normal");
            }
            f.watchers.Clear();
        }
    }
}
