// Stand-in for the game's server: lotteries (old and new), lottery points exchange, and the
// win boxes a won battle gives (4 slots; status 0 empty, 1 locked, 2 opening, 3 can open).
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Handlers
    {
        /// <summary>
        /// One row of the pool, picked by its ShowWeight (1 when it has none).
        /// </summary>
        static Dictionary<string, string> Pick(List<Dictionary<string, string>> pool)
        {
            int total = 0;
            foreach (Dictionary<string, string> row in pool)
                total += Math.Max(1, IntCell(row, "ShowWeight"));
            int r = s_random.Next(total);
            foreach (Dictionary<string, string> row in pool)
                if ((r -= Math.Max(1, IntCell(row, "ShowWeight"))) < 0)
                    return row;
            return pool[pool.Count - 1];
        }

        /// <summary>
        /// The ConfigLotteryCost row of this lottery type and draw count.
        /// </summary>
        static Dictionary<string, string> LotteryCost(int type, int time)
        {
            return Tables.Rows("ConfigLotteryCost").Find(r => IntCell(r, "Type") == type && IntCell(r, "Time") == time);
        }

        /// <summary>
        /// time 0 asks for the state; else time draws from the ConfigLottery rows of this type (the
        /// prizes PanelLottery shows), each drawn item given, for the ConfigLotteryCost price, which buys that row's Items. Each draw is a point.
        /// </summary>
        static void On(Session s, tos_player_new_lottery req)
        {
            Player p = s.Player;
            if (p == null)
                return;
            string key = "lottery_times:" + req.lottery_type;
            int times;
            p.options.TryGetValue(key, out times);
            List<ItemInfo> items = new List<ItemInfo>();
            List<int> rewardIds = new List<int>();
            if (req.time > 0)
            {
                List<Dictionary<string, string>> pool = Tables.Rows("ConfigLottery").FindAll(r => IntCell(r, "Type") == req.lottery_type);
                Dictionary<string, string> cost = LotteryCost(req.lottery_type, req.time);
                if (pool.Count == 0 || cost == null)
                {
                    Err(s, "player", "new_lottery", "This lottery is closed.");
                    return;
                }
                if (!Charge(s, Cell(cost, "MoneyType") + "#" + IntCell(cost, "Cost"), 1, "player", "new_lottery"))
                    return;
                // the price buys the cost row's Items (hero broadcast cards); the draws come with them
                GiveList(s, Cell(cost, "Items"));
                for (int i = 0; i < req.time; i++)
                {
                    Dictionary<string, string> row = Pick(pool);
                    string[] item = Cell(row, "ItemId").Split(new[] { '#', ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    int cnt = item.Length > 1 ? (int)float.Parse(item[1]) : 1;
                    Give(s, ((int)float.Parse(item[0])).ToString(), cnt);
                    items.Add(new ItemInfo { ID = (int)float.Parse(item[0]), cnt = cnt });
                    rewardIds.Add(IntCell(row, "ID"));
                }
                p.options[key] = times += req.time;
                p.lotteryPoints += req.time;
            }
            s.Send(new toc_player_new_lottery
            {
                lottery_type = req.lottery_type, time = req.time, items = items.ToArray(), point = p.lotteryPoints, buy_cnt = times,
                current_lottery_times = times, reward_id = rewardIds.ToArray()
            });
        }

        /// <summary>
        /// The old lottery: one draw from the ConfigLottery rows of this type; type 0 is the free
        /// daily draw, any other pays its ConfigLotteryCost.
        /// </summary>
        static void On(Session s, tos_player_lottery req)
        {
            Player p = s.Player;
            List<Dictionary<string, string>> pool = Tables.Rows("ConfigLottery").FindAll(r => IntCell(r, "Type") == req.lottery_type || req.lottery_type == 0);
            if (p == null || pool.Count == 0)
            {
                Err(s, "player", "lottery", "This lottery is closed.");
                return;
            }
            if (req.lottery_type == 0)
            {
                if (!Take(p, "free_lottery:" + Today()))
                {
                    Err(s, "player", "lottery", "The free draw was used today.");
                    return;
                }
            }
            else
            {
                Dictionary<string, string> cost = LotteryCost(req.lottery_type, 1);
                if (cost == null || !Charge(s, Cell(cost, "MoneyType") + "#" + IntCell(cost, "Cost"), 1, "player", "lottery"))
                    return;
            }
            Dictionary<string, string> row = Pick(pool);
            Give(s, Cell(row, "ItemId"), 1);
            p_lottery_player me = new p_lottery_player { uid = p.id, name = p.data.name, reward_id = IntCell(row, "ID"), award_amount = 1 };
            s.Send(new toc_player_lottery { reward_id_list = new[] { me.reward_id }, top_player = me, award_amount = 1, free_times = p.taken.Contains("free_lottery:" + Today()) ? 0 : 1 });
        }

        static void On(Session s, tos_player_get_lottery_rank req)
        {
            s.Send(new toc_player_get_lottery_rank { player_list = new p_lottery_player[0] });
        }

        /// <summary>
        /// Points are kept until spent; the client shows a countdown to the next week.
        /// </summary>
        static void On(Session s, tos_player_lottery_points_clear_time req)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            s.Send(new toc_player_lottery_points_clear_time { lottery_type = req.lottery_type, clear_seconds = (int)(604800 - (now - 345600) % 604800) });
        }

        /// <summary>
        /// Spends ExchangePoints lottery points for the row's reward.
        /// </summary>
        static void On(Session s, tos_player_exchange_points req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigLotteryExchange", "Id", req.id.ToString());
            if (s.Player == null || row == null || s.Player.lotteryPoints < IntCell(row, "ExchangePoints"))
            {
                Err(s, "player", "exchange_points", "Not enough points.");
                return;
            }
            s.Player.lotteryPoints -= IntCell(row, "ExchangePoints");
            ItemInfo[] given = GiveAny(s, Cell(row, "RewardID"));
            s.Send(new toc_player_exchange_points { item_list = Array.ConvertAll(given, i => new p_item_info_toc { item_id = i.ID, item_cnt = i.cnt }) });
        }

        // ---- win boxes: slots numbered from 1 (the client reads wait_open_slot_index 0 as none opening) ----

        static p_timer_box_win_box_data[] WinBoxes(Player p)
        {
            if (p.winBoxes == null)
            {
                p.winBoxes = new p_timer_box_win_box_data[4];
                for (int i = 0; i < 4; i++)
                    p.winBoxes[i] = new p_timer_box_win_box_data { box_slot_index = i + 1 };
            }
            foreach (p_timer_box_win_box_data b in p.winBoxes)
                if (b.box_status == 2 && b.open_time <= World.Now())
                    b.box_status = 3;
            return p.winBoxes;
        }

        /// <summary>
        /// A won battle puts a box of the first ConfigTimerBoxType in a free slot and adds a crown (up to
        /// CrownBoxMax); the player hears of both and gets the new box slots and crown count.
        /// </summary>
        static void AddWinBox(Session s, Player p)
        {
            List<Dictionary<string, string>> types = Tables.Rows("ConfigTimerBoxType");
            p_timer_box_win_box_data slot = Array.Find(WinBoxes(p), b => b.box_status == 0);
            bool box = types.Count > 0 && slot != null, crown = p.winCount - (p.options.ContainsKey("crowns_used") ? p.options["crowns_used"] : 0) <= CrownBoxMax;
            if (box)
            {
                slot.box_type_id = IntCell(types[0], "ID");
                slot.box_item_id = IntCell(Tables.Rows("ConfigTimerBoxRewardPool").Count > 0 ? Tables.Rows("ConfigTimerBoxRewardPool")[0] : null, "TimerBoxItemId");
                slot.box_status = 1;
            }
            if (s == null)
                return;
            s.Send(new toc_player_timer_box_ow { is_add_crown = crown, add_crown_count = crown ? 1 : 0, is_add_win_box = box, add_win_box_type_id = box ? slot.box_type_id : 0 });
            On(s, new tos_player_view_win_box_info());
            On(s, new tos_player_view_crown_box_info());
        }

        static void On(Session s, tos_player_view_win_box_info req)
        {
            if (s.Player == null)
                return;
            p_timer_box_win_box_data[] boxes = WinBoxes(s.Player);
            p_timer_box_win_box_data opening = Array.Find(boxes, b => b.box_status == 2);
            s.Send(new toc_player_view_win_box_info { win_box_slots = boxes, wait_open_slot_index = opening == null ? 0 : opening.box_slot_index, win_box_slots_count = boxes.Length });
        }

        /// <summary>
        /// Starts the box's OpenTimeNeeded hours (the unit the win box screens show); one box opens at a time.
        /// </summary>
        static void On(Session s, tos_player_unlock_win_box req)
        {
            p_timer_box_win_box_data[] boxes = s.Player == null ? null : WinBoxes(s.Player);
            bool ok = boxes != null && req.win_box_slot_index >= 1 && req.win_box_slot_index <= boxes.Length && boxes[req.win_box_slot_index - 1].box_status == 1
                && !Array.Exists(boxes, b => b.box_status == 2);
            if (ok)
            {
                p_timer_box_win_box_data b = boxes[req.win_box_slot_index - 1];
                b.box_status = 2;
                b.open_time = World.Now() + IntCell(Tables.Row("ConfigTimerBoxType", "ID", b.box_type_id.ToString()), "OpenTimeNeeded") * 3600;
            }
            s.Send(new toc_player_unlock_win_box { is_unlock_success = ok });
            if (ok)
                On(s, new tos_player_view_win_box_info());
        }

        /// <summary>
        /// Opens a ready box, or an unready one for vounch (one per minutes_one_vounch_speed_up
        /// minutes left); gives the rewards of its pool row.
        /// </summary>
        static void On(Session s, tos_player_open_win_box req)
        {
            p_timer_box_win_box_data[] boxes = s.Player == null ? null : WinBoxes(s.Player);
            p_timer_box_win_box_data b = boxes != null && req.win_box_slot_index >= 1 && req.win_box_slot_index <= boxes.Length ? boxes[req.win_box_slot_index - 1] : null;
            bool ok = b != null && (b.box_status == 3 || (req.is_use_vounch && b.box_status != 0));
            if (ok && b.box_status != 3)
            {
                int left = b.box_status == 2 ? (int)b.open_time - World.Now() : IntCell(Tables.Row("ConfigTimerBoxType", "ID", b.box_type_id.ToString()), "OpenTimeNeeded") * 3600;
                int per = Math.Max(1, IntCell(Tables.Row("ConfigMisc", "Key", "minutes_one_vounch_speed_up"), "ValueInt"));
                ok = Charge(s, "VOUNCH#" + Math.Max(1, (left / 60 + per - 1) / per), 1, "player", "open_win_box");
            }
            List<p_timer_box_item_data> items = new List<p_timer_box_item_data>();
            if (ok)
            {
                foreach (string reward in Cell(Tables.Row("ConfigTimerBoxRewardPool", "TimerBoxItemId", b.box_item_id.ToString()), "RewardIdList").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    foreach (ItemInfo i in GiveAny(s, reward))
                        items.Add(new p_timer_box_item_data { item_id = i.ID, item_count = i.cnt });
                boxes[req.win_box_slot_index - 1] = new p_timer_box_win_box_data { box_slot_index = req.win_box_slot_index };
            }
            s.Send(new toc_player_open_win_box { is_open_success = ok, timer_box_item_list = items.ToArray() });
            if (ok)
                On(s, new tos_player_view_win_box_info());
        }

        /// <summary>
        /// The crown box event runs all the time in the stand-in: a crown for each battle won, the box
        /// opens with CrownBoxMax crowns and gives the rewards of the first win box pool.
        /// </summary>
        const int CrownBoxMax = 3;

        static int Crowns(Player p)
        {
            int used;
            p.options.TryGetValue("crowns_used", out used);
            return Math.Min(p.winCount - used, CrownBoxMax);
        }

        static void On(Session s, tos_player_view_crown_box_info req)
        {
            if (s.Player != null)
                s.Send(new toc_player_view_crown_box_info { is_activity_open = true, crown_count = Crowns(s.Player), max_crown_count = CrownBoxMax });
        }

        static void On(Session s, tos_player_open_crown_box req)
        {
            if (s.Player == null || Crowns(s.Player) < CrownBoxMax)
            {
                Err(s, "player", "open_crown_box", "Collect more crowns first.");
                return;
            }
            s.Player.options["crowns_used"] = (s.Player.options.ContainsKey("crowns_used") ? s.Player.options["crowns_used"] : 0) + CrownBoxMax;
            List<p_timer_box_item_data> items = new List<p_timer_box_item_data>();
            List<Dictionary<string, string>> pools = Tables.Rows("ConfigTimerBoxRewardPool");
            foreach (string reward in Cell(pools.Count > 0 ? pools[0] : null, "RewardIdList").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                foreach (ItemInfo i in GiveAny(s, reward))
                    items.Add(new p_timer_box_item_data { item_id = i.ID, item_count = i.cnt });
            s.Send(new toc_player_open_crown_box { timer_box_item_list = items.ToArray() });
            On(s, new tos_player_view_crown_box_info());
        }
    }
}
