// Stand-in for the game's server: runes (chips): pages, slots, equipping, hero binding,
// selling and the rune lottery.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Handlers
    {
        static p_rune_page RunePage(Player p, int pageId)
        {
            p_rune_page page = p.runePages.Find(r => r.page_id == pageId);
            if (page == null && pageId == 1)
                p.runePages.Add(page = new p_rune_page { page_id = 1, name = "Page 1", rune_list = new p_rune[0] });
            return page;
        }

        static void On(Session s, tos_player_hero_rune_page req)
        {
            if (s.Player == null)
                return;
            List<p_hero_rune_page> list = new List<p_hero_rune_page>();
            foreach (KeyValuePair<int, int> kv in s.Player.heroRunePage)
                list.Add(new p_hero_rune_page { hero = kv.Key, page = kv.Value });
            s.Send(new toc_player_hero_rune_page { list = list.ToArray() });
        }

        static void On(Session s, tos_player_hero_bind_rune req)
        {
            if (s.Player == null || RunePage(s.Player, req.page) == null)
                return;
            s.Player.heroRunePage[req.hero] = req.page;
            s.Send(new toc_player_hero_bind_rune { hero = req.hero, page = req.page });
        }

        /// <summary>
        /// A new page costs ConfigMisc rune_page_cost ("TYPE;amount").
        /// </summary>
        static void On(Session s, tos_player_buy_rune_page req)
        {
            if (s.Player == null || s.Player.runePages.Exists(r => r.page_id == req.page_id))
                return;
            if (!Charge(s, Cell(Tables.Row("ConfigMisc", "Key", "rune_page_cost"), "ValueStr").Replace(';', '#'), 1, "player", "buy_rune_page"))
                return;
            s.Player.runePages.Add(new p_rune_page { page_id = req.page_id, name = "Page " + req.page_id, rune_list = new p_rune[0] });
            s.Send(new toc_player_buy_rune_page { page_id = req.page_id });
        }

        /// <summary>
        /// A slot costs its ConfigRuneLevel Cost.
        /// </summary>
        static void On(Session s, tos_player_buy_rune_pos req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigRuneLevel", "ID", req.idx.ToString());
            if (s.Player == null || row == null || s.Player.runeSlots.Contains(req.idx))
            {
                Err(s, "player", "buy_rune_pos", "This slot is not on sale.");
                return;
            }
            if (!Charge(s, Cell(row, "Cost").Replace(';', '#'), 1, "player", "buy_rune_pos"))
                return;
            s.Player.runeSlots.Add(req.idx);
            s.Send(new toc_player_buy_rune_pos { idx = req.idx });
        }

        /// <summary>
        /// Puts a rune (uid 0: none) in slot idx of a page.
        /// </summary>
        static void On(Session s, tos_player_equip_rune req)
        {
            p_rune_page page = s.Player == null ? null : RunePage(s.Player, req.page_id);
            p_item rune = req.uid == 0 ? null : s.Player.items.Find(i => i.uid == req.uid);
            if (page == null || (req.uid != 0 && (rune == null || Tables.Row("ConfigItemRune", "ID", rune.item_id.ToString()) == null)))
                return;
            List<p_rune> runes = new List<p_rune>(page.rune_list ?? new p_rune[0]);
            runes.RemoveAll(r => r.idx == req.idx || (req.uid != 0 && r.uid == req.uid));
            if (req.uid != 0)
                runes.Add(new p_rune { idx = req.idx, uid = req.uid });
            page.rune_list = runes.ToArray();
            s.Send(new toc_player_equip_rune { page_id = req.page_id, idx = req.idx, uid = req.uid });
        }

        static void On(Session s, tos_player_name_rune_page req)
        {
            p_rune_page page = s.Player == null ? null : RunePage(s.Player, req.page_id);
            if (page == null || string.IsNullOrEmpty(req.name))
                return;
            page.name = req.name;
            s.Send(new toc_player_name_rune_page { page_id = req.page_id, name = req.name });
        }

        /// <summary>
        /// Sells runes for their SellPrice each, paid in RUNE_CHIP.
        /// </summary>
        static void On(Session s, tos_player_sell_rune req)
        {
            if (s.Player == null || req.uids == null)
                return;
            int total = 0;
            for (int i = 0; i < req.uids.Length; i++)
            {
                p_item item = s.Player.items.Find(it => it.uid == req.uids[i]);
                int n = req.amounts != null && i < req.amounts.Length ? req.amounts[i] : 1;
                Dictionary<string, string> row = item == null ? null : Tables.Row("ConfigItemRune", "ID", item.item_id.ToString());
                if (row == null || n <= 0 || n > item.item_cnt)
                    continue;
                total += IntCell(row, "SellPrice") * n;
                TakeItem(s, item, n);
            }
            Give(s, "RUNE_CHIP", total);
            s.Send(new toc_player_sell_rune { money_type = new[] { "RUNE_CHIP" }, money_amount = new[] { total } });
        }

        static void On(Session s, tos_player_rune_lottery_info req)
        {
            Player p = s.Player;
            if (p == null)
                return;
            int coin, diamond, free;
            p.options.TryGetValue("rune_draws:COIN", out coin);
            p.options.TryGetValue("rune_draws:DIAMOND", out diamond);
            p.options.TryGetValue("rune_free", out free);
            s.Send(new toc_player_rune_lottery_info { coin_time = coin % 5, diamond_time = diamond % 5, diamond_free_time = free });
        }

        /// <summary>
        /// A draw of ConfigRuneLotteryCost row id: Time random runes of ConfigItemRune for Cost of
        /// MoneyType, free once every FreeInterval hours when the row has one.
        /// </summary>
        static void On(Session s, tos_player_rune_lottery req)
        {
            Player p = s.Player;
            Dictionary<string, string> row = Tables.Row("ConfigRuneLotteryCost", "ID", req.id.ToString());
            List<Dictionary<string, string>> runes = Tables.Rows("ConfigItemRune");
            if (p == null || row == null || runes.Count == 0)
            {
                Err(s, "player", "rune_lottery", "The rune lottery is closed.");
                return;
            }
            int free;
            p.options.TryGetValue("rune_free", out free);
            int interval = IntCell(row, "FreeInterval");
            if (interval > 0 && free + interval * 3600 <= World.Now())
                p.options["rune_free"] = World.Now();
            else if (!Charge(s, Cell(row, "MoneyType") + "#" + IntCell(row, "Cost"), 1, "player", "rune_lottery"))
                return;
            int times = Math.Max(1, IntCell(row, "Time"));
            string key = "rune_draws:" + Cell(row, "MoneyType").ToUpper();
            p.options[key] = (p.options.ContainsKey(key) ? p.options[key] : 0) + times;
            List<ItemInfo> items = new List<ItemInfo>();
            for (int i = 0; i < times; i++)
            {
                int id = IntCell(runes[s_random.Next(runes.Count)], "ID");
                Give(s, id.ToString(), 1);
                items.Add(new ItemInfo { ID = id, cnt = 1 });
            }
            s.Send(new toc_player_rune_lottery { id = req.id, items = items.ToArray() });
        }
    }
}
