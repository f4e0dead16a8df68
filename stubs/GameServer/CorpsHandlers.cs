// Stand-in for the game's server: corps management (announcement, positions, applications,
// donations, rename, log, tasks, shop, the corps match team) for the player's own corps.
using System.Collections.Generic;

namespace GameServer
{
    static partial class Handlers
    {
        static Corps MyCorps(Session s)
        {
            Corps c;
            return s.Player != null && s.World.corps.TryGetValue(s.Player.corpsId, out c) ? c : null;
        }

        /// <summary>
        /// The ConfigScoreTitle ID that a rank score reaches (the last row whose ScoreLower it is at or
        /// above): the corps view's manager rows carry it, and ItemViewMemberInfo reads it as an ID.
        /// </summary>
        static int ScoreTitleId(int score)
        {
            int id = 0;
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigScoreTitle"))
                if (score >= IntCell(row, "ScoreLower"))
                    id = IntCell(row, "ID");
            return id;
        }

        static void On(Session s, tos_corps_update_notice req)
        {
            Corps c = MyCorps(s);
            if (c == null)
                return;
            c.data.notice = req.notice;
            s.Send(new toc_corps_update_notice { notice = req.notice });
            CorpsLog(s, c, "update_notice", s.Player, "", 0);
        }

        static void On(Session s, tos_corps_change_member_type req)
        {
            Corps c = MyCorps(s);
            if (c == null)
                return;
            foreach (p_corps_member_toc m in c.data.member_list)
                if (m.id == req.member_id)
                {
                    m.member_type = req.member_type;
                    s.Send(new toc_corps_change_member_type { member_id = req.member_id, member_type = req.member_type });
                    CorpsLog(s, c, "change_member_type", s.Player, m.name, req.member_type);
                }
        }

        /// <summary>
        /// A leader's or vice's answer to an application (tos_corps_apply_enter): the members are told, the
        /// application leaves the list, and an approved applicant joins and gets the corps.
        /// </summary>
        static void On(Session s, tos_corps_agree_apply req)
        {
            Corps c = MyCorps(s);
            Player p = s.World.Get(req.apply_id);
            if (!AnswerApply(s, c, req.apply_id, "agree_apply"))
                return;
            if (p != null && p.corpsId == 0 && c.members.Count < c.data.max_member)
            {
                s.World.Join(c, p, 3);
                CorpsLog(s, c, "join", p, p.data.name, 0);
                Push(s, p.id, new toc_corps_data { data = c.data });
            }
            s.Send(new toc_corps_agree_apply { apply_id = req.apply_id });
        }

        static void On(Session s, tos_corps_refuse_apply req)
        {
            if (AnswerApply(s, MyCorps(s), req.apply_id, "refuse_apply"))
                s.Send(new toc_corps_refuse_apply { apply_id = req.apply_id });
        }

        static bool AnswerApply(Session s, Corps c, long applyId, string type)
        {
            p_corps_member_toc me = c == null ? null : System.Array.Find(c.data.member_list, m => m.id == s.Player.id);
            if (me == null || me.member_type > 2 || !System.Array.Exists(c.data.apply_list ?? new p_corps_apply_toc[0], a => a.id == applyId))
                return false;
            foreach (long id in c.members)
                Push(s, id, new toc_corps_message { type = type, pid = applyId, msg = "" });
            c.data.apply_list = System.Array.FindAll(c.data.apply_list, a => a.id != applyId);
            c.data.total_apply_count = c.data.apply_list.Length;
            return true;
        }

        /// <summary>
        /// A donation of a ConfigCorpsDonate row: its Coin or else Vounch cost, for CorpsCoin and Tribute.
        /// </summary>
        static void On(Session s, tos_corps_donate_tribute req)
        {
            Corps c = MyCorps(s);
            var row = Tables.Row("ConfigCorpsDonate", "ID", req.type.ToString());
            if (c == null || row == null)
                return;
            string cost = IntCell(row, "Coin") != 0 ? "COIN#" + IntCell(row, "Coin") : "VOUNCH#" + IntCell(row, "Vounch");
            if (!Charge(s, cost, 1, "corps", "donate_tribute"))
                return;
            Give(s, "CORPS_COIN", IntCell(row, "CorpsCoin"));
            c.data.tribute += IntCell(row, "Tribute");
            if (IntCell(row, "Coin") != 0)
                s.Player.corpsDonateCoin++;
            else
                s.Player.corpsDonateVounch++;
            s.Send(new toc_corps_donate_tribute { type = req.type, tribute = c.data.tribute });
            AdvanceCorpsMissions(s, c);
        }

        static void On(Session s, tos_corps_donate_info req)
        {
            if (s.Player != null)
                s.Send(new toc_corps_donate_info { donated_coin = s.Player.corpsDonateCoin, donated_diamond = s.Player.corpsDonateVounch });
        }

