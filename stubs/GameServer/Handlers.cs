// Stand-in for the game's server: one On(Session, tos_*) per request that changes or reads the
// player's state; each answers with the reply the client's Toc_ handler expects. Requests with no
// On here get Server.DefaultReply.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Handlers
    {
        // ---- login ----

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
            string name;
            int n = s.World.Roles(s.Account ?? "guest").Count;
            do
                name = "Player" + (1000 + n++);
            while (s.World.FindByName(name) != null);
            s.Send(new toc_login_get_name { name = name });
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
            p.loginTime = World.Now();
            // an ended season's honor reset goes ahead of the role, which the client caches for its login check
            ResetHonor(s);
            s.Send(new toc_login_select { id = p.id, data = p.data, times = World.Now() });
            SendOptions(s);
            SendGmList(s);
            SendGameTime(s);
            if (p.fight != null && !p.fight.over)
                s.Send(new toc_player_match_state { is_gaming = true });
        }

        // ---- role ----

        static void On(Session s, tos_player_change_nickname req)
        {
            if (s.Player != null && !string.IsNullOrEmpty(req.nick))
                s.Player.data.nick_name = req.nick;
        }

        static void On(Session s, tos_player_rename req)
        {
            bool ok = s.Player != null && !string.IsNullOrEmpty(req.name) && s.World.FindByName(req.name) == null;
            if (ok)
                s.Player.data.name = req.name;
            s.Send(new toc_player_rename { success = ok, name = ok ? req.name : s.Player?.data.name });
            // a rename uses up one rename card (UseType rename_role)
            p_item card = ok ? s.Player.items.Find(i => Cell(ItemRow(i.item_id), "UseType") == "rename_role") : null;
            if (card != null)
                TakeItem(s, card, 1);
        }

        static void On(Session s, tos_player_set_icon req)
        {
            if (s.Player == null)
                return;
            s.Player.data.icon = req.icon;
            s.Send(new toc_player_set_icon { icon = req.icon });
        }

        /// <summary>
        /// Money changes go as the JSON player.attribute message with the new absolute amount.
        /// </summary>
        static void SendMoney(Session s, string type, int amount)
        {
            CDict val = new CDict();
            val["key"] = "add_money";
            val["typ"] = type;
            val["val"] = amount;
            s.SendJson("player", "attribute", val);
        }

        // ---- items ----

        static void On(Session s, tos_player_item_equip_data req)
        {
            if (s.Player == null)
                return;
            RunePage(s.Player, 1);
            s.Send(new toc_player_item_equip_data
            {
                item_bag = s.Player.items.ToArray(), equip_groups = new List<p_bag>(s.Player.bags.Values).ToArray(),
                rune_pages = s.Player.runePages.ToArray(), buy_rune_idxs = s.Player.runeSlots.ToArray(),
                hero_broadcast_uid = s.Player.options.ContainsKey("hero_broadcast") ? s.Player.options["hero_broadcast"] : 0
            });
        }

        static void On(Session s, tos_player_use_item req)
        {
            p_item item = s.Player?.items.Find(i => i.uid == req.item_uid);
            if (item == null || UseOnHero(s, item, req.hero_id))
                return;
            int cnt = Math.Max(1, Math.Min(req.item_cnt, item.item_cnt));
            s.Send(new toc_player_use_item { item_uid = item.uid, item_id = item.item_id, item_cnt = cnt });
            // a gift bag gives its row's RewardId each time and tells what it held
            string reward = Cell(ItemRow(item.item_id), "RewardId");
            if (reward != "")
            {
                List<p_item_info_toc> got = new List<p_item_info_toc>();
                for (int i = 0; i < cnt; i++)
                    foreach (ItemInfo g in GiveReward(s, reward))
                        got.Add(new p_item_info_toc { item_id = g.ID, item_cnt = g.cnt });
                s.Send(new toc_player_use_giftbag { giftbag_id = item.item_id, item_list = got.ToArray() });
            }
            TakeItem(s, item, cnt);
        }

        static void On(Session s, tos_player_sell_item req)
        {
            p_item item = s.Player?.items.Find(i => i.uid == req.uid);
            bool ok = item != null && req.number > 0 && req.number <= item.item_cnt;
            s.Send(new toc_player_sell_item { result = ok });
            if (!ok)
                return;
            // each one sold gives the item row's SellGet ("COIN;100": money, then the price)
            string sellGet = Cell(ItemRow(item.item_id), "SellGet").Replace(';', '#');
            for (int i = 0; i < req.number; i++)
                GiveList(s, sellGet);
            TakeItem(s, item, req.number);
        }

        static void On(Session s, tos_player_del_item req)
        {
            p_item item = s.Player?.items.Find(i => i.uid == req.uid);
            if (item != null)
                TakeItem(s, item, item.item_cnt);
        }

        static void TakeItem(Session s, p_item item, int cnt)
        {
            item.item_cnt -= cnt;
            if (item.item_cnt > 0)
            {
                s.Send(new toc_item_update { item = item });
                return;
            }
            s.Player.items.Remove(item);
            s.Send(new toc_item_del { uid = item.uid });
        }

        /// <summary>
        /// The money a player holds of one EnumMoneyType name (COIN, DIAMOND ...): the RoleData
        /// field of that name in lower case.
        /// </summary>
        static System.Reflection.FieldInfo MoneyField(string moneyType)
        {
            System.Reflection.FieldInfo f = typeof(RoleData).GetField(moneyType.ToLower());
            return f != null && f.FieldType == typeof(int) ? f : null;
        }

        /// <summary>
        /// Charges the cost the mall table gives (CostGroup "TYPE#price;...", money_type_index
        /// 1-based) and adds the row's item.
        /// </summary>
        static void On(Session s, tos_player_buy_mall_item req)
        {
            Player me = s.Player;
            Dictionary<string, string> row = Tables.Row("ConfigMall", "ID", req.mall_id.ToString());
            if (me == null || row == null || req.cnt <= 0)
            {
                s.Send(new toc_player_err_msg { proto_type = "player", proto_key = "buy_mall_item", err_msg = "This item is not on sale.", err_code = 1 });
                return;
            }
            // a row's LimitAmount caps what the player buys of it in all
            int bought = me.options.ContainsKey("mall_record:" + req.mall_id) ? me.options["mall_record:" + req.mall_id] : 0;
            if (IntCell(row, "LimitAmount") > 0 && bought + req.cnt > IntCell(row, "LimitAmount"))
            {
                s.Send(new toc_player_err_msg { proto_type = "player", proto_key = "buy_mall_item", err_msg = "The purchase limit is reached.", err_code = 3 });
                return;
            }
            string[] costs = row["CostGroup"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int index = Math.Max(1, Math.Min(req.money_type_index, costs.Length)) - 1;
            string[] cost = costs.Length > 0 ? costs[index].Split('#') : new[] { row["MoneyType"], "0" };
            System.Reflection.FieldInfo money = MoneyField(cost[0]);
            int price = int.Parse(cost[1]) * req.cnt;
            if (money == null || (int)money.GetValue(me.data) < price)
            {
                s.Send(new toc_player_err_msg { proto_type = "player", proto_key = "buy_mall_item", err_msg = "Not enough " + cost[0].ToLower() + ".", err_code = 2 });
                return;
            }
            money.SetValue(me.data, (int)money.GetValue(me.data) - price);
            SendMoney(s, money.Name, (int)money.GetValue(me.data));
            p_item item = s.World.AddItem(me, int.Parse(row["ItemId"]), req.cnt);
            s.Send(new toc_item_update { item = item });
            if (row["Type"] == "HERO")
            {
                GiveHeroDefaults(s, IntCell(row, "HeroId"));
                On(s, new tos_player_hero_degree());
            }
            me.options["mall_record:" + req.mall_id] = bought + req.cnt;
            s.Send(new toc_player_buy_mall_item { mall_id = req.mall_id, cnt = req.cnt });
            On(s, new tos_player_mall_record());
        }

        /// <summary>
        /// Gives an item to another player and tells them at once when they are logged in.
        /// </summary>
        static void Deliver(Session s, Player to, int itemId, int cnt)
        {
            p_item item = s.World.AddItem(to, itemId, cnt);
            Session target = s.Server.Find(to.id);
            if (target == null)
                return;
            uint sid = target.ReplySid;
            target.ReplySid = 0;
            target.Send(new toc_item_update { item = item });
            target.ReplySid = sid;
        }

        /// <summary>
        /// A mall row bought as a gift for a friend: charged to the sender in the cost of the chosen
        /// index (1-based), delivered to the friend.
        /// </summary>
        static void On(Session s, tos_player_send_mail_gift req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigMall", "ID", req.mall_id.ToString());
            Player to = s.World.Get(req.to_pid);
            if (s.Player == null || row == null || to == null || to == s.Player)
            {
                Err(s, "player", "send_mail_gift", "This gift cannot be sent.");
                return;
            }
            string[] costs = row["CostGroup"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int cnt = Math.Max(1, req.cnt);
            if (costs.Length == 0 || !Charge(s, costs[Math.Max(1, Math.Min(req.index, costs.Length)) - 1], cnt, "player", "send_mail_gift"))
                return;
            Deliver(s, to, int.Parse(row["ItemId"]), cnt);
            s.Send(new toc_player_send_mail_gift());
        }

        /// <summary>
        /// A friend gift item (5031) from the bag goes to the friend.
        /// </summary>
        static void On(Session s, tos_player_send_mail_gift2 req)
        {
            p_item item = s.Player?.items.Find(i => i.uid == req.uid);
            Player to = s.World.Get(req.to_pid);
            int cnt = Math.Max(1, req.cnt);
            if (item == null || to == null || to == s.Player || item.item_cnt < cnt)
            {
                Err(s, "player", "send_mail_gift2", "This gift cannot be sent.");
                return;
            }
            TakeItem(s, item, cnt);
            Deliver(s, to, item.item_id, cnt);
        }

        /// <summary>
        /// How many of each mall row the player bought.
        /// </summary>
        static void On(Session s, tos_player_mall_record req)
        {
            if (s.Player == null)
                return;
            List<p_mall_record> list = new List<p_mall_record>();
            foreach (KeyValuePair<string, int> kv in s.Player.options)
                if (kv.Key.StartsWith("mall_record:"))
                    list.Add(new p_mall_record { mall_id = int.Parse(kv.Key.Substring(12)), amount = kv.Value });
            s.Send(new toc_player_mall_record { p_record = list.ToArray() });
        }

        // ---- friends ----

        static p_friend_data FriendData(Session s, long id)
        {
            Player p = s.World.Get(id);
            if (p == null)
                return new p_friend_data { player_id = id };
            Session online = s.Server.Find(p.id);
            return new p_friend_data
            {
                player_id = p.id, name = p.data.name, sex = p.data.sex, icon = p.data.icon, honor = p.data.honor, level = p.data.level,
                logout_time = online != null ? 0 : Math.Max(1, p.data.last_logout_time), nick_name = p.data.nick_name,
                vip_level = p.data.vip_level, head_frame_id = p.data.head_frame_id,
                // a logged-in player has a non-zero handle (his session's), and is in a fight while his battle runs
                handle = online != null ? online.GetHashCode() | 1 : 0, fight = p.fight != null && !p.fight.over
            };
        }

        static p_friend_data[] FriendList(Session s, List<long> ids)
        {
            return ids.ConvertAll(id => FriendData(s, id)).ToArray();
        }

        static void On(Session s, tos_player_friend_data req)
        {
            Player me = s.Player;
            if (me == null)
                return;
            s.Send(new toc_player_friend_data
            {
                friend_list = FriendList(s, me.friends), fans_list = FriendList(s, me.fans), black_list = FriendList(s, me.blacks),
                total_friends_count = me.friends.Count, total_fans_count = me.fans.Count, total_black_cnt = me.blacks.Count
            });
        }

        static void On(Session s, tos_player_friend_data_by_page req)
        {
            if (s.Player != null)
                s.Send(new toc_player_friend_data_by_page { page = req.page, count = s.Player.friends.Count, list = FriendList(s, s.Player.friends) });
        }

        static void On(Session s, tos_player_fans_data_by_page req)
        {
            if (s.Player != null)
                s.Send(new toc_player_fans_data_by_page { page = req.page, count = s.Player.fans.Count, list = FriendList(s, s.Player.fans) });
        }

        static void On(Session s, tos_player_black_data_by_page req)
        {
            if (s.Player != null)
                s.Send(new toc_player_black_data_by_page { page = req.page, count = s.Player.blacks.Count, list = FriendList(s, s.Player.blacks) });
        }

        /// <summary>
        /// A request: the asker becomes a fan of the other, who is told ("add"); a request to one who
        /// asked first agrees to his.
        /// </summary>
        static void AddFriend(Session s, Player other)
        {
            Player me = s.Player;
            if (me == null || other == null || other == me || me.friends.Contains(other.id))
                return;
            me.blacks.Remove(other.id);
            s.Send(new toc_player_add_friend { friend_id = other.id });
            if (me.fans.Contains(other.id))
            {
                AgreeFan(s, other);
                return;
            }
            if (other.fans.Contains(me.id) || other.blacks.Contains(me.id))
                return;
            other.fans.Add(me.id);
            Push(s, other.id, new toc_player_friend_msg { type = "add", friend_data = FriendData(s, me.id) });
        }

        /// <summary>
        /// The two become friends of each other; the fan who asked is told ("agree").
        /// </summary>
        static void AgreeFan(Session s, Player fan)
        {
            Player me = s.Player;
            me.fans.Remove(fan.id);
            fan.fans.Remove(me.id);
            if (!me.friends.Contains(fan.id))
                me.friends.Add(fan.id);
            if (!fan.friends.Contains(me.id))
                fan.friends.Add(me.id);
            s.Send(new toc_player_agree_fan { fan_id = fan.id });
            Push(s, fan.id, new toc_player_friend_msg { type = "agree", friend_data = FriendData(s, me.id) });
        }

        static void On(Session s, tos_player_add_friend req)
        {
            AddFriend(s, s.World.Get(req.friend_id));
        }

        static void On(Session s, tos_player_add_friend_by_name req)
        {
            Player other = s.World.FindByName(req.friend_name);
            if (other == null)
                Err(s, "player", "add_friend_by_name", "No such player.");
            AddFriend(s, other);
        }

        static void On(Session s, tos_player_agree_fan req)
        {
            Player fan = s.World.Get(req.fan_id);
            if (s.Player != null && fan != null && s.Player.fans.Contains(fan.id))
                AgreeFan(s, fan);
        }

        /// <summary>
        /// Players the stand-in holds who are not yet the asker's friends, fans or blocked, online first.
        /// </summary>
        static void On(Session s, tos_player_friend_rcmnd_list req)
        {
            Player me = s.Player;
            if (me == null)
                return;
            List<p_friend_data> list = new List<p_friend_data>();
            foreach (Player p in s.World.All)
                if (p != me && !me.friends.Contains(p.id) && !me.blacks.Contains(p.id) && !p.fans.Contains(me.id))
                    list.Add(FriendData(s, p.id));
            list.Sort((a, b) => (b.handle != 0).CompareTo(a.handle != 0));
            s.Send(new toc_player_friend_rcmnd_list { list = list.GetRange(0, Math.Min(10, list.Count)).ToArray() });
        }

        static void On(Session s, tos_player_refuse_fan req)
        {
            if (s.Player == null)
                return;
            s.Player.fans.Remove(req.fan_id);
            s.Send(new toc_player_refuse_fan { fan_id = req.fan_id });
        }

        static void On(Session s, tos_player_del_friend req)
        {
            if (s.Player == null || !s.Player.friends.Remove(req.friend_id))
                return;
            s.Send(new toc_player_del_friend { friend_id = req.friend_id });
            Unfriend(s, req.friend_id, "del");
        }

        /// <summary>
        /// Friends are friends of each other: the other one loses the player too and is told.
        /// </summary>
        static void Unfriend(Session s, long otherId, string type)
        {
            Player other = s.World.Get(otherId);
            if (other != null && other.friends.Remove(s.Player.id))
                Push(s, otherId, new toc_player_friend_msg { type = type, friend_data = FriendData(s, s.Player.id) });
        }

        static void On(Session s, tos_player_add_black req)
        {
            if (s.Player == null || s.World.Get(req.black_id) == null || s.Player.blacks.Contains(req.black_id))
                return;
            s.Player.friends.Remove(req.black_id);
            s.Player.blacks.Add(req.black_id);
            s.Send(new toc_player_add_black { black_id = req.black_id });
            Unfriend(s, req.black_id, "ablack");
        }

        static void On(Session s, tos_player_del_black req)
        {
            if (s.Player != null && s.Player.blacks.Remove(req.black_id))
                s.Send(new toc_player_del_black { black_id = req.black_id });
        }

        // ---- chat ----

        /// <summary>
        /// Channels 3 and 4 are private (to pid, echoed to the sender), the corps channel 7 goes to
        /// the corps, every other channel to everyone logged in.
        /// </summary>
        static void On(Session s, tos_player_chat req)
        {
            Player me = s.Player;
            if (me == null)
                return;
            if (me.banUntil > World.Now())
            {
                Err(s, "player", "chat", "You are banned from chat.");
                return;
            }
            // a loudspeaker message (channel 8, or 11 for the small one) uses up one loudspeaker item
            if (req.channel == 8 || req.channel == 11)
            {
                p_item laba = me.items.Find(i => i.item_id == (req.channel == 8 ? 5208 : 5209) && i.item_cnt > 0);
                if (laba == null)
                {
                    Err(s, "player", "chat", "No loudspeaker.");
                    return;
                }
                TakeItem(s, laba, 1);
            }
            toc_player_chat_msg msg = new toc_player_chat_msg
            {
                channel = req.channel, from = me.id, msg = req.msg, icon = me.data.icon, name = me.data.name, sex = me.data.sex,
                level = me.data.level, audio_chat = req.audio_chat, nick_name = me.data.nick_name, vip_level = me.data.vip_level,
                head_frame_id = me.data.head_frame_id
            };
            Player to = s.World.Get(req.pid);
            if ((req.channel == 3 || req.channel == 4) && (to == null || to.blacks.Contains(me.id)))
            {
                s.Send(new toc_player_chat { err_code = 1, pid = req.pid });
                return;
            }
            s.Send(new toc_player_chat { err_code = 0, pid = req.pid });
            uint sid = s.ReplySid;
            foreach (Player p in s.World.All)
            {
                Session target = s.Server.Find(p.id);
                if (target == null || p.blacks.Contains(me.id))
                    continue;
                if ((req.channel == 3 || req.channel == 4) && p != to && p != me)
                    continue;
                if (req.channel == 7 && (me.corpsId == 0 || p.corpsId != me.corpsId))
                    continue;
                target.ReplySid = 0;
                target.Send(msg);
            }
            s.ReplySid = sid;
        }

        // ---- corps ----

        static p_corps_info_toc CorpsInfo(Corps c)
        {
            p_corps_data_toc d = c.data;
            return new p_corps_info_toc
            {
                corps_id = d.corps_id, corps_name = d.name, leader_id = d.leader_id, leader_name = d.leader_name, member_cnt = c.members.Count,
                level = d.level, max_member = d.max_member, logo_pannel = d.logo_pannel, logo_icon = d.logo_icon, logo_color = d.logo_color
            };
        }

        static void On(Session s, tos_corps_create_corps req)
        {
            Player me = s.Player;
            if (me == null || me.corpsId != 0 || string.IsNullOrEmpty(req.corps_name))
                return;
            foreach (Corps other in s.World.corps.Values)
                if (other.data.name == req.corps_name)
                    return;
            Corps c = s.World.CreateCorps(me, req.corps_name, req.pannel, req.icon, req.color);
            CorpsLog(s, c, "join", me, me.data.name, 0);
            s.Send(new toc_corps_create_corps { data = c.data });
        }

        static void On(Session s, tos_corps_get_data req)
        {
            Corps c;
            if (s.Player == null || !s.World.corps.TryGetValue(s.Player.corpsId, out c))
                return;
            // logged-in members have a non-zero handle (their session's), as friends do
            foreach (p_corps_member_toc m in c.data.member_list)
                m.handle = FriendData(s, m.id).handle;
            s.Send(new toc_corps_data { data = c.data });
        }

        static void On(Session s, tos_corps_get_list req)
        {
            List<p_corps_info_toc> list = new List<p_corps_info_toc>();
            foreach (Corps c in s.World.corps.Values)
                if (string.IsNullOrEmpty(req.corps_name) || c.data.name.Contains(req.corps_name))
                    list.Add(CorpsInfo(c));
            s.Send(new toc_corps_get_list { type = req.type, page = Math.Max(1, req.page), pages = 1, list = list.ToArray() });
        }

        static void On(Session s, tos_corps_recmd_list req)
        {
            List<p_corps_info_toc> list = new List<p_corps_info_toc>();
            foreach (Corps c in s.World.corps.Values)
                if (c.members.Count < c.data.max_member)
                    list.Add(CorpsInfo(c));
            s.Send(new toc_corps_recmd_list { list = list.ToArray() });
        }

        /// <summary>
        /// An application to a corps with room waits for its leader or a vice (manage's apply list, tos_corps_agree_apply),
        /// who are told; the applicant is answered "sent" (is_preparing false). A corps in preparation takes him at once.
        /// </summary>
        static void On(Session s, tos_corps_apply_enter req)
        {
            Corps c;
            if (s.Player == null || s.Player.corpsId != 0 || !s.World.corps.TryGetValue(req.corps_id, out c) || c.members.Count >= c.data.max_member)
                return;
            if (!c.data.is_preparing)
            {
                List<p_corps_apply_toc> applies = new List<p_corps_apply_toc>(c.data.apply_list ?? new p_corps_apply_toc[0]);
                if (!applies.Exists(a => a.id == s.Player.id))
                {
                    Player me = s.Player;
                    p_corps_apply_toc apply = new p_corps_apply_toc { id = me.id, name = me.data.name, icon = me.data.icon, level = me.data.level, handle = 1, vip_level = me.data.vip_level, head_frame_id = me.data.head_frame_id };
                    applies.Add(apply);
                    c.data.apply_list = applies.ToArray();
                    c.data.total_apply_count = applies.Count;
                    foreach (p_corps_member_toc m in c.data.member_list)
                        if (m.member_type <= 2)
                            Push(s, m.id, new toc_corps_notify_apply { type = "add", apply = apply });
                }
                s.Send(new toc_corps_apply_enter { corps_id = req.corps_id, is_preparing = false });
                return;
            }
            s.World.Join(c, s.Player, 3);
            CorpsLog(s, c, "join", s.Player, s.Player.data.name, 0);
            s.Send(new toc_corps_apply_enter { corps_id = req.corps_id, is_preparing = c.data.is_preparing });
            s.Send(new toc_corps_data { data = c.data });
        }

        static void On(Session s, tos_corps_quit req)
        {
            Corps c;
            if (s.Player == null || !s.World.corps.TryGetValue(s.Player.corpsId, out c))
                return;
            CorpsLog(s, c, "quit", s.Player, "", 0);
            // the members and the player himself are told (the client leaves the corps on its own "quit")
            foreach (long id in c.members)
                Push(s, id, new toc_corps_message { type = "quit", pid = s.Player.id, msg = "" });
            s.World.Quit(c, s.Player);
            s.Send(new toc_corps_quit());
        }

        static void On(Session s, tos_corps_view_info req)
        {
            Corps c;
            if (!s.World.corps.TryGetValue(req.corps_id, out c))
                return;
            p_corps_data_toc d = c.data;
            List<toc_corps_view_info.manager> managers = new List<toc_corps_view_info.manager>();
            foreach (p_corps_member_toc m in d.member_list)
                if (m.member_type <= 2)
                    managers.Add(new toc_corps_view_info.manager { id = m.id, member_name = m.name, level = m.level, honor = ScoreTitleId(m.honor), icon = m.icon, member_type = m.member_type, sex = m.sex });
            s.Send(new toc_corps_view_info
            {
                corps_id = d.corps_id, corps_name = d.name, level = d.level, tribute = d.tribute, member_cnt = c.members.Count, max_member = d.max_member,
                logo_pannel = d.logo_pannel, logo_icon = d.logo_icon, logo_color = d.logo_color, notice = d.notice, managers = managers.ToArray()
            });
        }
    }
}
