// Stand-in for the game's server: master and apprentice (recommended masters and apprentices,
// applying to one, the applications, accepting one, and both sides' lists).
using System.Collections.Generic;

namespace GameServer
{
    static partial class Handlers
    {
        static p_master_player_data MasterData(Player p, string context)
        {
            return new p_master_player_data
            {
                id = p.id, name = p.data.name, sex = p.data.sex, icon = p.data.icon, level = p.data.level, context = context ?? "",
                last_offline_time = p.data.last_logout_time, vip_level = p.data.vip_level, head_frame_id = p.data.head_frame_id
            };
        }

        /// <summary>
        /// Players above the asker's level are recommended as masters.
        /// </summary>
        static void On(Session s, tos_master_recom_master_list req)
        {
            if (s.Player == null)
                return;
            List<p_master_player_data> list = new List<p_master_player_data>();
            foreach (Player p in s.World.All)
                if (p != s.Player && p.data.level > s.Player.data.level)
                    list.Add(MasterData(p, ""));
            s.Send(new toc_master_recom_master_list { list = list.ToArray() });
        }

        /// <summary>
        /// Players below the asker's level who have no master are recommended as apprentices.
        /// </summary>
        static void On(Session s, tos_master_recom_apprentice_list req)
        {
            if (s.Player == null)
                return;
            List<p_master_player_data> list = new List<p_master_player_data>();
            foreach (Player p in s.World.All)
                if (p != s.Player && p.masterId == 0 && p.data.level < s.Player.data.level)
                    list.Add(MasterData(p, ""));
            s.Send(new toc_master_recom_apprentice_list { list = list.ToArray() });
        }

        /// <summary>
        /// The application and its message wait on the chosen master; an online master is told at once. A second
        /// application to the same master is refused with an error.
        /// </summary>
        static void On(Session s, tos_master_apply_master req)
        {
            Player master = s.World.Get(req.id);
            if (s.Player == null || master == null || master == s.Player)
                return;
            if (master.masterApplies.Contains(s.Player.id))
            {
                Err(s, "master", "apply_master", "You have already applied to this tutor.");
                return;
            }
            master.masterApplies.Add(s.Player.id);
            master.applyContexts[s.Player.id] = req.context;
            Session target = s.Server.Find(master.id);
            if (target == null)
                return;
            target.ReplySid = 0;
            target.Send(new toc_master_apply_info { is_master = false, info = MasterData(s.Player, req.context) });
        }
        static p_master_player_data[] MasterList(Session s, List<long> ids, Dictionary<long, string> contexts = null)
        {
            List<p_master_player_data> list = new List<p_master_player_data>();
            foreach (long id in ids)
            {
                Player p = s.World.Get(id);
                string context = null;
                if (p != null)
                    list.Add(MasterData(p, contexts != null && contexts.TryGetValue(id, out context) ? context : ""));
            }
            return list.ToArray();
        }

        /// <summary>
        /// The applications waiting on the player: to be their master, and masters' offers to be theirs.
        /// </summary>
        static void On(Session s, tos_master_apply_list req)
        {
            if (s.Player != null)
                s.Send(new toc_master_apply_list { master_list = MasterList(s, s.Player.masterApplies, s.Player.applyContexts), apprentice_list = MasterList(s, s.Player.apprenticeApplies, s.Player.applyContexts) });
        }

        /// <summary>
        /// The player's master, apprentices and the master's other apprentices (mates).
        /// </summary>
        static void On(Session s, tos_master_list req)
        {
            Player me = s.Player;
            if (me == null)
                return;
            Player master = s.World.Get(me.masterId);
            List<long> mates = master == null ? new List<long>() : master.apprentices.FindAll(id => id != me.id);
            s.Send(new toc_master_list
            {
                master_list = MasterList(s, master == null ? new List<long>() : new List<long> { master.id }),
                apprentice_list = MasterList(s, me.apprentices), mate_list = MasterList(s, mates)
            });
        }

        /// <summary>
        /// One who has a master of his own can't be one.
        /// </summary>
        static void On(Session s, tos_master_info req)
        {
            if (s.Player != null)
                s.Send(new toc_master_info { info = MasterData(s.Player, ""), can_be_master = s.Player.masterId == 0 });
        }

        /// <summary>
        /// A master offers to take the player as his apprentice; an online player is told at once.
        /// </summary>
        static void On(Session s, tos_master_apply_apprentice req)
        {
            Player apprentice = s.World.Get(req.id);
            if (s.Player == null || apprentice == null || apprentice == s.Player || apprentice.apprenticeApplies.Contains(s.Player.id))
                return;
            apprentice.apprenticeApplies.Add(s.Player.id);
            apprentice.applyContexts[s.Player.id] = req.context;
            Push(s, apprentice.id, new toc_master_apply_info { is_master = true, info = MasterData(s.Player, req.context) });
        }

        /// <summary>
        /// The master answers an application to be master: on yes the applicant becomes his
        /// apprentice (if he has no master yet) and both are told to fetch their lists again.
        /// </summary>
        static void On(Session s, tos_master_agree_master req)
        {
            Player apprentice = s.World.Get(req.id);
            if (s.Player == null || apprentice == null || !s.Player.masterApplies.Remove(apprentice.id))
                return;
            s.Send(new toc_master_agree_master { id = req.id });
            if (req.agree)
                Bind(s, s.Player, apprentice);
        }

        /// <summary>
        /// The player answers a master's offer: on yes he becomes that master's apprentice.
        /// </summary>
        static void On(Session s, tos_master_agree_apprentice req)
        {
            Player master = s.World.Get(req.id);
            if (s.Player == null || master == null || !s.Player.apprenticeApplies.Remove(master.id))
                return;
            s.Send(new toc_master_agree_apprentice { id = req.id });
            if (req.agree)
                Bind(s, master, s.Player);
        }

        static void Bind(Session s, Player master, Player apprentice)
        {
            if (apprentice.masterId != 0 || master.masterId == apprentice.id)
                return;
            apprentice.masterId = master.id;
            master.apprentices.Add(apprentice.id);
            master.masterApplies.Remove(apprentice.id);
            apprentice.apprenticeApplies.Remove(master.id);
            Push(s, master.id, new toc_master_update_info());
            Push(s, apprentice.id, new toc_master_update_info());
            // each side now gets its master tasks
            foreach (long id in new[] { master.id, apprentice.id })
            {
                Session target = s.Server.Find(id);
                if (target != null)
                    UpdateMissions(target);
            }
        }
    }
}
