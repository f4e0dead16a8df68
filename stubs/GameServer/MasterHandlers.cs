// Stand-in for the game's server: job 19, master and apprentice (recommended masters, applying to one).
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
        /// The application waits on the chosen master; an online master is told at once.
        /// </summary>
        static void On(Session s, tos_master_apply_master req)
        {
            Player master = s.World.Get(req.id);
            if (s.Player == null || master == null || master == s.Player || master.masterApplies.Contains(s.Player.id))
                return;
            master.masterApplies.Add(s.Player.id);
            Session target = s.Server.Find(master.id);
            if (target == null)
                return;
            target.ReplySid = 0;
            target.Send(new toc_master_apply_info { is_master = false, info = MasterData(s.Player, req.context) });
        }
    }
}
