// Stand-in for the game's server: helpers the handlers share (item table rows, giving items,
// rewards and charging money, error replies).
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Handlers
    {
        static readonly string[] ItemTables = { "ConfigItemHero", "ConfigItemHeroSkin", "ConfigItemWeaponSkin", "ConfigItemWeapon", "ConfigItemChip", "ConfigItemRune",
            "ConfigItemOther", "ConfigItemGiftbag", "ConfigItemRole", "ConfigItemArmor", "ConfigItemBullet", "ConfigItemParts", "ConfigItemAccessories" };
        static readonly Random s_random = new Random();

        /// <summary>
        /// The row of an item id in any of the ConfigItem* tables, or null.
        /// </summary>
        static Dictionary<string, string> ItemRow(int itemId)
        {
            foreach (string table in ItemTables)
            {
                Dictionary<string, string> row = Tables.Row(table, "ID", itemId.ToString());
                if (row != null)
                    return row;
            }
            return null;
        }

        static string Cell(Dictionary<string, string> row, string key)
        {
            string v;
            return row != null && row.TryGetValue(key, out v) ? v : "";
        }

        static int IntCell(Dictionary<string, string> row, string key)
        {
            int v;
            return int.TryParse(Cell(row, key), out v) ? v : 0;
        }

        static void Err(Session s, string typ, string key, string msg, int code = 1)
        {
            s.Send(new toc_player_err_msg { proto_type = typ, proto_key = key, err_msg = msg, err_code = code });
        }

        /// <summary>
        /// Adds cnt of an item (or money, when the id is an EnumMoneyType name or a money item id) and tells the client.
        /// </summary>
        static void Give(Session s, string id, int cnt)
        {
            int itemId;
            string name;
            System.Reflection.FieldInfo money = MoneyField(int.TryParse(id, out itemId) && MoneyItems.TryGetValue(itemId, out name) ? name : id);
            if (money != null)
            {
                money.SetValue(s.Player.data, (int)money.GetValue(s.Player.data) + cnt);
                SendMoney(s, money.Name, (int)money.GetValue(s.Player.data));
            }
            else if (int.TryParse(id, out itemId) && cnt > 0)
            {
                p_item item = s.World.AddItem(s.Player, itemId, cnt);
                Dictionary<string, string> chip = Tables.Row("ConfigItemChip", "ID", id);
                if (chip != null && item.chip == null)
                    item.chip = new[] { new p_chip_data { color = int.Parse(Cell(chip, "Color").Split('#')[0]), base_attr = new p_chip_attr(), extra_attr = new p_chip_attr(), add_attr = new p_chip_attr[0] } };
                if (item.item_cnt == cnt)
                    s.Send(new toc_item_new { item = item });
                else
                    s.Send(new toc_item_update { item = item });
            }
        }

        /// <summary>
        /// Gives an "id#cnt;id#cnt" list and returns it as ItemInfo for the reply.
        /// </summary>
        static ItemInfo[] GiveList(Session s, string list)
        {
            List<ItemInfo> given = new List<ItemInfo>();
            foreach (string part in (list ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = part.Split('#');
                int cnt = kv.Length > 1 ? int.Parse(kv[1]) : 1;
                Give(s, kv[0], cnt);
                int id;
                if (int.TryParse(kv[0], out id))
                    given.Add(new ItemInfo { ID = id, cnt = cnt });
            }
            return given.ToArray();
        }

        /// <summary>
        /// Gives the ConfigReward row of this id (nothing when there is none).
        /// </summary>
        static ItemInfo[] GiveReward(Session s, string rewardId)
        {
            return GiveList(s, Cell(Tables.Row("ConfigReward", "ID", rewardId ?? ""), "ItemList"));
        }

        /// <summary>
        /// Takes a "TYPE#amount" cost (times n) if the player has it; false (and an error reply) if not.
        /// </summary>
        static bool Charge(Session s, string cost, int n, string typ, string key)
        {
            if (string.IsNullOrEmpty(cost))
                return true;
            string[] kv = cost.Split('#');
            System.Reflection.FieldInfo money = MoneyField(kv[0]);
            int price = (kv.Length > 1 ? int.Parse(kv[1]) : 0) * n;
            if (money == null || (int)money.GetValue(s.Player.data) < price)
            {
                Err(s, typ, key, "Not enough " + kv[0].ToLower() + ".", 2);
                return false;
            }
            money.SetValue(s.Player.data, (int)money.GetValue(s.Player.data) - price);
            SendMoney(s, money.Name, (int)money.GetValue(s.Player.data));
            return true;
        }

        /// <summary>
        /// Marks a reward key taken; false if it was taken before.
        /// </summary>
        static bool Take(Player p, string key)
        {
            return p.taken.Add(key);
        }

        static int Today()
        {
            return (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400);
        }
    }
}