        /// <summary>
        /// A log entry (PanelCorpsLog's types), kept with the corps and sent to its online members.
        /// </summary>
        static void CorpsLog(Session s, Corps c, string type, Player opr, string member, int param)
        {
            p_corps_member_toc m = System.Array.Find(c.data.member_list, x => x.id == opr.id);
            c.logs.Add(new p_corps_log_toc
            {
                icon = opr.data.icon, log_type = type, opr_name = opr.data.name, opr_type = m != null ? m.member_type : 7, mbr_name = member ?? "",
                log_time = World.Now(), param = param, vip_level = opr.data.vip_level, head_frame_id = opr.data.head_frame_id
            });
            c.data.log_list = c.logs.ToArray();
            foreach (long id in c.members)
                Push(s, id, new toc_corps_notify_logs { list = c.data.log_list });
        }

        /// <summary>
        /// The leader renames the corps with a corps rename card (an item whose UseType is rename_corps).
        /// </summary>
        static void On(Session s, tos_corps_change_name req)
        {
            Corps c = MyCorps(s);
            if (c == null || c.data.leader_id != s.Player.id || string.IsNullOrEmpty(req.corps_name))
                return;
            foreach (Corps other in s.World.corps.Values)
                if (other.data.name == req.corps_name)
                {
                    Err(s, "corps", "change_name", "This name is taken.");
                    return;
                }
            p_item card = s.Player.items.Find(i => i.item_cnt > 0 && Cell(ItemRow(i.item_id), "UseType") == "rename_corps");
            if (card == null)
            {
                Err(s, "corps", "change_name", "You don't have any rename card");
                return;
            }
            TakeItem(s, card, 1);
            c.data.name = req.corps_name;
            s.Send(new toc_corps_change_name { corps_name = req.corps_name });
        }

        // ---- tasks: the corps missions of ConfigCorpsMission; each donation counts once towards each ----

        static p_corps_mission CorpsMission(Corps c, Dictionary<string, string> row)
        {
            int id = IntCell(row, "ID"), progress;
            c.missionProgress.TryGetValue(id, out progress);
            return new p_corps_mission { id = id, type = IntCell(row, "Type"), progress = progress, partake = progress, status = progress >= IntCell(row, "Count") ? 2 : 0, finisher = "" };
        }

        static void On(Session s, tos_corps_mission_data req)
        {
            Corps c = MyCorps(s);
            if (c == null)
                return;
            List<p_corps_mission> list = new List<p_corps_mission>();
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigCorpsMission"))
                list.Add(CorpsMission(c, row));
            s.Send(new toc_corps_mission_data { mission_list = list.ToArray(), activeness = c.activeness, rewarded_list = new int[0], last_star = new toc_corps_mission_data.member_info { name = "" } });
        }

        /// <summary>
        /// A mission that reaches its Count gives the corps its Activeness and the player its CorpsCoin;
        /// members are told of each change.
        /// </summary>
        static void AdvanceCorpsMissions(Session s, Corps c)
        {
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigCorpsMission"))
            {
                int id = IntCell(row, "ID"), progress;
                c.missionProgress.TryGetValue(id, out progress);
                if (progress >= IntCell(row, "Count"))
                    continue;
                c.missionProgress[id] = ++progress;
                if (progress >= IntCell(row, "Count"))
                {
                    c.activeness += IntCell(row, "Activeness");
                    Give(s, "CORPS_COIN", IntCell(row, "CorpsCoin"));
                }
                p_corps_mission m = CorpsMission(c, row);
                m.finisher = m.status == 2 ? s.Player.data.name : "";
                foreach (long member in c.members)
                    Push(s, member, new toc_corps_notify_mission { mission = m, activeness = c.activeness });
            }
        }

        // ---- the corps shop: the ConfigMall rows paid in corps coin, each bought up to its LimitAmount (1 if none) per refresh ----

        static void SendCorpsShop(Session s, int page)
        {
            Player me = s.Player;
            if (me.corpsShopDay != Today())
            {
                me.corpsShopDay = Today();
                me.corpsShopRefreshes = 0;
            }
            List<p_corps_shop_item> items = new List<p_corps_shop_item>();
            foreach (Dictionary<string, string> row in Tables.Rows("ConfigMall"))
                if (Cell(row, "CostGroup").StartsWith("CORPS_COIN#"))
                {
                    int bought;
                    me.corpsShopBought.TryGetValue(IntCell(row, "ID"), out bought);
                    items.Add(new p_corps_shop_item { mall_id = IntCell(row, "ID"), remain_time = System.Math.Max(1, IntCell(row, "LimitAmount")) - bought });
                }
            s.Send(new toc_corps_shop_info { page_id = page, can_refresh_time = System.Math.Max(0, 10 - me.corpsShopRefreshes), items = items.ToArray() });
        }

