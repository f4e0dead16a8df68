// Stand-in for the game's server: job 18, corps management (announcement, positions, applications,
// donations) for the player's own corps.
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
                }
        }

        /// <summary>
        /// The stand-in has no approval step (an application joins at once), so an answer only takes
        /// the application off the client's list.
        /// </summary>
        static void On(Session s, tos_corps_agree_apply req)
        {
            if (MyCorps(s) != null)
                s.Send(new toc_corps_agree_apply { apply_id = req.apply_id });
        }

        static void On(Session s, tos_corps_refuse_apply req)
        {
            if (MyCorps(s) != null)
                s.Send(new toc_corps_refuse_apply { apply_id = req.apply_id });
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
            s.Send(new toc_corps_donate_tribute { type = req.type, tribute = c.data.tribute });
        }
    }
}
