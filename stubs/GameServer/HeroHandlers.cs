// Stand-in for the game's server: heroes (equip skins and weapons, titles, default role,
// degrees, chips). Heroes themselves are bought in the mall (buy_mall_item).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GameServer
{
    static partial class Handlers
    {
        /// <summary>
        /// The equip group of a hero (group id = hero id), made empty on first use.
        /// </summary>
        static p_bag Bag(Player p, int heroId)
        {
            p_bag bag;
            if (!p.bags.TryGetValue(heroId, out bag))
                p.bags[heroId] = bag = new p_bag { group_id = heroId, equip_list = new p_group_equip_list() };
            return bag;
        }

        /// <summary>
        /// The p_group_equip_list slot an item goes to: its SubType (WEAPON1 ...), a skin to ROLE,
        /// a chip to the CHIP0n its SubType names (the chip there goes back to the depot).
        /// </summary>
        static FieldInfo Slot(Dictionary<string, string> row)
        {
            string sub = Cell(row, "SubType");
            if (sub == "SKIN")
                sub = "ROLE";
            FieldInfo f = typeof(p_group_equip_list).GetField(sub);
            return f != null && f.FieldType == typeof(int) ? f : null;
        }

        static int HeroOf(Dictionary<string, string> row)
        {
            return Math.Max(IntCell(row, "HeroId"), IntCell(row, "HeroID"));
        }

        static bool Equip(Session s, p_item item, int group)
        {
            Dictionary<string, string> row = ItemRow(item.item_id);
            int hero = HeroOf(row);
            if (group == 0)
                group = hero;
            if (group == 0 || (hero != 0 && hero != group))
                return false;
            p_bag bag = Bag(s.Player, group);
            FieldInfo slot = Slot(row);
            if (slot == null)
                return false;
            slot.SetValue(bag.equip_list, item.uid);
            s.Send(new toc_player_equip_item { val = bag });
            return true;
        }

        static void On(Session s, tos_player_equip_item req)
        {
            p_item item = s.Player?.items.Find(i => i.uid == (req.uid != 0 ? req.uid : req.item_uid));
            if (item == null || !Equip(s, item, req.group))
                Err(s, "player", "equip_item", "This item cannot be equipped.");
        }

        /// <summary>
        /// "Using" a hero skin, weapon skin, skill or effect puts it on the hero (it is not used up).
        /// </summary>
        static bool UseOnHero(Session s, p_item item, int heroId)
        {
            string sub = Cell(ItemRow(item.item_id), "SubType");
            if (sub != "SKIN" && sub != "WEAPON1" && sub != "SKILL" && sub != "EFFECT")
                return false;
            if (Equip(s, item, heroId))
                s.Send(new toc_player_use_item { item_uid = item.uid, item_id = item.item_id, item_cnt = 0 });
            else
                Err(s, "player", "use_item", "This skin does not fit the hero.");
            return true;
        }

        static void On(Session s, tos_player_equip_herobroadcast req)
        {
            if (s.Player == null || (req.uid != 0 && s.Player.items.Find(i => i.uid == req.uid) == null))
                return;
            s.Player.options["hero_broadcast"] = req.uid;
            s.Send(new toc_player_equip_herobroadcast { equip_item_uid = req.uid });
        }

        static void On(Session s, tos_player_set_chenghao req)
        {
            if (s.Player == null)
                return;
            s.Player.data.chenghao = req.chenghao;
            s.Send(new toc_player_set_chenghao { chenghao = req.chenghao });
        }

        static void On(Session s, tos_player_default_fight_roles req)
        {
            if (s.Player == null)
                return;
            int uid = s.Player.options.ContainsKey("default_role") ? s.Player.options["default_role"] : 0;
            s.Send(new toc_player_default_fight_roles
            {
                roles = new[] { new toc_player_default_fight_roles.role { camp = 1, uid = uid }, new toc_player_default_fight_roles.role { camp = 2, uid = uid } },
                hero_sex = s.Player.heroSex
            });
        }

        static void On(Session s, tos_player_set_default_role req)
        {
            if (s.Player == null || (req.role_uid != 0 && s.Player.items.Find(i => i.uid == req.role_uid) == null))
                return;
            s.Player.options["default_role"] = req.role_uid;
            s.Send(new toc_player_set_default_role { role_uid = req.role_uid, camp = req.camp });
        }

        static void On(Session s, tos_player_set_hero_sex req)
        {
            if (s.Player == null)
                return;
            s.Player.heroSex = req.sex;
            s.Send(new toc_player_set_hero_sex { sex = req.sex });
        }

        /// <summary>
        /// A bought hero comes with its default skin (ConfigItemHeroSkin IsDefault) and default weapon
        /// skin (ConfigHero DefaultWeaponSkin), equipped in its equip group.
        /// </summary>
        static void GiveHeroDefaults(Session s, int heroId)
        {
            Dictionary<string, string> skin = Tables.Rows("ConfigItemHeroSkin").Find(r => IntCell(r, "HeroId") == heroId && Cell(r, "IsDefault") == "true");
            p_bag bag = Bag(s.Player, heroId);
            foreach (int id in new[] { IntCell(skin, "ID"), IntCell(Tables.Row("ConfigHero", "ID", heroId.ToString()), "DefaultWeaponSkin") })
            {
                Dictionary<string, string> row = ItemRow(id);
                if (row == null || s.Player.items.Exists(i => i.item_id == id))
                    continue;
                Give(s, id.ToString(), 1);
                Slot(row)?.SetValue(bag.equip_list, s.Player.items.Find(i => i.item_id == id).uid);
            }
            s.Send(new toc_player_equip_bag { data = bag });
        }

        /// <summary>
        /// A hero's degree is the number of battles the player fought with it; an owned hero has one from 0.
        /// </summary>
        static void On(Session s, tos_player_hero_degree req)
        {
            if (s.Player == null)
                return;
            Dictionary<string, int> degrees = new Dictionary<string, int>();
            foreach (p_item item in s.Player.items)
            {
                string owned = Cell(Tables.Row("ConfigHero", "ID", Cell(Tables.Row("ConfigItemHero", "ID", item.item_id.ToString()), "HeroId")), "DispName");
                if (owned != "")
                    degrees[owned] = 0;
            }
            foreach (p_match_record r in s.Player.history)
            {
                string name = Cell(Tables.Row("ConfigHero", "ID", r.hero_id.ToString()), "DispName");
                if (name != "")
                    degrees[name] = (degrees.ContainsKey(name) ? degrees[name] : 0) + 1;
            }
            List<hero_degree> list = new List<hero_degree>();
            foreach (KeyValuePair<string, int> d in degrees)
                list.Add(new hero_degree { hero_name = d.Key, degree = d.Value });
            s.Send(new toc_player_hero_degree { proficiency_list = list.ToArray() });
        }

        // ---- chips: equipped in the hero's CHIP0n slots ----

        static void On(Session s, tos_player_equip_chip req)
        {
            p_item item = s.Player?.items.Find(i => i.uid == req.uid);
            if (item == null || req.group == 0 || Tables.Row("ConfigItemChip", "ID", item.item_id.ToString()) == null)
                return;
            p_bag bag = Bag(s.Player, req.group);
            FieldInfo slot = Slot(ItemRow(item.item_id));
            if (slot == null)
            {
                Err(s, "player", "equip_chip", "This chip has no slot.");
                return;
            }
            slot.SetValue(bag.equip_list, item.uid);
            s.Send(new toc_player_equip_bag { data = bag });
        }

        static void On(Session s, tos_player_remove_chip req)
        {
            p_bag bag;
            if (s.Player == null || !s.Player.bags.TryGetValue(req.group, out bag))
                return;
            for (int i = 1; i <= 6; i++)
            {
                FieldInfo chip = typeof(p_group_equip_list).GetField("CHIP0" + i);
                if ((int)chip.GetValue(bag.equip_list) == req.uid)
                    chip.SetValue(bag.equip_list, 0);
            }
            s.Send(new toc_player_equip_bag { data = bag });
        }

        /// <summary>
        /// Resolving a chip destroys it for its SellGet money.
        /// </summary>
        static void On(Session s, tos_player_resolve_chip req)
        {
            p_item item = s.Player?.items.Find(i => i.uid == req.uid);
            if (item == null || Tables.Row("ConfigItemChip", "ID", item.item_id.ToString()) == null)
                return;
            foreach (p_bag bag in s.Player.bags.Values)
                for (int i = 1; i <= 6; i++)
                {
                    FieldInfo chip = typeof(p_group_equip_list).GetField("CHIP0" + i);
                    if ((int)chip.GetValue(bag.equip_list) == item.uid)
                    {
                        Err(s, "player", "resolve_chip", "Remove the chip first.");
                        return;
                    }
                }
            GiveList(s, Cell(ItemRow(item.item_id), "SellGet").Replace(';', '#'));
            TakeItem(s, item, item.item_cnt);
        }

        /// <summary>
        /// Strengthening raises the chip's level by one (always succeeds in the stand-in).
        /// </summary>
        static void On(Session s, tos_player_strengthen_chip req)
        {
            p_item item = s.Player?.items.Find(i => i.uid == req.uid);
            if (item == null || Tables.Row("ConfigItemChip", "ID", item.item_id.ToString()) == null)
                return;
            if (item.chip == null || item.chip.Length == 0)
                item.chip = new[] { new p_chip_data() };
            item.chip[0].level++;
            s.Send(new toc_item_update { item = item });
            s.Send(new toc_player_strengthen_chip { uid = item.uid, success = true });
        }
    }
}