        static void On(Session s, tos_corps_shop_info req)
        {
            if (MyCorps(s) != null)
                SendCorpsShop(s, req.page_id);
        }

        static void On(Session s, tos_corps_shop_buy req)
        {
            Dictionary<string, string> row = Tables.Row("ConfigMall", "ID", req.mall_id.ToString());
            if (MyCorps(s) == null || row == null || !Cell(row, "CostGroup").StartsWith("CORPS_COIN#"))
                return;
            int bought;
            s.Player.corpsShopBought.TryGetValue(req.mall_id, out bought);
            if (bought >= System.Math.Max(1, IntCell(row, "LimitAmount")))
            {
                Err(s, "corps", "shop_buy", "Sold out.");
                return;
            }
            if (!Charge(s, Cell(row, "CostGroup").Split(';')[0], 1, "corps", "shop_buy"))
                return;
            s.Player.corpsShopBought[req.mall_id] = bought + 1;
            Give(s, Cell(row, "ItemId"), 1);
            s.Send(new toc_corps_shop_buy());
        }

        /// <summary>
        /// A refresh costs the ConfigCorpsShopCost row of its number ("CORPS_COIN;price") and makes every row buyable again.
        /// </summary>
        static void On(Session s, tos_corps_shop_refresh req)
        {
            if (MyCorps(s) == null)
                return;
            string[] cost = Cell(Tables.Row("ConfigCorpsShopCost", "Time", (s.Player.corpsShopRefreshes + 1).ToString()), "Cost").Split(';');
            if (s.Player.corpsShopRefreshes >= 10 || cost.Length < 2 || !Charge(s, cost[0] + "#" + cost[1], 1, "corps", "shop_refresh"))
                return;
            s.Player.corpsShopRefreshes++;
            s.Player.corpsShopBought.Clear();
            s.Send(new toc_corps_shop_refresh());
            SendCorpsShop(s, req.page_id);
        }

        // ---- the corps match: the corps' team (created by its first member) and the match standing ----

        static void SendCorpsTeam(Session s, Corps c)
        {
            foreach (p_corps_team_player p in c.team)
                Push(s, p.id, new toc_corps_team_info { list = c.team.ToArray() });
        }

        static void On(Session s, tos_corps_team_info req)
        {
            Corps c = MyCorps(s);
            if (c == null)
                return;
            bool inTeam = c.team.Exists(p => p.id == s.Player.id);
            s.Send(new toc_corps_team_info { list = inTeam ? c.team.ToArray() : new p_corps_team_player[0] });
        }

        static void On(Session s, tos_corps_team_create req)
        {
            Corps c = MyCorps(s);
            if (c == null || c.team.Exists(p => p.id == s.Player.id))
                return;
            c.team.Add(new p_corps_team_player { id = s.Player.id });
            s.Send(new toc_corps_team_create());
            SendCorpsTeam(s, c);
        }

        static void On(Session s, tos_corps_match_info req)
        {
            Corps c = MyCorps(s);
            if (c == null)
                return;
            int rank = 1;
            foreach (Corps other in s.World.corps.Values)
                if (other.data.score > c.data.score)
                    rank++;
            s.Send(new toc_corps_match_info { corps_score = c.data.score, corps_rank = rank, player_rank = 0, last_tops = new p_corps_match_rank[0] });
        }

        /// <summary>
        /// A member's ready (or not) in the match team; the captain's (the first's) ready with all ready starts
        /// the match: the team is told it is matching and enters a team battle at once, as a quick match does.
        /// </summary>
        static void On(Session s, tos_corps_team_ready req)
        {
            Corps c = MyCorps(s);
            p_corps_team_player me = c == null ? null : c.team.Find(p => p.id == s.Player.id);
            if (me == null)
                return;
            if (s.Player.fight != null && s.Player.fight.over)
                s.Player.fight = null;
            me.ready = req.ready;
            s.Send(new toc_corps_team_ready { ready = req.ready });
            bool start = req.ready && c.team[0] == me && c.team.TrueForAll(p => p.ready) && s.Player.fight == null;
            foreach (p_corps_team_player p in c.team)
                Push(s, p.id, new toc_corps_team_info { is_matching = start, list = c.team.ToArray() });
            if (!start)
                return;
            c.team.ForEach(p => p.ready = false);
            StartFight(s, c.team.ConvertAll(p => s.World.Get(p.id)), "corpsmatch", "team_pvp", MapFor("team_pvp"), null);
        }

        /// <summary>
        /// The stand-in's corps match always runs (stage 1): a ready team is matched at once.
        /// </summary>
        static void On(Session s, tos_corps_match_stage req)
        {
            s.Send(new toc_corps_match_stage { stage = 1, no_match = false });
        }
    }
}
