// Stand-in for the game's server: job 5, recharge and VIP. The stand-in has no payment: the
// recharge switch opens the client's SDK payment (whose stand-in answers unpaid) and no money is
// ever granted here; rewards that need a recharge are refused while pay_money is 0.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Handlers
    {
        static void On(Session s, tos_player_recharge_info req)
        {
            s.Send(new toc_player_recharge_info { recharge_id_list = new int[0] });
        }

        /// <summary>
        /// Open for a recharge id of ConfigRecharge; callback_info names the role and the id.
        /// </summary>
        static void On(Session s, tos_player_recharge_switch req)
        {
            bool open = s.Player != null && Tables.Row("ConfigRecharge", "ID", req.item_id.ToString()) != null;
            s.Send(new toc_player_recharge_switch { is_open = open, callback_info = open ? s.Player.id + ":" + req.item_id : "" });
        }

        static void On(Session s, tos_player_vip_data req)
        {
            if (s.Player != null)
                s.Send(new toc_player_vip_data { vounch_cost = s.Player.data.vounch_cost });
        }

        static void On(Session s, tos_player_vip_in_recharge_interface req)
        {
        }

        static void On(Session s, tos_player_first_recharge_data req)
        {
            if (s.Player != null)
                s.Send(new toc_player_first_recharge_data { tag = s.Player.data.first_pay_time > 0 ? 1 : 0, id = 0 });
        }

        /// <summary>
        /// The first-recharge gift (ConfigFirstRecharge WelfareId) needs a recharge first.
        /// </summary>
        static void On(Session s, tos_player_get_first_recharge req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigFirstRecharge", "ID", req.id.ToString());
            if (s.Player == null || row == null || s.Player.data.first_pay_time == 0 || !Take(s.Player, "first_recharge:" + req.id))
            {
                Err(s, "player", "get_first_recharge", "Top up first.");
                return;
            }
            GiveAny(s, Cell(row, "WelfareId"));
            On(s, new tos_player_first_recharge_data());
        }

        /// <summary>
        /// The accumulated recharge stages (ConfigAccumulativeRecharge) and which were taken.
        /// </summary>
        static void On(Session s, tos_player_recharge_welfare_list req)
        {
            Player p = s.Player;
            if (p == null)
                return;
            List<int> welfares = new List<int>(), received = new List<int>();
            List<Dictionary<string, string>> rows = Tables.Rows("ConfigAccumulativeRecharge");
            foreach (Dictionary<string, string> row in rows)
            {
                // welfares are the stages the top-up reached (the client shows them as ready to take)
                if (p.data.pay_money >= Math.Max(1, IntCell(row, "Recharge")))
                    welfares.Add(IntCell(row, "ID"));
                if (p.taken.Contains("recharge_welfare:" + Cell(row, "ID")))
                    received.Add(IntCell(row, "ID"));
            }
            s.Send(new toc_player_recharge_welfare_list
            {
                stage = 1, event_id = rows.Count > 0 ? IntCell(rows[0], "EventId") : 0, utc_time = World.Now(), elapse_days = (World.Now() - p.data.create_time) / 86400, recharge_money = p.data.pay_money,
                welfares = welfares.ToArray(), received_welfares = received.ToArray()
            });
        }

        static void On(Session s, tos_player_get_recharge_welfare req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigAccumulativeRecharge", "ID", req.id.ToString());
            if (s.Player == null || row == null || s.Player.data.pay_money < Math.Max(1, IntCell(row, "Recharge")) || !Take(s.Player, "recharge_welfare:" + req.id))
            {
                Err(s, "player", "get_recharge_welfare", "Not enough top-up for this reward.");
                return;
            }
            GiveList(s, Cell(Tables.Row("ConfigGiftBag", "ID", Cell(row, "WelfareId")), "GiftList"));
            On(s, new tos_player_recharge_welfare_list());
        }

        static void On(Session s, tos_player_first_recharge_welfare req)
        {
            s.Send(new toc_player_first_recharge_welfare());
        }

        /// <summary>
        /// The price of one gift bag of the mall in the chosen money (CostGroup entry, 1-based).
        /// </summary>
        static void On(Session s, tos_player_gift_bag_get_real_money req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigMall", "ID", req.mall_id.ToString());
            string[] costs = Cell(row, "CostGroup").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int index = Math.Max(1, Math.Min(req.money_type_index, costs.Length)) - 1;
            string[] cost = costs.Length > 0 ? costs[index].Split('#') : new string[0];
            s.Send(new toc_player_gift_bag_get_real_money { need_money_number = cost.Length > 1 ? int.Parse(cost[1]) : 0 });
        }

        /// <summary>
        /// No foundation (investment) was bought, so none has rewards.
        /// </summary>
        static void On(Session s, tos_player_foundation_data req)
        {
            s.Send(new toc_player_foundation_data { data = new p_foundation_info[0] });
        }
    }
}
