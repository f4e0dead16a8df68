// Stand-in for the game's server: one On(Session, tos_*) per request a job sends; each answers
// with the reply the client's Toc_ handler expects, computed from the request and the World.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static class Handlers
    {
        static void On(Session s, tos_login_verify req)
        {
            s.Account = !string.IsNullOrEmpty(req.account) ? req.account : (!string.IsNullOrEmpty(req.plat_uid) ? req.plat_uid : "guest");
            List<toc_login_verify.RoleInfo> roles = new List<toc_login_verify.RoleInfo>();
            foreach (Player p in s.World.Roles(s.Account))
                roles.Add(new toc_login_verify.RoleInfo { id = p.id, name = p.data.name, level = p.data.level });
            s.Send(new toc_login_verify { uid = s.Account, list = roles.ToArray() });
        }

        static void On(Session s, tos_login_get_name req)
        {
            s.Send(new toc_login_get_name { name = "Player" + (100 + s.World.Roles(s.Account ?? "guest").Count + new Random().Next(900)) });
        }

        static void On(Session s, tos_login_create req)
        {
            if (s.Account == null)
                return;
            Player p = s.World.Create(s.Account, string.IsNullOrEmpty(req.name) ? "Player" : req.name);
            s.Send(new toc_login_create { id = p.id, name = p.data.name });
        }

        static void On(Session s, tos_login_select req)
        {
            if (s.Account == null)
                return;
            Player p = s.World.Get(req.id);
            if (p == null || p.account != s.Account)
                return;
            s.Player = p;
            s.Send(new toc_login_select { id = p.id, data = p.data, times = World.Now() });
        }
    }
}
