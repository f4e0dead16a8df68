/*
 * Keeps the client's copy of the player's depot items (m_items) and per-group equipment bags
 * (m_bags), and answers UI questions about ownership, expiry, equipping, chips, runes and mall
 * sales. The Toc_ methods take incoming toc_ messages: the login one sets IsInited and replaces
 * both arrays, and later item, bag and equip messages patch single entries through the
 * UpdateItemData overloads or DeleteItemData, usually dispatching UI_SHOP_ITEM_DATA_UPDATE
 * afterwards. Item configs are resolved through GetItem, which walks a fixed chain of config
 * tables. To capture newly gained items, ResetTempAddedRecord must be called with a reason before
 * the matching item updates arrive, because UpdateItemData only records additions whose reason
 * equals the stored key. Clear empties the two arrays and the init flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 所有道具相关的操作，主要是操作全局的两个数据
/// 仓库道具id        p_item[] m_items = new p_item[0];
/// 背包数据(角色穿戴) p_bag[]  m_bags  = new p_bag[0];
/// </summary>
public static class ItemDataManager
{
    /// <summary>
    /// Reason codes compared against item_added_temp_record.key in UpdateItemData; UseItem passes
    /// UPDATE_REASON_EQUIP_BOX to ResetTempAddedRecord before sending an animal_weapons use. These
    /// are static fields rather than const, so they can be reassigned at run time.
    /// </summary>
    public static int UPDATE_REASON_LOTTERY = 1010;
    public static int UPDATE_REASON_NEWLOTTERY = 1011;
    public static int UPDATE_REASON_EQUIP_BOX = 1001;

    /// <summary>
    /// Card item ids that GetBagShowItemsByType leaves out of the bag view.
    /// </summary>
    public static int ITEM_ID_WEEKCARD = 5028;
    public static int ITEM_ID_MOUNTHCARD = 5029;
    public static int ITEM_ID_CAREERCARD = 5030;
    /// <summary>
    /// IsBroken and IsBrokenByUid treat a durability of exactly 0 as broken.
    /// </summary>
    public const int MAX_DURABILITY = 200;
    /// <summary>
    /// SendFriendGift sends one unit from the first depot stack with this item id.
    /// </summary>
    public const int FRIEND_GIFT_ID = 5031;
    /// <summary>
    /// Items flagged for renewal by CheckReNewList; both lists are pruned by item_id in
    /// UpdateRenewList, and checkhasRenewed matches hasrenewedlist by item_id, not by reference.
    /// </summary>
    public static List<p_item> renewlist = new List<p_item>();
    public static List<p_item> hasrenewedlist = new List<p_item>();
    /// <summary>
    /// 仓库
    /// </summary>
    public static p_item[] m_items = new p_item[0];
    /// <summary>
    /// 各分组的装备数据
    /// </summary>
    public static p_bag[] m_bags = new p_bag[0];
    /// <summary>
    /// 符文页
    /// </summary>
    public static List<p_rune_page> m_rune_page = new List<p_rune_page>();
    /// <summary>
    /// 按更新原因记录新增的道具，key=reason,value=新增道具列表
    /// </summary>
    public static KeyValue<int, List<ItemInfo>> item_added_temp_record = new KeyValue<int, List<ItemInfo>>() { key = 0, value = new List<ItemInfo>() };
    /// <summary>
    /// Built lazily by GetWeaponItemByMaterial: maps a strengthen-state DisplayStuff material id to
    /// the weapon skin line of that state's Weapon, and is never rebuilt once filled.
    /// </summary>
    static Dictionary<int, ConfigItemWeaponSkinLine> itemDict;
    /// <summary>
    /// Last experience-card message, read by IsExperience and GetExperienceTime; null until the
    /// first one arrives, which both treat as no card.
    /// </summary>
    static toc_player_experience_card_data experienceCard;
    /// <summary>
    /// Last extra-fight-reward message; its add_coin and add_exp ratios feed the rates built in
    /// GetRewardBuffString and GetRewardBuffNameString.
    /// </summary>
    static toc_player_fight_reward_extra toc_extra_reward;
    /// <summary>
    /// Mall config fetched once when the class is first initialised; CheckReNewList reads it, while
    /// most other mall queries fetch ConfigMall again on each call.
    /// </summary>
    public static ConfigMall cfm = ConfigManager.GetConfig<ConfigMall>();
    /// <summary>
    /// Mall purchase records, replaced wholesale by Toc_player_mall_record and searched by
    /// GetMallRecordByMallId.
    /// </summary>
    static List<p_mall_record> list = new List<p_mall_record>();
    /// <summary>
    /// 道具转换记录，key=转换后的道具，value=转换前的道具
    /// </summary>
    public static KeyValuePair<ItemInfo, ItemInfo> itemConvertPair = new KeyValuePair<ItemInfo, ItemInfo>();
    /// <summary>
    /// Uids of chip items received through Toc_item_new, kept without duplicates.
    /// </summary>
    public static List<int> m_newChipList = new List<int>();
    /// <summary>
    /// Uid of the item equipped for the hero broadcast; set from the login data and from
    /// Toc_player_equip_herobroadcast, compared in IsEquipedHeroBroadCast.
    /// </summary>
    public static int hero_broad_cast = 0;

    /// <summary>
    /// True after the login item data has been applied; Clear sets it back to false.
    /// </summary>
    static bool s_isInited = false;

    public static bool IsInited
    {
        get { return s_isInited; }
    }

    /// <summary>
    /// Linear search returning the first record with this mall id, or null when none exists,
    /// including before any records have arrived.
    /// </summary>
    public static p_mall_record GetMallRecordByMallId(int mallid)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].mall_id == mallid)
            {
                return list[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 设置记录原因并清空新增道具缓存
    /// </summary>
    /// <param name="reason"></param>
    public static void ResetTempAddedRecord(int reason = 0)
    {
        // Setting the key arms recording for that reason; the list is emptied so a new batch
        // starts clean. With the default reason 0 nothing is recorded afterwards, because
        // UpdateItemData requires reason > 0.
        item_added_temp_record.key = reason;
        item_added_temp_record.value.Clear();
    }

    /// <summary>
    /// 更新仓库和背包数据
    /// </summary>
    public static void UpdateItemData(p_item[] depot = null, p_bag[] bags = null)
    {
        // A non-null depot replaces m_items completely. The four fake currency items get their
        // counts from roleData first and are then appended in the order EVENTCOIN_002, HERO_SOUL,
        // SKIN_SOUL, WEAPON_SKIN_SOUL, so these balances appear as ordinary depot entries after
        // the server's items. A null depot keeps the current array.
        if (depot != null)
        {
            FakeItem.EVENTCOIN_002.item_cnt = PlayerSystem.roleData.eventcoin_002;
            FakeItem.HERO_SOUL.item_cnt = PlayerSystem.roleData.hero_soul;
            FakeItem.SKIN_SOUL.item_cnt = PlayerSystem.roleData.skin_soul;
            FakeItem.WEAPON_SKIN_SOUL.item_cnt = PlayerSystem.roleData.weapon_skin_soul;
            m_items = Util.ArrayConcat<p_item>(depot, FakeItem.EVENTCOIN_002);
            m_items = Util.ArrayConcat<p_item>(m_items, FakeItem.HERO_SOUL);
            m_items = Util.ArrayConcat<p_item>(m_items, FakeItem.SKIN_SOUL);
            m_items = Util.ArrayConcat<p_item>(m_items, FakeItem.WEAPON_SKIN_SOUL);
        }
        // Bags are replaced wholesale only when given; a null argument keeps the current groups.
        if (bags != null)
        {
            m_bags = bags;
        }
        // Runs over every depot entry, fake items included, even when only bags changed, so items
        // that expired while equipped are swapped against the bags now in place.
        for (int i = 0; i < m_items.Length; i++)
        {
            CheckExpiredEquip(m_items[i]);
        }
    }

    /// <summary>
    /// 更新单个背包
    /// </summary>
    public static void UpdateItemData(p_bag bag)
    {
        // Replaces the first bag with the same group_id, or appends the bag as a new group when
        // none matches; a null bag is ignored.
        if (bag == null)
        {
            return;
        }
        for (int i = 0; i < m_bags.Length; i++)
        {
            if (m_bags[i].group_id == bag.group_id)
            {
                m_bags[i] = bag;
                return;
            }
        }
        m_bags = Util.ArrayConcat<p_bag>(m_bags, bag);
    }

    /// <summary>
    /// 更新单个道具，需要时自动使用礼包并记录新增道具
    /// </summary>
    public static void UpdateItemData(p_item item, int reason = 0)
    {
        // Merges one item by uid. The previous version is kept in oldItem so growth in count or
        // time limit can be measured for the auto-use and added-item record below, and the item is
        // then checked for expiry while equipped.
        if (item == null)
        {
            return;
        }
        p_item oldItem = null;
        // Match is by uid, not item_id, so two stacks of the same item id are separate entries.
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i].uid == item.uid)
            {
                oldItem = m_items[i];
                m_items[i] = item;
                break;
            }
        }
        if (oldItem == null)
        {
            m_items = Util.ArrayConcat<p_item>(m_items, item);
            // The cast yields null when the id is not a ConfigItemOtherLine, which skips auto-use.
            var cfg = GetItem(item.item_id) as ConfigItemOtherLine;
            // A brand-new stack of an auto-use gift or animal_weapons item schedules one auto-use
            // of the whole item_cnt after 0.5s.
            if (cfg != null && cfg.AutoUseGift == 1 && (cfg.UseType == "use_giftbag" || cfg.UseType == "animal_weapons"))
            {
                TimerManager.SetTimeOut(0.5f, () => PanelRewardItemTipsWithEffect.AutoUseGiftBag(item.item_id, item.item_cnt), false);
            }
        }
        else if (item.item_cnt > oldItem.item_cnt || item.time_limit > oldItem.time_limit)
        {
            var cfg = GetItem(item.item_id) as ConfigItemOtherLine;
            if (cfg != null && cfg.AutoUseGift == 1)
            {
                if (cfg.UseType == "use_giftbag" || cfg.UseType == "animal_weapons")
                {
                    TimerManager.SetTimeOut(0.5f, () => PanelRewardItemTipsWithEffect.AutoUseGiftBag(item.item_id, item.item_cnt - oldItem.item_cnt), false);
                }
            }
        }
        // Nothing is recorded unless reason is positive and equals the key last set by
        // ResetTempAddedRecord, so updates for other reasons never pollute the batch.
        if (reason > 0 && item_added_temp_record.key == reason)
        {
            if (oldItem == null)
            {
                // A new stack is recorded whole. Days are ceil((time_limit - create_time) /
                // 86400): a 90000-second span gives 1.04 and records 2 days; a time_limit of 0
                // means permanent and records 0.
                item_added_temp_record.value.Add(new ItemInfo()
                {
                    ID = item.item_id,
                    cnt = item.item_cnt,
                    day = item.time_limit == 0 ? 0 : (int)Mathf.Ceil((float)(item.time_limit - item.create_time) / 86400f)
                });
            }
            else if (item.item_cnt > oldItem.item_cnt || (oldItem.time_limit != 0 && (item.time_limit > oldItem.time_limit || item.time_limit == 0)))
            {
                item_added_temp_record.value.Add(new ItemInfo()
                {
                    ID = item.item_id,
                    cnt = item.item_cnt - oldItem.item_cnt,
                    day = item.time_limit == 0 ? 0 : (int)Mathf.Ceil((float)(item.time_limit - oldItem.create_time) / 86400f)
                });
            }
        }
        // The updated item is checked again so an equipped item whose new data is already expired
        // is swapped out.
        CheckExpiredEquip(item);
    }

    /// <summary>
    /// A hero card is a TYPE_GIFT line with SubType HEROCARD; a null config yields false.
    /// </summary>
    public static bool ItemIsHeroCard(ConfigItemLine cfg)
    {
        if (cfg == null)
        {
            return false;
        }
        return cfg.Type == ConfigItemLine.TYPE_GIFT && cfg.SubType == "HEROCARD";
    }

    /// <summary>
    /// Same test after resolving the id through GetItem, which logs an error for an unknown
    /// non-zero id before false is returned.
    /// </summary>
    public static bool ItemIsHeroCard(int itemId)
    {
        ConfigItemLine cfg = GetItem(itemId);
        if (cfg == null)
        {
            return false;
        }
        return cfg.Type == ConfigItemLine.TYPE_GIFT && cfg.SubType == "HEROCARD";
    }

    /// <summary>
    /// Drops entries with the updated item's item_id from both renewal lists and dispatches
    /// "buy_item_update" so renewal UI can refresh.
    /// </summary>
    public static void UpdateRenewList(p_item item)
    {
        for (int i = 0; i < renewlist.Count; i++)
        {
            if (renewlist[i].item_id == item.item_id)
            {
                renewlist.RemoveAt(i);
            }
        }
        for (int i = 0; i < hasrenewedlist.Count; i++)
        {
            if (hasrenewedlist[i].item_id == item.item_id)
            {
                hasrenewedlist.RemoveAt(i);
            }
        }
        GameDispatcher.Dispatch("buy_item_update");
    }

    /// <summary>
    /// The uid field carries the depot stack uid, so the id passed must be a uid, not an item id.
    /// </summary>
    public static void SendDelItem(int id)
    {
        NetLayer.Send(new tos_player_del_item() { uid = id });
    }

    /// <summary>
    /// 已装备的道具过期时，换回默认装备
    /// </summary>
    static void CheckExpiredEquip(p_item item)
    {
        // Only an item whose remaining-time type is -1 goes on; it must also sit in some bag
        // (group id non-zero). Its slot then gets a fallback: the first depot stack of item 1003,
        // 1601, 1701 or 1801 for WEAPON1, WEAPON2, DAGGER and GRENADE. For WEAPON1 the request is
        // skipped when that fallback stack already sits in any bag.
        if (TimeUtil.GetRemainTimeType(item.time_limit) != -1)
        {
            return;
        }
        int groupId = GetBagGroupId(item.uid);
        if (groupId == 0)
        {
            return;
        }
        ConfigItemLine cfg = GetItem(item.item_id);
        if (cfg.SubType == "WEAPON1")
        {
            int uid = GetDepotItem(1003).uid;
            if (!IsBagHas(uid))
            {
                NetLayer.Send(new tos_player_equip_item() { group = groupId, uid = uid });
            }
        }
        else if (cfg.SubType == "WEAPON2")
        {
            NetLayer.Send(new tos_player_equip_item() { group = groupId, uid = GetDepotItem(1601).uid });
        }
        else if (cfg.SubType == "DAGGER")
        {
            NetLayer.Send(new tos_player_equip_item() { group = groupId, uid = GetDepotItem(1701).uid });
        }
        else if (cfg.SubType == "GRENADE")
        {
            NetLayer.Send(new tos_player_equip_item() { group = groupId, uid = GetDepotItem(1801).uid });
        }
    }

    /// <summary>
    /// Removes the first entry with this uid; an unknown uid leaves m_items unchanged.
    /// </summary>
    public static void DeleteItemData(int uid)
    {
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i].uid == uid)
            {
                m_items = Util.ArrayDelete<p_item>(m_items, i);
                return;
            }
        }
    }

    /// <summary>
    /// Returns depot stacks, not configs, of EQUIP/RUNE items whose RareType equals level; several
    /// stacks of one rune id all appear.
    /// </summary>
    public static p_item[] GetRuneItemsByLevel(int level)
    {
        var result = new List<p_item>();
        for (int i = 0; i < m_items.Length; i++)
        {
            ConfigItemLine cfg = GetItem(m_items[i].item_id);
            if (cfg.Type == "EQUIP" && cfg.SubType == "RUNE" && cfg.RareType == level)
            {
                result.Add(m_items[i]);
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// Keeps a stack only when RuneDataManager reports fewer equipped copies than item_cnt, i.e.
    /// some copies are still free, and returns each qualifying rune config once, deduplicated by
    /// item id in ids.
    /// </summary>
    public static ConfigItemRuneLine[] GetConfigRuneItemsByLevelUnequip(int level)
    {
        var result = new List<ConfigItemRuneLine>();
        var ids = new List<int>();
        for (int i = 0; i < m_items.Length; i++)
        {
            if (RuneDataManager.RuneEquipNumByUid(m_items[i].uid) < m_items[i].item_cnt && !ids.Contains(m_items[i].item_id))
            {
                ConfigItemLine cfg = GetItem(m_items[i].item_id);
                if (cfg.Type == "EQUIP" && cfg.SubType == "RUNE" && cfg.RareType == level)
                {
                    result.Add(cfg as ConfigItemRuneLine);
                    ids.Add(cfg.ID);
                }
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// Like GetConfigRuneItemsByLevelUnequip without the free-copy test: one config line per
    /// distinct rune item id of that rarity.
    /// </summary>
    public static ConfigItemRuneLine[] GetConfigRuneItemsByLevel(int level)
    {
        var result = new List<ConfigItemRuneLine>();
        var ids = new List<int>();
        for (int i = 0; i < m_items.Length; i++)
        {
            if (!ids.Contains(m_items[i].item_id))
            {
                ConfigItemLine cfg = GetItem(m_items[i].item_id);
                if (cfg.Type == "EQUIP" && cfg.SubType == "RUNE" && cfg.RareType == level)
                {
                    result.Add(cfg as ConfigItemRuneLine);
                    ids.Add(cfg.ID);
                }
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// True when any rune on any page carries this uid; an empty page list gives false.
    /// </summary>
    public static bool IsRuneEquip(int uid)
    {
        foreach (p_rune_page page in m_rune_page)
        {
            foreach (p_rune rune in page.rune_list)
            {
                if (rune.uid == uid)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Filters by config Type and SubType, where subtype "ALL" matches any subtype of that type.
    /// </summary>
    public static p_item[] GetDepotItemsByType(string type, string subtype)
    {
        var result = new List<p_item>();
        for (int i = 0; i < m_items.Length; i++)
        {
            ConfigItemLine cfg = GetItem(m_items[i].item_id);
            if (cfg.Type == type && (subtype == "ALL" || cfg.SubType == subtype))
            {
                result.Add(m_items[i]);
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// Leaves out zero-count stacks, the week, month and career card ids, and AVATAR subtypes, then
    /// filters by Type and SubType with "ALL" as wildcard.
    /// </summary>
    public static p_item[] GetBagShowItemsByType(string type, string subtype)
    {
        var result = new List<p_item>();
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i].item_id != ITEM_ID_MOUNTHCARD && m_items[i].item_id != ITEM_ID_WEEKCARD && m_items[i].item_id != ITEM_ID_CAREERCARD && m_items[i].item_cnt > 0)
            {
                ConfigItemLine cfg = GetItem(m_items[i].item_id);
                if (cfg.SubType != "AVATAR" && cfg.Type == type && (subtype == "ALL" || cfg.SubType == subtype))
                {
                    result.Add(m_items[i]);
                }
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// 仓库中的体验卡
    /// </summary>
    public static p_item[] GetDepotItemsPratice()
    {
        // Collects every depot stack whose config subtype is the experience-card subtype.
        var result = new List<p_item>();
        for (int i = 0; i < m_items.Length; i++)
        {
            ConfigItemLine cfg = GetItem(m_items[i].item_id);
            if (cfg.SubType == ConfigItemLine.SUBTYPE_EXPERIENCE_CARD)
            {
                result.Add(m_items[i]);
            }
        }
        return result.ToArray();
    }

    public static p_item[] GetDepotItemsByMallType(string type, string subtype)
    {
        // FRAGMENT is answered from the fragments' merge targets instead; other types match the
        // item's own mall line, looked up with GetMallLine(item_id, -1), by mall Type and SubType.
        if (type == "FRAGMENT")
        {
            return GetDepotItemsPartsByMallType(subtype);
        }
        var result = new List<p_item>();
        ConfigMall mall = ConfigManager.GetConfig<ConfigMall>();
        for (int i = 0; i < m_items.Length; i++)
        {
            ConfigMallLine mallLine = mall.GetMallLine(m_items[i].item_id, -1);
            if (mallLine != null && mallLine.Type == type && (subtype == "ALL" || mallLine.SubType == subtype))
            {
                result.Add(m_items[i]);
            }
        }
        return result.ToArray();
    }

    public static p_item[] GetDepotItemsPartsByMallType(string subtype)
    {
        // A fragment qualifies through the item it merges into: that item's mall line must have
        // Type WEAPON and, unless subtype is "ALL", the given SubType.
        var result = new List<p_item>();
        ConfigMall mall = ConfigManager.GetConfig<ConfigMall>();
        for (int i = 0; i < m_items.Length; i++)
        {
            var parts = GetItem(m_items[i].item_id) as ConfigItemPartsLine;
            if (parts != null)
            {
                ConfigMallLine mallLine = mall.GetMallLine(parts.MergeItem, -1);
                if (mallLine != null && mallLine.Type == "WEAPON" && (subtype == "ALL" || mallLine.SubType == subtype))
                {
                    result.Add(m_items[i]);
                }
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// 碎片能否合成：0可以，-1数量不足，-2已有永久道具
    /// </summary>
    public static int isItemPartsCanMerge(p_item pItem)
    {
        // Starts at -1, then 0 when the merge target is not owned, -2 when it is owned permanently
        // (time_limit 0) and 0 when owned with a limit. Enough fragments keep 0 or -2; too few
        // turn 0 into -1. So a permanent target wins over shortage: needing 10, holding 7 with no
        // target gives -1, holding 12 with a permanent target gives -2.
        int result = -1;
        ConfigItemPartsLine parts = ConfigManager.GetConfig<ConfigItemParts>().GetLine(pItem.item_id);
        p_item mergeItem = GetDepotItem(parts.MergeItem);
        if (mergeItem == null)
        {
            result = 0;
        }
        else
        {
            result = mergeItem.time_limit == 0 ? -2 : 0;
        }
        if (parts != null && pItem.item_cnt >= parts.MergeCost)
        {
            if (result != -2)
            {
                result = 0;
            }
        }
        else if (result == 0)
        {
            result = -1;
        }
        return result;
    }

    public static bool CheckReNewList()
    {
        // Adds stacks whose remaining time TimeUtil.CheckItemRemainTime flags, that are not
        // already in renewlist (by reference) or renewed (by item_id), and whose mall line is on
        // sale; returns true when at least one was added.
        bool added = false;
        for (int i = 0; i < m_items.Length; i++)
        {
            if (TimeUtil.CheckItemRemainTime(m_items[i].time_limit) && !renewlist.Contains(m_items[i]) && !checkhasRenewed(m_items[i]))
            {
                ConfigMallLine mallLine = cfm.GetMallLine(m_items[i].item_id, 0);
                if (mallLine != null && IsSale(mallLine))
                {
                    renewlist.Add(m_items[i]);
                    added = true;
                }
            }
        }
        return added;
    }

    /// <summary>
    /// Matches by item_id, so any stack of an already renewed item id counts as renewed.
    /// </summary>
    public static bool checkhasRenewed(p_item item)
    {
        for (int i = 0; i < hasrenewedlist.Count; i++)
        {
            if (hasrenewedlist[i].item_id == item.item_id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// type 0主副武器 1主武器 2副武器
    /// </summary>
    public static p_item[] GetMasterGunItemByType(int type = 0)
    {
        // Type 0 accepts WEAPON1 and WEAPON2 skins, 1 only WEAPON1, 2 only WEAPON2; any other type
        // matches nothing. Non weapon-skin items are skipped before the switch.
        var result = new List<p_item>();
        for (int i = 0; i < m_items.Length; i++)
        {
            p_item item = m_items[i];
            var weapon = GetItem(item.item_id) as ConfigItemWeaponSkinLine;
            if (weapon == null)
            {
                continue;
            }
            bool match = false;
            switch (type)
            {
                case 0:
                    match = weapon.SubType == ConfigItemLine.SUBTYPE_WEAPON1 || weapon.SubType == ConfigItemLine.SUBTYPE_WEAPON2;
                    break;
                case 1:
                    match = weapon.SubType == ConfigItemLine.SUBTYPE_WEAPON1;
                    break;
                case 2:
                    match = weapon.SubType == ConfigItemLine.SUBTYPE_WEAPON2;
                    break;
            }
            if (match && checkMasterPutGun(item))
            {
                result.Add(item);
            }
        }
        return result.ToArray();
    }

    public static bool checkMasterPutGun(p_item pItem)
    {
        // Rejects default items 1003 and 1601 and anything already in a bag; a permanent item
        // passes, and a timed one needs at least 24 hours left, so 23.5 hours fails.
        if (pItem.item_id == 1003 || pItem.item_id == 1601)
        {
            return false;
        }
        if (IsBagHas(pItem.uid))
        {
            return false;
        }
        if (pItem.time_limit == 0)
        {
            return true;
        }
        return TimeUtil.GetRemainTime(pItem.time_limit).TotalHours >= 24d;
    }

    /// <summary>
    /// Tries the tables in a fixed order: chip, weapon skin, bullet, armor, hero skin, other,
    /// accessories, parts, hero, rune, giftbag; the first table with the id wins. Unknown ids
    /// return null, with an error logged unless the id is 0.
    /// </summary>
    public static ConfigItemLine GetItem(int itemId)
    {
        ConfigItemLine cfg = ConfigManager.GetConfig<ConfigItemChip>().GetLine(itemId);
        if (cfg == null)
        {
            cfg = ConfigManager.GetConfig<ConfigItemWeaponSkin>().GetLine(itemId);
        }
        if (cfg == null)
        {
            cfg = ConfigManager.GetConfig<ConfigItemBullet>().GetLine(itemId);
        }
        if (cfg == null)
        {
            cfg = ConfigManager.GetConfig<ConfigItemArmor>().GetLine(itemId);
        }
        if (cfg == null)
        {
            cfg = ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(itemId);
        }
        if (cfg == null)
        {
            cfg = ConfigManager.GetConfig<ConfigItemOther>().GetLine(itemId);
        }
        if (cfg == null)
        {
            cfg = ConfigManager.GetConfig<ConfigItemAccessories>().GetLine(itemId);
        }
        if (cfg == null)
        {
            cfg = ConfigManager.GetConfig<ConfigItemParts>().GetLine(itemId);
        }
        if (cfg == null)
        {
            cfg = ConfigManager.GetConfig<ConfigItemHero>().GetLine(itemId);
        }
        if (cfg == null)
        {
            cfg = ConfigManager.GetConfig<ConfigItemRune>().GetLine(itemId);
        }
        if (cfg == null)
        {
            cfg = ConfigManager.GetConfig<ConfigItemGiftbag>().GetLine(itemId);
        }
        if (cfg == null && itemId != 0)
        {
            Logger.Error("道具不存在：" + itemId);
        }
        return cfg;
    }

    /// <summary>
    /// Returns the first hero item line whose HeroId matches, or 0 when none does.
    /// </summary>
    public static int GetHeroItemId(int HeroId)
    {
        ConfigItemHero config = ConfigManager.GetConfig<ConfigItemHero>();
        for (int i = 0; i < config.m_dataArr.Length; i++)
        {
            if (config.m_dataArr[i].HeroId == HeroId)
            {
                return config.m_dataArr[i].ID;
            }
        }
        return 0;
    }

    public static ConfigItemOtherLine[] GetMaterialItemsByWeaponMallSubType(string subtype)
    {
        // Walks all TYPE_MATERIAL lines of the other-item table, maps each to its weapon through
        // GetWeaponItemByMaterial, and keeps it when the weapon's mall line (GetMallLine(id, 0))
        // has the given SubType or subtype is "ALL".
        var result = new List<ConfigItemOtherLine>();
        ConfigMall mall = ConfigManager.GetConfig<ConfigMall>();
        ConfigItemOtherLine[] others = ConfigManager.GetConfig<ConfigItemOther>().m_dataArr;
        for (int i = 0; i < others.Length; i++)
        {
            if (others[i].Type == ConfigItemLine.TYPE_MATERIAL)
            {
                ConfigItemWeaponSkinLine weapon = GetWeaponItemByMaterial(others[i].ID);
                if (weapon == null)
                {
                    continue;
                }
                ConfigMallLine mallLine = mall.GetMallLine(weapon.ID, 0);
                if (mallLine != null && (mallLine.SubType == subtype || subtype == "ALL"))
                {
                    result.Add(others[i]);
                }
            }
        }
        return result.ToArray();
    }

    public static ConfigItemWeaponSkinLine GetWeaponItemByMaterial(int itemId)
    {
        // First call builds the map from all strengthen states; a later state with the same
        // DisplayStuff overwrites an earlier one, and the value is whatever weaponSkin.GetLine
        // returns for that Weapon id.
        if (itemDict == null)
        {
            itemDict = new Dictionary<int, ConfigItemWeaponSkinLine>();
            ConfigItemWeaponSkin weaponSkin = ConfigManager.GetConfig<ConfigItemWeaponSkin>();
            ConfigWeaponStrengthenStateLine[] states = ConfigManager.GetConfig<ConfigWeaponStrengthenState>().m_dataArr;
            for (int i = 0; i < states.Length; i++)
            {
                itemDict[states[i].DisplayStuff] = weaponSkin.GetLine(states[i].Weapon);
            }
        }
        if (!itemDict.ContainsKey(itemId))
        {
            return null;
        }
        return itemDict[itemId];
    }

    /// <summary>
    /// Resolves uid to the held stack and then to its config; null when no stack has that uid.
    /// </summary>
    public static ConfigItemLine GetItemByUid(int uid)
    {
        p_item item = GetDepotItemByUid(uid);
        if (item == null)
        {
            return null;
        }
        return GetItem(item.item_id);
    }

    /// <summary>
    /// Null when the id resolves to a config that is not a weapon skin line.
    /// </summary>
    public static ConfigItemWeaponSkinLine GetItemWeapon(int itemId)
    {
        return GetItem(itemId) as ConfigItemWeaponSkinLine;
    }

    /// <summary>
    /// Keeps materials with a non-zero ConvertType; rareType -1 accepts every rarity.
    /// </summary>
    public static ConfigItemOtherLine[] GetMaterialsByRareType(int rareType)
    {
        ConfigItemOtherLine[] others = ConfigManager.GetConfig<ConfigItemOther>().m_dataArr;
        var result = new List<ConfigItemOtherLine>();
        for (int i = 0; i < others.Length; i++)
        {
            ConfigItemOtherLine line = others[i];
            if (line.Type == ConfigItemLine.TYPE_MATERIAL && line.ConvertType != 0 && (rareType == -1 || rareType == line.RareType))
            {
                result.Add(others[i]);
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// Materials of one ConvertType, sorted by RareType from highest to lowest (y minus x).
    /// </summary>
    public static ConfigItemOtherLine[] GetMaterialsByConvertType(int convertType)
    {
        ConfigItemOtherLine[] others = ConfigManager.GetConfig<ConfigItemOther>().m_dataArr;
        var result = new List<ConfigItemOtherLine>();
        for (int i = 0; i < others.Length; i++)
        {
            ConfigItemOtherLine line = others[i];
            if (line.Type == ConfigItemLine.TYPE_MATERIAL && line.ConvertType != 0 && line.ConvertType == convertType)
            {
                result.Add(others[i]);
            }
        }
        result.Sort((x, y) => y.RareType - x.RareType);
        return result.ToArray();
    }

    /// <summary>
    /// Returns the first stack with this item id; other stacks of the same id are ignored.
    /// </summary>
    public static p_item GetDepotItem(int itemId)
    {
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i].item_id == itemId)
            {
                return m_items[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Adds item_cnt over every stack with this item id; 0 when none is held.
    /// </summary>
    public static int GetDepotItemNum(int itemId)
    {
        int num = 0;
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i].item_id == itemId)
            {
                num += m_items[i].item_cnt;
            }
        }
        return num;
    }

    /// <summary>
    /// Counts only free copies: each stack contributes item_cnt minus the copies RuneDataManager
    /// reports equipped for that stack's uid.
    /// </summary>
    public static int GetDepotRuneItemNum(int itemId)
    {
        int num = 0;
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i].item_id == itemId)
            {
                num += m_items[i].item_cnt - RuneDataManager.RuneEquipNumByUid(m_items[i].uid);
            }
        }
        return num;
    }

    /// <summary>
    /// Lookup by uid; null when the uid is not held.
    /// </summary>
    public static p_item GetDepotItemByUid(int uid)
    {
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i].uid == uid)
            {
                return m_items[i];
            }
        }
        return null;
    }

    public static bool IsDepotHas(int itemId)
    {
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i].item_id == itemId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when any stack of the id is permanent (time_limit &lt;= 0) or expires at or after the
    /// current timestamp.
    /// </summary>
    public static bool IsDepotHasAndInTime(int itemId)
    {
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i].item_id == itemId)
            {
                if ((long)m_items[i].time_limit >= TimeUtil.GetNowTimeStamp() || m_items[i].time_limit <= 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Relies on GetBagGroupId returning 0 for an item that is not in any bag.
    /// </summary>
    public static bool IsBagHas(int uid)
    {
        return GetBagGroupId(uid) != 0;
    }

    /// <summary>
    /// Checks only bags whose group_id equals groupId, so the same uid in another group does not
    /// count.
    /// </summary>
    static bool IsEquipedInGroup(int groupId, int uid)
    {
        for (int i = 0; i < m_bags.Length; i++)
        {
            if (m_bags[i].group_id == groupId && IsInEquipList(m_bags[i].equip_list, uid))
            {
                return true;
            }
        }
        return false;
    }

    static bool IsInEquipList(p_group_equip_list equips, int uid)
    {
        // Compares the uid against all seventeen equip slots of one group.
        return uid == equips.WEAPON1 || uid == equips.HELMET || uid == equips.ARMOR || uid == equips.BOOTS || uid == equips.WEAPON2 || uid == equips.DAGGER || uid == equips.GRENADE || uid == equips.FLASHBOMB || uid == equips.ROLE || uid == equips.SKILL || uid == equips.EFFECT || uid == equips.CHIP01 || uid == equips.CHIP02 || uid == equips.CHIP03 || uid == equips.CHIP04 || uid == equips.CHIP05 || uid == equips.CHIP06;
    }

    public static object[] GetGroupsID()
    {
        // Group ids boxed as objects, in the order of m_bags.
        object[] ids = new object[m_bags.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            ids[i] = m_bags[i].group_id;
        }
        return ids;
    }

    /// <summary>
    /// Returns the first group whose slots hold the uid, or 0 when none does.
    /// </summary>
    public static int GetBagGroupId(int uid)
    {
        for (int i = 0; i < m_bags.Length; i++)
        {
            if (IsInEquipList(m_bags[i].equip_list, uid))
            {
                return m_bags[i].group_id;
            }
        }
        return 0;
    }

    /// <summary>
    /// heroId is used as the bag group id; an equipped but expired item reports false.
    /// </summary>
    public static bool IsEquiped(p_item pitem, int heroId)
    {
        if (pitem == null)
        {
            return false;
        }
        return IsEquipedInGroup(heroId, pitem.uid) && !IsLocked(pitem);
    }

    /// <summary>
    /// Compares the uid with the stored broadcast uid; null yields false.
    /// </summary>
    public static bool IsEquipedHeroBroadCast(p_item pitem)
    {
        if (pitem == null)
        {
            return false;
        }
        return hero_broad_cast == pitem.uid;
    }

    public static bool IsLocked(p_item pitem)
    {
        // A missing item counts as locked; otherwise only a time-limited item whose limit is
        // before now is locked, and time_limit 0 never is.
        if (pitem == null)
        {
            return true;
        }
        return pitem.time_limit != 0 && (long)pitem.time_limit < TimeUtil.GetNowTimeStamp();
    }

    /// <summary>
    /// Usable means a positive count, not equipped in that hero's group, UseType other than
    /// "no_use", and not expired.
    /// </summary>
    public static bool CanUse(p_item pitem, int heroId)
    {
        if (pitem == null)
        {
            return false;
        }
        bool equiped = IsEquipedInGroup(heroId, pitem.uid);
        ConfigItemLine cfg = GetItem(pitem.item_id);
        return pitem.item_cnt > 0 && !equiped && cfg.UseType != "no_use" && !IsLocked(pitem);
    }

    public static bool CanBuy(p_item pitem, ConfigItemLine configItem, ConfigMallLine configMall)
    {
        // AddRule 1 allows buying when nothing is held or the held copy is time-limited; AddRule 2
        // always allows buying; any other rule refuses, and NON_SALE mall lines refuse in every
        // case.
        bool nonSale = configMall.MoneyType == EnumMoneyType.NON_SALE;
        if (configItem.AddRule == 1)
        {
            return (pitem == null || pitem.time_limit > 0) && !nonSale;
        }
        return configItem.AddRule == 2 && !nonSale;
    }

    public static string GetChipName(p_item pitem)
    {
        // Reads only the first chip data. Name = "+level " when level is non-zero, then the extra
        // attribute's title and a space, then the chip's display name: level 3 with a title gives
        // "+3 <title> <name>".
        p_chip_data chip = pitem.chip[0];
        string level = chip.level != 0 ? "+" + chip.level + " " : "";
        string title = chip.extra_attr.id > 0 ? ConfigManager.GetConfig<ConfigChipAttr>().GetLine(chip.extra_attr.id).TitleName + " " : "";
        ConfigItemChipLine cfg = ConfigManager.GetConfig<ConfigItemChip>().GetLine(pitem.item_id);
        return level + title + cfg.DispName;
    }

    public static void GetChipAttr(p_item pitem, out string tipName, out string baseAttr, out string extraAttr, out string addAttr)
    {
        // Builds the same name as GetChipName, then renders each attribute through its line's
        // DispName used as a format string with abs(value * DispFactor); added attributes are
        // joined by newlines and missing ones leave empty strings.
        ConfigChipAttr attrCfg = ConfigManager.GetConfig<ConfigChipAttr>();
        p_chip_data chip = pitem.chip[0];
        string level = chip.level != 0 ? "+" + chip.level + " " : "";
        string title = chip.extra_attr.id > 0 ? attrCfg.GetLine(chip.extra_attr.id).TitleName + " " : "";
        ConfigItemChipLine cfg = ConfigManager.GetConfig<ConfigItemChip>().GetLine(pitem.item_id);
        tipName = level + title + cfg.DispName;
        if (chip.base_attr.id > 0)
        {
            ConfigChipAttrLine line = attrCfg.GetLine(chip.base_attr.id);
            baseAttr = string.Format(line.DispName, Mathf.Abs(chip.base_attr.value * line.DispFactor));
        }
        else
        {
            baseAttr = "";
        }
        if (chip.extra_attr.id > 0)
        {
            ConfigChipAttrLine line = attrCfg.GetLine(chip.extra_attr.id);
            extraAttr = string.Format(line.DispName, Mathf.Abs(chip.extra_attr.value * line.DispFactor));
        }
        else
        {
            extraAttr = "";
        }
        addAttr = "";
        if (chip.add_attr != null && chip.add_attr.Length > 0)
        {
            for (int i = 0; i < chip.add_attr.Length; i++)
            {
                ConfigChipAttrLine line = attrCfg.GetLine(chip.add_attr[i].id);
                addAttr = addAttr + (i != 0 ? "\n" : "") + string.Format(line.DispName, Mathf.Abs(chip.add_attr[i].value * line.DispFactor));
            }
        }
    }

    static int GetEquipedChipCountByType(int heroId, int chipType)
    {
        // Counts equipped chips of one ChipType across the six chip slots; empty slots (0) and
        // uids no longer held are skipped. A hero without a bag gets an empty equip list from
        // GetHeroEquips and counts 0.
        p_group_equip_list equips = GetHeroEquips(heroId);
        int count = 0;
        int[] chips = new int[] { equips.CHIP01, equips.CHIP02, equips.CHIP03, equips.CHIP04, equips.CHIP05, equips.CHIP06 };
        for (int i = 0; i < chips.Length; i++)
        {
            if (chips[i] == 0)
            {
                continue;
            }
            p_item item = GetDepotItemByUid(chips[i]);
            if (item != null)
            {
                ConfigItemChipLine cfg = ConfigManager.GetConfig<ConfigItemChip>().GetLine(item.item_id);
                if (cfg.ChipType == chipType)
                {
                    count++;
                }
            }
        }
        return count;
    }

    public static string GetChipSuitAttr(int heroId, int chipType)
    {
        // Lists every suit line of the chip type in config order; a suit whose Suit threshold the
        // equipped count meets is wrapped in a green color tag. Lines are joined by newlines.
        int count = GetEquipedChipCountByType(heroId, chipType);
        var lines = new List<string>();
        ConfigChipSuitLine[] suits = ConfigManager.GetConfig<ConfigChipSuit>().m_dataArr;
        for (int i = 0; i < suits.Length; i++)
        {
            if (suits[i].Typ == chipType)
            {
                if (count >= suits[i].Suit)
                {
                    lines.Add("<color=#00FF00>" + suits[i].DispName + "</color>");
                }
                else
                {
                    lines.Add(suits[i].DispName);
                }
            }
        }
        return string.Join("\n", lines.ToArray());
    }

    public static PropRenderInfo[] GetPropRenderInfos(p_item data)
    {
        // One row per accessory quality entry that also has a stored value at the same index and
        // is non-null; values are shown as absolute numbers, and base_value is 1000 for AddType 1,
        // else 0.
        var accessory = data != null ? GetItem(data.item_id) as ConfigItemAccessoriesLine : null;
        ConfigAccessoryQualityLine[] qualities = accessory != null ? accessory.GetAddProp() : null;
        var result = new List<PropRenderInfo>();
        if (qualities != null && qualities.Length > 0)
        {
            ConfigPropDef propDef = ConfigManager.GetConfig<ConfigPropDef>();
            for (int i = 0; i < qualities.Length; i++)
            {
                if (data.accessory_values != null && i < data.accessory_values.Length && qualities[i] != null)
                {
                    result.Add(new PropRenderInfo()
                    {
                        hidePgBar = true,
                        name = propDef.GetDispPropName(accessory.DispProps[i]),
                        prop_type = accessory.DispProps[i],
                        value = Mathf.Abs(data.accessory_values[i]),
                        base_value = qualities[i].AddType == 1 ? 1000 : 0
                    });
                }
            }
        }
        return result.ToArray();
    }

    public static PropRenderInfo[] GetPropRenderInfos(ConfigItemWeaponSkinLine itemWeapon, bool withStrengthen = false, bool withPart = false)
    {
        // Returns an empty array whatever the arguments.
        return new PropRenderInfo[0];
    }

    public static PropRenderInfo[] GetHeroPvpPropRenderInfos(ConfigItemWeaponSkinLine itemWeapon, int heroId)
    {
        // Returns an empty array whatever the arguments.
        return new PropRenderInfo[0];
    }

    static void AddChipAttrValue(Dictionary<string, float> props, ConfigChipAttrLine line, float value)
    {
        // Accumulates per PropId: percent attributes add abs(value), others add abs(value *
        // DispFactor).
        string propId = line.PropId;
        if (!props.ContainsKey(propId))
        {
            props.Add(propId, 0f);
        }
        props[propId] += line.IsPercent ? Mathf.Abs(value) : Mathf.Abs(value * line.DispFactor);
    }

    public static PropRenderInfo[] GetHeroPvePropRenderInfos(ConfigItemWeaponSkinLine itemWeapon, int heroId)
    {
        // Sums base, extra and added attributes of every chip equipped in the hero's group, then
        // adds the attributes of each suit of the hero's chip type (from ConfigHeroAttr) whose
        // threshold the equipped count meets, and finally renders four fixed rows from the totals.
        ConfigChipAttr attrCfg = ConfigManager.GetConfig<ConfigChipAttr>();
        var props = new Dictionary<string, float>();
        List<p_item> chips = GetHeroEquipedChips(heroId);
        for (int i = 0; i < chips.Count; i++)
        {
            p_chip_data chip = chips[i].chip[0];
            if (chip.base_attr.id > 0)
            {
                AddChipAttrValue(props, attrCfg.GetLine(chip.base_attr.id), chip.base_attr.value);
            }
            if (chip.extra_attr.id > 0)
            {
                AddChipAttrValue(props, attrCfg.GetLine(chip.extra_attr.id), chip.extra_attr.value);
            }
            for (int j = 0; j < chip.add_attr.Length; j++)
            {
                AddChipAttrValue(props, attrCfg.GetLine(chip.add_attr[j].id), chip.add_attr[j].value);
            }
        }
        int chipType = ConfigManager.GetConfig<ConfigHeroAttr>().GetLine(heroId).Type;
        int count = GetEquipedChipCountByType(heroId, chipType);
        foreach (ConfigChipSuitLine suit in ConfigManager.GetConfig<ConfigChipSuit>().m_dataArr)
        {
            if (suit.Typ == chipType && count >= suit.Suit)
            {
                for (int i = 0; i < suit.Attr.Length; i++)
                {
                    AttrInfo attr = suit.Attr[i];
                    AddChipAttrValue(props, attrCfg.GetLine(attr.id), attr.value);
                }
            }
        }
        return new PropRenderInfo[]
        {
            CreateChipPropInfo("Damage Negation", false, 0, props, "HurtRate", null, true),
            CreateChipPropInfo("Crit Chance", false, 0, props, "CritRate", null, true),
            CreateChipPropInfo("Crit Damage", true, 0, props, "CritHurt", "CritHurtFactor", false),
            CreateChipPropInfo("Reload Time", false, 0, props, "ReloadTime", null, false)
        };
    }

    static PropRenderInfo CreateChipPropInfo(string name, bool round, int baseValue, Dictionary<string, float> props, string propType = null, string factorType = null, bool isPercent = false)
    {
        // Added value = (base + prop) * (1 + factor) - base, with prop and factor read from props
        // and 0 passed as fallback; with base 0, CritHurt 50 and CritHurtFactor 0.2 this gives 60,
        // rounded when round is set.
        string format = propType == null ? null : ConfigManager.GetConfig<ConfigChipAttr>().GetFormat(propType);
        float add = (baseValue + ExtendFuncHelper.GetValue<string, float>(props, propType, 0f)) * (1f + ExtendFuncHelper.GetValue<string, float>(props, factorType, 0f)) - baseValue;
        return new PropRenderInfo() { name = name, prop_type = propType, value = baseValue, valueAdd = round ? Mathf.Round(add) : add, hidePgBar = true, isPercent = isPercent, format = format };
    }

    public static PropRenderInfo[] GetBadgePropRenderInfos()
    {
        // Sums every dower attribute whose mission with the same ID is DONE, using the same
        // percent versus DispFactor rule as chips, then renders ten fixed rows.
        ConfigDowerAttr dowerCfg = ConfigManager.GetConfig<ConfigDowerAttr>();
        var props = new Dictionary<string, float>();
        for (int i = 0; i < dowerCfg.m_dataArr.Length; i++)
        {
            ConfigDowerAttrLine line = dowerCfg.m_dataArr[i];
            SyncMission mission = MissionSystem.singleton.GetMission(line.ID);
            if (mission != null && mission.m_status == SyncMission.MISSION_STATE.DONE)
            {
                string propId = line.PropId;
                if (!props.ContainsKey(propId))
                {
                    props.Add(propId, 0f);
                }
                props[propId] += line.IsPercent ? Mathf.Abs(line.PropValue) : Mathf.Abs(line.PropValue * line.DispFactor);
            }
        }
        return new PropRenderInfo[]
        {
            CreateDowerPropInfo("HP", true, 0, props, "MaxHP", "PerMaxHP", false),
            CreateDowerPropInfo("Damage", true, 0, props, "Damage", "PerDamage", false),
            CreateDowerPropInfo("Fire Rate", true, 0, props, "FireRate", "PerFireRate", false),
            CreateDowerPropInfo("Accuracy", true, 0, props, "CrouchSpreadMax", "PerCrouchSpreadMax", false),
            CreateDowerPropInfo("Stability", true, 0, props, "RecoilPitchMax", "PerRecoilPitchMax", false),
            CreateDowerPropInfo("Clip", true, 0, props, "ClipSize", "PerClipSize", false),
            CreateDowerPropInfo("Damage Negation", false, 0, props, "HurtRate", null, true),
            CreateDowerPropInfo("Crit Chance", false, 0, props, "CritRate", null, true),
            CreateDowerPropInfo("Crit Damage", true, 0, props, "CritHurt", "CritHurtFactor", false),
            CreateDowerPropInfo("Reload Time", false, 0, props, "ReloadTime", null, false)
        };
    }

    static PropRenderInfo CreateDowerPropInfo(string name, bool round, int baseValue, Dictionary<string, float> props, string propType = null, string factorType = null, bool isPercent = false)
    {
        // Same formula as CreateChipPropInfo, but the display format comes from ConfigDowerAttr.
        string format = propType == null ? null : ConfigManager.GetConfig<ConfigDowerAttr>().GetFormat(propType);
        float add = (baseValue + ExtendFuncHelper.GetValue<string, float>(props, propType, 0f)) * (1f + ExtendFuncHelper.GetValue<string, float>(props, factorType, 0f)) - baseValue;
        return new PropRenderInfo() { name = name, prop_type = propType, value = baseValue, valueAdd = round ? Mathf.Round(add) : add, hidePgBar = true, isPercent = isPercent, format = format };
    }

    public static List<ConfigMallLine> GetMallItemsByItemIdArr(int[] itemIdArr, out int unlock)
    {
        // Returns on-sale mall lines whose item id is in itemIdArr; unlock counts those whose item
        // is held and unexpired, since IsLocked treats an unheld item as locked.
        unlock = 0;
        var result = new List<ConfigMallLine>();
        ConfigMallLine[] mallLines = ConfigManager.GetConfig<ConfigMall>().m_dataArr;
        for (int i = 0; i < mallLines.Length; i++)
        {
            if (!IsSale(mallLines[i]))
            {
                continue;
            }
            ConfigItemLine cfg = GetItem(mallLines[i].ItemId);
            if (cfg != null && Util.ArrayContain<int>(itemIdArr, cfg.ID))
            {
                result.Add(mallLines[i]);
                if (!IsLocked(GetDepotItem(cfg.ID)))
                {
                    unlock++;
                }
            }
        }
        return result;
    }

    public static List<ConfigMallLine> GetMallItemsByItemType(string type, string subtype, out int unlock, int heroId = 0)
    {
        // The heroId filter applies to hero skin lines only: with a non-zero heroId, skins of
        // other heroes are dropped while other item kinds pass. unlock counts matches that are
        // held and unexpired.
        unlock = 0;
        var result = new List<ConfigMallLine>();
        ConfigMallLine[] mallLines = ConfigManager.GetConfig<ConfigMall>().m_dataArr;
        for (int i = 0; i < mallLines.Length; i++)
        {
            if (!IsSale(mallLines[i]))
            {
                continue;
            }
            ConfigItemLine cfg = GetItem(mallLines[i].ItemId);
            if (cfg == null)
            {
                continue;
            }
            if (heroId == 0 || !(cfg is ConfigItemHeroSkinLine) || (cfg as ConfigItemHeroSkinLine).HeroId == heroId)
            {
                if (cfg.Type == type && (subtype == "ALL" || cfg.SubType == subtype))
                {
                    result.Add(mallLines[i]);
                    if (!IsLocked(GetDepotItem(cfg.ID)))
                    {
                        unlock++;
                    }
                }
            }
        }
        return result;
    }

    public static List<ConfigMallLine> GetMallItemsByType(string type, string subtype)
    {
        // On-sale lines by mall Type and SubType ("ALL" as wildcard), sorted by NormalIndex
        // ascending.
        var result = new List<ConfigMallLine>();
        ConfigMallLine[] mallLines = ConfigManager.GetConfig<ConfigMall>().m_dataArr;
        for (int i = 0; i < mallLines.Length; i++)
        {
            ConfigMallLine line = mallLines[i];
            if (IsSale(line) && line.Type == type && (subtype == "ALL" || line.SubType == subtype))
            {
                result.Add(mallLines[i]);
            }
        }
        result.Sort((x, y) => x.NormalIndex - y.NormalIndex);
        return result;
    }

    public static List<p_item> GetDepotChipItemsByChipTypeAndPos(int chipType = 0, int chipPos = 0)
    {
        // Chip items by ChipType and slot, 0 acting as wildcard for either; slot 3 is matched
        // against SubType "CHIP03".
        var result = new List<p_item>();
        for (int i = 0; i < m_items.Length; i++)
        {
            var cfg = GetItemByUid(m_items[i].uid) as ConfigItemChipLine;
            if (cfg != null && cfg.Type == "EQUIP" && cfg.SubType.StartsWith("CHIP"))
            {
                if ((chipType == 0 || chipType == cfg.ChipType) && (chipPos == 0 || "CHIP0" + chipPos == cfg.SubType))
                {
                    result.Add(m_items[i]);
                }
            }
        }
        return result;
    }

    public static List<ConfigMallLine> GetMallItemsByShopType(int shop_type = -1)
    {
        // shop_type -1 keeps every on-sale line; the result is sorted by NormalIndex ascending.
        var result = new List<ConfigMallLine>();
        ConfigMallLine[] mallLines = ConfigManager.GetConfig<ConfigMall>().m_dataArr;
        for (int i = 0; i < mallLines.Length; i++)
        {
            if (IsSale(mallLines[i]) && (shop_type == -1 || mallLines[i].ShopType == shop_type))
            {
                result.Add(mallLines[i]);
            }
        }
        result.Sort((x, y) => x.NormalIndex - y.NormalIndex);
        return result;
    }

    public static ConfigMallLine GetMallItem(int itemId)
    {
        // First on-sale mall line for the item id, in config order; null when none is on sale.
        ConfigMallLine[] mallLines = ConfigManager.GetConfig<ConfigMall>().m_dataArr;
        for (int i = 0; i < mallLines.Length; i++)
        {
            if (IsSale(mallLines[i]) && mallLines[i].ItemId == itemId)
            {
                return mallLines[i];
            }
        }
        return null;
    }

    public static ConfigMallLine GetMallHeroItem(int itemId)
    {
        // Same search as GetMallItem restricted to ShopType 10.
        ConfigMallLine[] mallLines = ConfigManager.GetConfig<ConfigMall>().m_dataArr;
        for (int i = 0; i < mallLines.Length; i++)
        {
            if (IsSale(mallLines[i]) && mallLines[i].ItemId == itemId && mallLines[i].ShopType == 10)
            {
                return mallLines[i];
            }
        }
        return null;
    }

    public static ConfigMallLine GetHeroMallItem(int itemId)
    {
        // Same search and filter as GetMallHeroItem.
        ConfigMallLine[] mallLines = ConfigManager.GetConfig<ConfigMall>().m_dataArr;
        for (int i = 0; i < mallLines.Length; i++)
        {
            if (IsSale(mallLines[i]) && mallLines[i].ItemId == itemId && mallLines[i].ShopType == 10)
            {
                return mallLines[i];
            }
        }
        return null;
    }

    public static p_item GetHeroWeaponSkin(int heroId)
    {
        // Returns the held stack in the WEAPON1 slot of the hero's group; null when the group or
        // the stack is missing.
        for (int i = 0; i < m_bags.Length; i++)
        {
            if (m_bags[i].group_id == heroId)
            {
                return GetDepotItemByUid(m_bags[i].equip_list.WEAPON1);
            }
        }
        return null;
    }

    public static p_item GetHeroEffect(int heroId)
    {
        // Returns the held stack in the EFFECT slot of the hero's group, or null.
        for (int i = 0; i < m_bags.Length; i++)
        {
            if (m_bags[i].group_id == heroId)
            {
                return GetDepotItemByUid(m_bags[i].equip_list.EFFECT);
            }
        }
        return null;
    }

    public static p_item GetHeroSkill(int heroId)
    {
        // Returns the held stack in the SKILL slot of the hero's group, or null.
        for (int i = 0; i < m_bags.Length; i++)
        {
            if (m_bags[i].group_id == heroId)
            {
                return GetDepotItemByUid(m_bags[i].equip_list.SKILL);
            }
        }
        return null;
    }

    public static p_item GetHeroSkin(int heroId)
    {
        // Returns the held stack in the ROLE slot of the hero's group, or null.
        for (int i = 0; i < m_bags.Length; i++)
        {
            if (m_bags[i].group_id == heroId)
            {
                return GetDepotItemByUid(m_bags[i].equip_list.ROLE);
            }
        }
        return null;
    }

    public static p_item GetHeroWeapon(int heroId)
    {
        // Same slot as GetHeroWeaponSkin: the WEAPON1 entry of the hero's group.
        for (int i = 0; i < m_bags.Length; i++)
        {
            if (m_bags[i].group_id == heroId)
            {
                return GetDepotItemByUid(m_bags[i].equip_list.WEAPON1);
            }
        }
        return null;
    }

    public static p_group_equip_list GetHeroEquips(int heroId)
    {
        // Returns a fresh empty equip list when the hero has no group, so callers can read slots
        // without a null check.
        for (int i = 0; i < m_bags.Length; i++)
        {
            if (m_bags[i].group_id == heroId)
            {
                return m_bags[i].equip_list;
            }
        }
        return new p_group_equip_list();
    }

    public static List<p_item> GetHeroEquipedChips(int heroId)
    {
        // Collects held stacks in the six chip slots of the hero's group in slot order; empty or
        // unheld slots are skipped.
        var result = new List<p_item>();
        for (int i = 0; i < m_bags.Length; i++)
        {
            if (m_bags[i].group_id != heroId)
            {
                continue;
            }
            p_group_equip_list equips = m_bags[i].equip_list;
            int[] chips = new int[] { equips.CHIP01, equips.CHIP02, equips.CHIP03, equips.CHIP04, equips.CHIP05, equips.CHIP06 };
            for (int j = 0; j < chips.Length; j++)
            {
                p_item item = GetDepotItemByUid(chips[j]);
                if (item != null)
                {
                    result.Add(item);
                }
            }
        }
        return result;
    }

    public static bool IsHeroDefault(int heroId)
    {
        // False when the hero has no skin equipped; otherwise PlayerSystem decides from the skin's
        // uid.
        p_item skin = GetHeroSkin(heroId);
        if (skin == null)
        {
            return false;
        }
        return PlayerSystem.IsDefaultRoleItem(skin.uid);
    }

    public static bool HasEquipedChipOnPos(int heroId, int pos)
    {
        // Positions 1 to 6 map to CHIP01 to CHIP06; a slot counts as filled when its uid is
        // positive, and any other position gives false.
        p_group_equip_list equips = GetHeroEquips(heroId);
        switch (pos)
        {
            case 1: return equips.CHIP01 > 0;
            case 2: return equips.CHIP02 > 0;
            case 3: return equips.CHIP03 > 0;
            case 4: return equips.CHIP04 > 0;
            case 5: return equips.CHIP05 > 0;
            case 6: return equips.CHIP06 > 0;
        }
        return false;
    }

    static void SendUseItem(p_item data, int count)
    {
        // A count of -1 means the whole stack.
        NetLayer.Send(new tos_player_use_item() { item_uid = data.uid, item_cnt = count == -1 ? data.item_cnt : count });
    }

    public static void UseItem(p_item data, int count = -1)
    {
        // Checks run in order: lent-out items are refused, plain material stuff is ignored,
        // fragments go through the merge check, and gift items with a UseType are handled by
        // subtype; anything else shows "Invalid".
        if (data == null)
        {
            return;
        }
        if (data.is_arsenal)
        {
            TipsManager.Instance.showTips("Already lent the weapon to others. Can't equip it now.");
            return;
        }
        ConfigItemLine itemCfg = GetItem(data.item_id);
        // Plain materials return without any message.
        if (itemCfg.Type == ConfigItemLine.TYPE_MATERIAL && itemCfg.SubType == ConfigItemLine.SUBTYPE_MATERIAL_STUFF)
        {
            return;
        }
        if (itemCfg.Type == ConfigItemLine.TYPE_GIFT && itemCfg.SubType == ConfigItemLine.SUBTYPE_PARTS)
        {
            // Fragments are sent only when the merge check returns 0; -1 and -2 show their tips.
            switch (isItemPartsCanMerge(data))
            {
                case 0:
                    SendUseItem(data, count);
                    break;
                case -1:
                    TipsManager.Instance.showTips("Not enough");
                    break;
                case -2:
                    TipsManager.Instance.showTips("You have already had the permanent weapon. Can't craft.");
                    break;
            }
            return;
        }
        if (itemCfg.Type == ConfigItemLine.TYPE_GIFT && !string.IsNullOrEmpty(itemCfg.UseType))
        {
            // Rename items open a panel instead of sending a use; the team rename needs the player
            // to be in a team and its leader.
            if (itemCfg.SubType == ConfigItemLine.SUBTYPE_RENAME && itemCfg.UseType == "rename_role")
            {
                UIManager.PopPanel<PanelRename>();
                return;
            }
            if (itemCfg.SubType == ConfigItemLine.SUBTYPE_RENAME && itemCfg.UseType == "rename_corps")
            {
                if (!CorpsDataManager.IsJoinCorps() || !CorpsDataManager.IsLeader())
                {
                    TipsManager.Instance.showTips("You are not Leader,can't use it");
                    return;
                }
                UIManager.PopPanel<PanelCorpsRename>();
                return;
            }
            string confirmText = "";
            // Exclusive cards send only after the player confirms; the animal_weapons reset inside
            // the callback runs at confirmation time.
            if (itemCfg.SubType == ConfigItemLine.SUBTYPE_EXCLUSIVE_CARD)
            {
                confirmText = "Are you ready to start the exclusive double loot in the following 24 hours?";
            }
            if (!string.IsNullOrEmpty(confirmText))
            {
                UIManager.ShowTipPanel(confirmText, () =>
                {
                    if (itemCfg.UseType == "animal_weapons")
                    {
                        ResetTempAddedRecord(UPDATE_REASON_EQUIP_BOX);
                    }
                    SendUseItem(data, count);
                });
                return;
            }
            // Resetting with UPDATE_REASON_EQUIP_BOX before the request lets the item updates that
            // follow be captured in item_added_temp_record.
            if (itemCfg.UseType == "animal_weapons")
            {
                ResetTempAddedRecord(UPDATE_REASON_EQUIP_BOX);
            }
            if (itemCfg.SubType == ConfigItemLine.SUBTYPE_PARTS)
            {
                return;
            }
            var otherCfg = itemCfg as ConfigItemOtherLine;
            if (otherCfg != null)
            {
                // Sets the reward panel's skip flag for the coming reward display when the
                // EffectType string has length 2.
                PanelRewardItemTipsWithEffect.isSkip = otherCfg.EffectType.Length == 2;
            }
            SendUseItem(data, count);
            return;
        }
        UIManager.ShowTipPanel("Invalid", (string)null);
    }

    public static bool IsSale(ConfigMallLine item)
    {
        // Both times 0 means never on sale; otherwise TimeUtil.NowInRange decides from the sale
        // window.
        if (item.SaleStartTime == 0 && item.SaleEndTime == 0)
        {
            return false;
        }
        return TimeUtil.NowInRange(item.SaleStartTime, item.SaleEndTime);
    }

    public static bool IsForever(p_item pitem)
    {
        // Permanent means time_limit 0 and an AddRule of 1; a null item is not permanent.
        if (pitem == null)
        {
            return false;
        }
        ConfigItemLine cfg = GetItem(pitem.item_id);
        return pitem.time_limit == 0 && cfg.AddRule == 1;
    }

    public static bool IsHot(ConfigMallLine item)
    {
        // A line is hot only with TopIndex above 0 and a configured window containing now.
        if (item.HotStartTime == 0 && item.HotEndTime == 0 || item.TopIndex <= 0)
        {
            return false;
        }
        return TimeUtil.NowInRange(item.HotStartTime, item.HotEndTime);
    }

    public static bool IsDiscount(ConfigMallLine item)
    {
        // A line is discounted only when Discount is below 1 and its window contains now.
        if (item.DiscountStartTime == 0 && item.DiscountEndTime == 0 || item.Discount >= 1f)
        {
            return false;
        }
        return TimeUtil.NowInRange(item.DiscountStartTime, item.DiscountEndTime);
    }

    public static bool IsBroken(int itemId)
    {
        // Only WEAPON1 and WEAPON2 items can be broken, judged on the first held stack's
        // durability; unknown or unheld items are not broken.
        ConfigItemLine cfg = GetItem(itemId);
        if (cfg == null || cfg.SubType != "WEAPON1" && cfg.SubType != "WEAPON2")
        {
            return false;
        }
        p_item item = GetDepotItem(itemId);
        if (item == null)
        {
            return false;
        }
        return item.durability == 0;
    }

    public static bool IsBrokenByUid(int uid)
    {
        // Like IsBroken but for the exact stack with this uid.
        ConfigItemLine cfg = GetItemByUid(uid);
        if (cfg == null || cfg.SubType != "WEAPON1" && cfg.SubType != "WEAPON2")
        {
            return false;
        }
        p_item item = GetDepotItemByUid(uid);
        if (item == null)
        {
            return false;
        }
        return item.durability == 0;
    }

    public static int GetPrice(ConfigMallLine item, int price)
    {
        // Outside a discount the price is returned as is; inside it is floored: 100 at 0.75 gives
        // 75, 99 at 0.85 gives 84.
        if (!IsDiscount(item))
        {
            return price;
        }
        return Mathf.FloorToInt(price * item.Discount);
    }

    public static int GetPriceHero(ConfigMallLine item, int index)
    {
        // Takes the cost at index in CostGroup, then returns the price of the first discount entry
        // with the same money type that still has days left; otherwise the normal price.
        MallCostData cost = item.CostGroup[index];
        for (int i = 0; i < item.DiscountGroup.Length; i++)
        {
            if (item.DiscountGroup[i].moneytype == cost.moneytype && GetDiscountRemainDays(item.DiscountGroup[i]) > 0)
            {
                return item.DiscountGroup[i].price;
            }
        }
        return cost.price;
    }

    /// <summary>
    /// 折扣剩余天数，不在折扣期内返回-1
    /// </summary>
    static int GetDiscountRemainDays(MallDiscountData discount)
    {
        // Days left are rounded up, so 1.2 days gives 2; exactly at the end time the result is 0,
        // which GetPriceHero treats as no discount.
        DateTime start = TimeUtil.GetTime((int)discount.startTime);
        DateTime end = TimeUtil.GetTime((int)discount.endTime);
        if (TimeUtil.GetNowTime() < start || TimeUtil.GetNowTime() > end)
        {
            return -1;
        }
        return (int)Math.Ceiling((end - TimeUtil.GetNowTime()).TotalDays);
    }

    public static string GetMoneyName(EnumMoneyType type)
    {
        // Display names for five money types; any other type gives an empty string.
        if (type == EnumMoneyType.DIAMOND)
        {
            return "Diamond";
        }
        if (type == EnumMoneyType.COIN)
        {
            return "Gold";
        }
        if (type == EnumMoneyType.MEDAL)
        {
            return "Medal";
        }
        if (type == EnumMoneyType.QUIZ)
        {
            return "Quiz Coin";
        }
        if (type == EnumMoneyType.SHAREDCOIN)
        {
            return "Share Coin";
        }
        return "";
    }

    public static EnumMoneyType GetMoneyType(int id)
    {
        // Only ids 5003, 5002 and 5010 map to a money type; all others give NONE.
        if (id == 5003)
        {
            return EnumMoneyType.DIAMOND;
        }
        if (id == 5002)
        {
            return EnumMoneyType.COIN;
        }
        if (id == 5010)
        {
            return EnumMoneyType.VOUNCH;
        }
        return EnumMoneyType.NONE;
    }

    /// <summary>
    /// Puts the depot item uid (a skin, a weapon skin) on the hero.
    /// </summary>
    public static void RequestEquipUse(int heroId, int uid)
    {
        NetClient.Send(new tos_player_use_item() { item_uid = uid, hero_id = heroId });
    }

    /// <summary>
    /// Equips the depot item uid in the first position.
    /// </summary>
    public static void RequestUse(int uid)
    {
        NetClient.Send(new tos_player_equip_item() { item_uid = uid, equip_pos = 0 });
    }

    /// <summary>
    /// Calls callBack when the role holds amount of the money; otherwise PlayerProxy.CheckMoney shows
    /// the shortage tip.
    /// </summary>
    public static void CheckMoneyEnough(int amount, Action callBack, EnumMoneyType type)
    {
        if (Game.PlayerProxy.CheckMoney(amount, type, null))
        {
            callBack();
        }
    }

    public static int OnEquipSort(ConfigMallLine a, ConfigMallLine b)
    {
        // Ascending comparer on NormalIndex for List.Sort.
        return a.NormalIndex - b.NormalIndex;
    }

    public static void Clear()
    {
        // Resets just the init flag and both arrays; rune pages, mall records, renewal lists and
        // the added-item record keep their contents.
        s_isInited = false;
        m_bags = new p_bag[0];
        m_items = new p_item[0];
    }

    public static int GetHeroSkinItemId(int heroId)
    {
        // Falls back to the hero config's DefaultHeroSkin when no skin is equipped, and to 0 for
        // an unknown hero.
        p_item skin = GetHeroSkin(heroId);
        if (skin == null)
        {
            ConfigHeroLine hero = ConfigManager.GetConfig<ConfigHero>().GetLine(heroId);
            if (hero == null)
            {
                return 0;
            }
            return hero.DefaultHeroSkin;
        }
        return skin.item_id;
    }

    /// <summary>
    /// 监听道具新获得
    /// </summary>
    static void Toc_item_new(toc_item_new data)
    {
        // The reason is passed through so a batch armed by ResetTempAddedRecord records this item;
        // chip items also have their uid stored once and the "NewChips" preference set to true.
        UpdateItemData(data.item, data.reason);
        ConfigItemChipLine config = ConfigManager.GetConfig<ConfigItemChip>().GetLine(data.item.item_id);
        if (config != null)
        {
            if (!m_newChipList.Contains(data.item.uid))
            {
                m_newChipList.Add(data.item.uid);
            }
            PlayerPrefsUtil.SetBool("NewChips", true, true);
        }

        GameDispatcher.Dispatch(GameEvent.UI_SHOP_ITEM_DATA_UPDATE);
    }

    /// <summary>
    /// Item ids that Toc_player_hero_auto_convert reported as converted heroes;
    /// Toc_player_use_giftbag leaves entries with these ids out of the reward display.
    /// </summary>
    static List<int> sendedGiftbag = new List<int>();
    /// <summary>
    /// 监听道具更新
    /// </summary>
    static void Toc_item_update(toc_item_update data)
    {
        // Besides merging the item, drops its item_id from both renewal lists and notifies the
        // rune UI as well as the shop UI.
        UpdateItemData(data.item, data.reason);
        UpdateRenewList(data.item);
        GameDispatcher.Dispatch(GameEvent.UI_SHOP_ITEM_DATA_UPDATE);
        GameDispatcher.Dispatch(GameEvent.UI_RUNE_ITEM_DATA_UPDATE);
    }

    /// <summary>
    /// 监听道具删除
    /// </summary>
    static void Toc_item_del(toc_item_del data)
    {
        // Removes the stack by uid and refreshes the shop UI.
        DeleteItemData(data.uid);
        GameDispatcher.Dispatch(GameEvent.UI_SHOP_ITEM_DATA_UPDATE);
    }
    /// <summary>
    /// 监听登录返回
    /// </summary>
    static void Toc_player_item_equip_data(toc_player_item_equip_data data)
    {
        // Login data: both arrays are replaced, rune pages are emptied and refilled from the
        // message, the broadcast uid is taken, and the purchased rune indexes are added to
        // RuneDataManager.GoldOpenIndex.
        s_isInited = true;
        UpdateItemData(data.item_bag, data.equip_groups);
        if (m_rune_page != null && m_rune_page.Count > 0)
        {
            m_rune_page.Clear();
        }
        m_rune_page.AddRange(data.rune_pages);
        hero_broad_cast = data.hero_broadcast_uid;
        RuneDataManager.GoldOpenIndex.AddRange(data.buy_rune_idxs);
        GameDispatcher.Dispatch(GameEvent.UI_SHOP_ITEM_DATA_UPDATE);
    }


    /// <summary>
    /// 监听英雄播报装备返回
    /// </summary>
    static void Toc_player_equip_herobroadcast(toc_player_equip_herobroadcast proto)
    {
        // Keeps the uid for IsEquipedHeroBroadCast.
        hero_broad_cast = proto.equip_item_uid;
    }

    /// <summary>
    /// 监听背包	数据返回
    /// </summary>
    static void Toc_player_equip_bag(toc_player_equip_bag data)
    {
        // Merges the single bag by group_id.
        UpdateItemData(data.data);
        GameDispatcher.Dispatch(GameEvent.UI_SHOP_ITEM_DATA_UPDATE);
    }

    /// <summary>
    /// 监听武器装备返回
    /// </summary>
    static void Toc_player_equip_item(toc_player_equip_item data)
    {
        // The response carries the changed bag, merged by group_id.
        TipsManager.Instance.showTips("Successfully equipped");
        UpdateItemData(data.val);
        GameDispatcher.Dispatch(GameEvent.UI_SHOP_ITEM_DATA_UPDATE);
    }

    /// <summary>
    /// 监听武器卸载返回
    /// </summary>
    static void Toc_player_unequip_item(toc_player_unequip_item data)
    {
        // The response carries the changed bag, merged by group_id.
        TipsManager.Instance.showTips("Successfully detached");
        UpdateItemData(data.val);
        GameDispatcher.Dispatch(GameEvent.UI_SHOP_ITEM_DATA_UPDATE);
    }

    /// <summary>
    /// 监听背包购买返回
    /// </summary>
    static void Toc_player_buy_equip_bag(toc_player_buy_equip_bag data)
    {
        // A bought bag is appended when its group_id is new, with no shop UI dispatch.
        TipsManager.Instance.showTips("Successfully unlocked");
        UpdateItemData(data.bag);
    }

    /// <summary>
    /// 监听道具购买返回
    /// </summary>
    static void Toc_player_buy_item(toc_player_buy_item data)
    {
        // Shows the tip and plays the sound; depot data is not touched here.
        TipsManager.Instance.showTips("Successfully bought");
        AudioManager.PlayUISound("fps1/2D/lotteryGetNbWeapon", false);
    }

    /// <summary>
    /// 监听使用道具
    /// </summary>
    static void Toc_player_use_item(toc_player_use_item data)
    {
        // Dispatches first, then reacts to the used item's UseType: exclusive cards only tip,
        // giftbags do nothing here, experience cards request the card data, and battle win reward
        // cards tip and request the extra reward data that Toc_player_fight_reward_extra stores.
        GameDispatcher.Dispatch(GameEvent.UI_SHOP_ITEM_DATA_UPDATE);
        ConfigItemLine itemCfg = ItemDataManager.GetItem(data.item_id);

        if (itemCfg != null)
        {

            if (itemCfg.Type == ConfigItemLine.TYPE_GIFT && itemCfg.SubType == ConfigItemLine.SUBTYPE_EXCLUSIVE_CARD)
            {
                TipsManager.Instance.showTips("Double Card activated");
                return;
            }



            if (itemCfg.UseType == "use_giftbag")
            {
                return;
            }

            if (itemCfg.UseType == "add_experience_card")
            {
                NetLayer.Send(new tos_player_experience_card_data() { });
                return;
            }
            else if (itemCfg.UseType == "battle_win_times_reward")
            {
                TipsManager.Instance.showTips("Double Card activated");
                NetLayer.Send(new tos_player_fight_reward_extra());
            }
        }
    }

    static void Toc_player_blackmarket_notice(toc_player_blackmarket_notice data)
    {

    }
    /// <summary>
    /// 使用礼包返回
    /// </summary>
    static void Toc_player_use_giftbag(toc_player_use_giftbag giftbag)
    {

        // Builds the reward list from the message, skipping item ids in sendedGiftbag, and shows
        // it through the reward panel.
        List<ItemInfo> awards = new List<ItemInfo>();
        for (int i = 0; i < giftbag.item_list.Length; i++)
        {

            if (!sendedGiftbag.Contains(giftbag.item_list[i].item_id))
            {
                ItemInfo info = new ItemInfo();

                info.ID = giftbag.item_list[i].item_id;
                info.cnt = giftbag.item_list[i].item_cnt;
                info.day = giftbag.item_list[i].days;
                awards.Add(info);
            }

        }

        PanelRewardItemTipsWithEffect.DoShow(awards.ToArray(), false);
    }
    static void Toc_player_item_transform(toc_player_item_transform data)
    {
        // Stores the converted item as Key and the source item as Value; GetFromItem returns the
        // Value.
        itemConvertPair = new System.Collections.Generic.KeyValuePair<ItemInfo, ItemInfo>(data.to, data.from);
        if (Logger.IsShowLog)
        {
            Logger.Log(string.Format("from:{0},to:{1}", ItemDataManager.GetItem(data.from.ID).DispName, ItemDataManager.GetItem(data.to.ID).DispName));
        }
    }
    #region 体验卡

    /// <summary>
    /// 当前使用的体验卡信息
    /// </summary>
    static void Toc_player_experience_card_data(toc_player_experience_card_data data)
    {
        // Stores the card data and refreshes the hero select panel when it is open.
        experienceCard = data;
        if (UIManager.IsOpen<PanelSelectHero>())
        {
            UIManager.GetPanel<PanelSelectHero>().UpdateHeroExperice(true);
        }
    }

    #endregion

    static void Toc_player_fight_reward_extra(toc_player_fight_reward_extra data)
    {
        // Stores the reward data and refreshes the hall's reward card when the hall is open.
        toc_extra_reward = data;
        if (UIManager.IsOpen<PanelHall>())
        {
            UIManager.GetPanel<PanelHall>().UpdateRewardCard();
        }
    }

    public static bool IsExperience(int itemId)
    {
        // True when the last experience-card data lists this item id; false before any data
        // arrives.
        if (experienceCard == null || experienceCard.experience_data == null)
        {
            return false;
        }
        for (int i = 0; i < experienceCard.experience_data.Length; i++)
        {
            if (experienceCard.experience_data[i].item_id == itemId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 体验卡体验时间
    /// </summary>
    /// <returns>结束时间</returns>
    public static int GetExperienceTime(int itemId)
    {
        // Returns the listed end_time, or 0 when the item is not listed or no data has arrived.
        if (experienceCard == null || experienceCard.experience_data == null)
        {
            return 0;
        }
        for (int i = 0; i < experienceCard.experience_data.Length; i++)
        {
            if (experienceCard.experience_data[i].item_id == itemId)
            {
                return experienceCard.experience_data[i].end_time;
            }
        }
        return 0;
    }


    /// <summary>
    /// 英雄道具被兑换成的新道具
    /// </summary>
    /// <param name="id">物品Id</param>
    /// <returns>from ItemInfo</returns>
    public static ItemInfo GetFromItem(int id)
    {
        // Returns the source side of the most recent conversion whatever id is passed.
        return itemConvertPair.Value;
    }

    public static ItemTime FloatToDayHourMinute(float time)
    {
        // Values of 1 or more become whole days rounded up (2.3 gives 3 days); below 1 the value
        // is multiplied by 100 and, if at least 1, becomes hours (0.25 gives 25 hours); otherwise
        // multiplied by 100 again into minutes. Below that all fields stay 0.
        var ret = new ItemTime();
        if (time >= 1)
        {
            ret.day = Mathf.CeilToInt(time);
            return ret;
        }

        time *= 100;
        if (time >= 1)
        {
            ret.hour = Mathf.CeilToInt(time);
            return ret;
        }

        time *= 100;
        if (time >= 1)
        {
            ret.min = Mathf.CeilToInt(time);
            return ret;
        }
        return ret;
    }

    public static bool CanWeaponUpgrade(int weaponId)
    {
        // Returns false for every weapon id.
        var owner = GetItemWeapon(weaponId);
        return false;
    }

    /// <summary>
    /// 是否周免英雄
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public static bool IsWeekFree(int heroId)
    {
        // Uses the first config entry whose TimeStart..TimeEnd contains now, then stops. Servers
        // 1001 to 1099 take the Test lists, others the normal ones; players whose honor_quick_game
        // is at or below free_hero_newer_score get the Newer list. A server id that is not an
        // integer is logged and uses the normal lists.
        var ids = new List<int>();
        int nowTime = TimeUtil.GetNowTimeStamp();
        foreach (var item in ConfigManager.GetConfig<ConfigFreeHero>().m_dataArr)
        {
            if (nowTime >= Int32.Parse(item.TimeStart) && nowTime <= Int32.Parse(item.TimeEnd))
            {
                int serverId = 0;
                bool sucessInt = int.TryParse(SdkManager.m_serverId, out serverId);
                if (sucessInt)
                {
                    if (serverId >= 1001 && serverId <= 1099)
                    {
                        if (PlayerSystem.roleData.honor_quick_game <= ConfigMisc.GetInt("free_hero_newer_score"))
                        {
                            ids.AddRange(item.HeroIdsNewerTest);
                            break;
                        }
                        else
                        {
                            ids.AddRange(item.HeroIdsTest);
                            break;
                        }
                    }
                    else
                    {
                        if (PlayerSystem.roleData.honor_quick_game <= ConfigMisc.GetInt("free_hero_newer_score"))
                        {
                            ids.AddRange(item.HeroIdsNewer);
                            break;
                        }
                        else
                        {
                            ids.AddRange(item.HeroIds);
                            break;
                        }
                    }
                }
                else
                {
                    Logger.Error("服务器id 非整形 m_serverId=" + SdkManager.m_serverId);
                    if (PlayerSystem.roleData.honor_quick_game <= ConfigMisc.GetInt("free_hero_newer_score"))
                    {
                        ids.AddRange(item.HeroIdsNewer);
                        break;
                    }
                    else
                    {
                        ids.AddRange(item.HeroIds);
                        break;
                    }
                }

            }
        }
        return ids.Contains(heroId);
    }

    public static bool IsHasItemHero(int heroId)
    {
        // Uses the first hero item line for the hero and reports whether it is held and unexpired.
        var heroItems = ConfigManager.GetConfig<ConfigItemHero>().m_dataArr;
        foreach (var item in heroItems)
        {
            if (item.HeroId == heroId)
            {
                return IsDepotHasAndInTime(item.ID);
            }
        }
        return false;
    }
    /// <summary>
    /// 获取已有的英雄列表
    /// </summary>
    /// <returns></returns>
    public static ConfigHeroLine[] GetHasHeroList()
    {
        // Heroes for which IsHasItemHero is true, in hero config order.
        var tlist = new List<ConfigHeroLine>();
        var heros = ConfigManager.GetConfig<ConfigHero>().m_dataArr;
        foreach (var item in heros)
        {
            if (IsHasItemHero(item.ID))
            {
                tlist.Add(item);
            }
        }
        return tlist.ToArray();
    }

    /// <summary>
    /// 获取已有的英雄皮肤列表
    /// </summary>
    /// <returns></returns>
    public static ConfigItemHeroSkinLine[] GetHasHeroSkinList()
    {
        // Non-default hero skins that are held and unexpired, in config order.
        var tlist = new List<ConfigItemHeroSkinLine>();
        var skins = ConfigManager.GetConfig<ConfigItemHeroSkin>().m_dataArr;
        foreach (var item in skins)
        {
            if (item.IsDefault)
            {
                continue;
            }
            if (IsDepotHasAndInTime(item.ID))
            {
                tlist.Add(item);
            }
        }
        return tlist.ToArray();
    }
    /// <summary>
    /// 获取已有的武器皮肤列表
    /// </summary>
    /// <returns></returns>
    public static ConfigItemWeaponSkinLine[] GetHasWeaponSkinList()
    {
        // Non-default weapon skins that are held and unexpired, in config order.
        var tlist = new List<ConfigItemWeaponSkinLine>();
        var skins = ConfigManager.GetConfig<ConfigItemWeaponSkin>().m_dataArr;
        foreach (var item in skins)
        {
            if (item.IsDefault)
            {
                continue;
            }
            if (IsDepotHasAndInTime(item.ID))
            {
                tlist.Add(item);
            }
        }
        return tlist.ToArray();
    }

    public static bool CanWeaponAwaken(int weaponId)
    {
        // Returns false for every weapon id.
        return false;
    }
    /// <summary>
    /// 根据英雄Id获取仓库中的道具
    /// </summary>
    public static p_item GetItemHeroByID(int heroId)
    {
        // Matches depot item ids against the hero config ID modulo 1000, so a hero ID of 3005
        // looks for item id 5.
        var cfg = ConfigManager.GetConfig<ConfigHero>().GetLine(heroId);
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i].item_id == cfg.ID % 1000)
            {
                return m_items[i];
            }
        }
        return null;
    }

    public static p_item GetItemWeaponByID(int id)
    {
        // Returns the first stack with this item id, the same lookup as GetDepotItem.
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i].item_id == id)
            {
                return m_items[i];
            }
        }
        return null;
    }
    /// <summary>
    ///根据英雄获取 的体验卡 type 1英雄 2武器 
    /// </summary>
    public static p_item GetItemExpericeByID(int heroId, int type = 1)
    {
        // UseParam is split on ';': field 0 must equal type and field 1 the target id, and among
        // matching cards the one with the smallest fifth field wins, e.g. values 7 and 3 pick the
        // 3. Cards with an empty UseType are logged and skipped.
        int len = Int32.MaxValue;
        p_item item = null;
        for (int i = 0; i < m_items.Length; i++)
        {
            var itemCfg = GetItem(m_items[i].item_id);
            if (itemCfg.Type == ConfigItemLine.TYPE_GIFT && itemCfg.SubType == ConfigItemLine.SUBTYPE_EXPERIENCE_CARD)
            {
                var cfg = (itemCfg as ConfigItemOtherLine);
                var useParam = cfg.UseParam.Split(';');
                if (itemCfg.UseType.Length == 0)
                {
                    Logger.Error("体验卡配置错误: id=" + m_items[i].item_id);
                    continue;
                }
                if (Int32.Parse(useParam[0]) == type && Int32.Parse(useParam[1]) == heroId)
                {
                    int t = Int32.Parse(useParam[4]);
                    if (t < len)
                    {
                        len = t;
                        item = m_items[i];
                    }
                }
            }
        }
        return item;
    }

    public static string GetRewardBuffString()
    {
        // Active buffs set rates: 880002 adds 1 to the EXP rate, 880003 adds 1 to gold, 990002
        // adds 0.5 to gold and 990001 adds 0.5 to a separate gold rate; each active buff also
        // records its remaining time. Extra fight rewards add their ratios. With 880003 and 990002
        // both active the gold rate is 1.5, shown as "Gold+150%".
        string text = "";
        bool exp = false;
        bool gold = false;
        bool ret_exp = false;
        bool ret_gold = false;
        bool app_gold = false;
        int expRate = 0;
        float goldRate = 0;
        float appGoldRate = 0;
        string expTime = "";
        string goldTime = "";
        string appGoldTime = "";
        string retexpString = "";
        string retgoldString = "";
        string splitString = "";

        if (Game.PlayerProxy.buffList != null)
        {
            for (int i = 0; i < Game.PlayerProxy.buffList.Length; i++)
            {
                if (Game.PlayerProxy.buffList[i].buff_id == 880002)
                {
                    int time = Game.PlayerProxy.buffList[i].time_limit - TimeUtil.GetNowTimeStamp();
                    exp = false;
                    if (time > 0)
                    {
                        expTime = TimeUtil.FormatTime(time) + "  ";
                        exp = true;

                        expRate += 1;
                    }
                }
                else if (Game.PlayerProxy.buffList[i].buff_id == 880003)
                {
                    int time = Game.PlayerProxy.buffList[i].time_limit - TimeUtil.GetNowTimeStamp();
                    gold = false;
                    if (time > 0)
                    {
                        goldTime = TimeUtil.FormatTime(Game.PlayerProxy.buffList[i].time_limit - TimeUtil.GetNowTimeStamp()) + "  ";
                        gold = true;

                        goldRate += 1;
                    }
                }
                else if (Game.PlayerProxy.buffList[i].buff_id == 990001)
                {
                    app_gold = false;
                    int time = Game.PlayerProxy.buffList[i].time_limit - TimeUtil.GetNowTimeStamp();
                    if (time > 0)
                    {
                        appGoldTime = TimeUtil.FormatTime(time) + "  ";
                        app_gold = true;
                        appGoldRate += 0.5f;
                    }
                }
                else if (Game.PlayerProxy.buffList[i].buff_id == 990002)
                {
                    gold = false;
                    int time = Game.PlayerProxy.buffList[i].time_limit - TimeUtil.GetNowTimeStamp();
                    if (time > 0)
                    {
                        goldTime = TimeUtil.FormatTime(time) + "  ";
                        gold = true;
                        goldRate += 0.5f;
                    }
                }
            }
        }
        // Each add_coin or add_exp reward adds every detail's ratio to the rate, and the text of
        // the last detail is kept as the wins prefix.
        if (toc_extra_reward != null && toc_extra_reward.rewards != null)
        {
            for (int i = 0; i < toc_extra_reward.rewards.Length; i++)
            {
                if (toc_extra_reward.rewards[i].reward_type == "add_coin")
                {
                    var t = toc_extra_reward.rewards[i].details;
                    ret_gold = true;
                    for (int j = 0; j < t.Length; j++)
                    {

                        goldRate += t[j].ratio;
                        retgoldString = "{0} Wins    ".F(t[j].left_numbers, t[j].ratio * 100);

                    }
                }
                else if (toc_extra_reward.rewards[i].reward_type == "add_exp")
                {
                    var t = toc_extra_reward.rewards[i].details;
                    ret_exp = true;
                    for (int j = 0; j < t.Length; j++)
                    {

                        expRate += t[j].ratio;
                        retexpString = "{0} Wins    ".F(t[j].left_numbers, t[j].ratio * 100);
                    }
                }
            }

        }
        // The separate gold rate is printed first on its own line; EXP and gold lines follow when
        // either a buff or an extra reward is active, and with nothing active the result stays
        // empty.
        if (app_gold)
        {
            text += (appGoldTime + (splitString + "Gold+{0}%\n").F((appGoldRate * 100)));
        }
        if (exp || ret_exp)
        {
            if (gold || ret_gold)
            {
                text += (expTime + retexpString + "EXP+{0}%\n".F(expRate * 100));
                text += (goldTime + retgoldString + "Gold+{0}%".F(Mathf.RoundToInt(goldRate * 100)));

            }
            else
            {
                text += (expTime + retexpString + "EXP+{0}%".F(expRate * 100));

            }
        }
        else if (gold || ret_gold)
        {
            text += (goldTime + retgoldString + "Gold+{0}%".F(Mathf.RoundToInt(goldRate * 100)));
        }
        else
        {
            if (!app_gold)
            {
                text = "";
            }
        }
        return text;
    }

    public static string GetRewardBuffNameString()
    {
        // Sums the same rates as GetRewardBuffString but returns them without remaining times or
        // wins prefixes, separated by spaces instead of newlines.
        string text = "";
        bool exp = false;
        bool gold = false;
        bool ret_exp = false;
        bool ret_gold = false;
        bool app_gold = false;
        int expRate = 0;
        float goldRate = 0;
        float appGoldRate = 0;

        if (Game.PlayerProxy.buffList != null)
        {
            for (int i = 0; i < Game.PlayerProxy.buffList.Length; i++)
            {
                if (Game.PlayerProxy.buffList[i].buff_id == 880002)
                {
                    exp = false;
                    int time = Game.PlayerProxy.buffList[i].time_limit - TimeUtil.GetNowTimeStamp();
                    if (time > 0)
                    {
                        exp = true;

                        expRate += 1;
                    }
                }
                else if (Game.PlayerProxy.buffList[i].buff_id == 880003)
                {
                    gold = false;
                    int time = Game.PlayerProxy.buffList[i].time_limit - TimeUtil.GetNowTimeStamp();
                    if (time > 0)
                    {
                        gold = true;

                        goldRate += 1;
                    }
                }
                else if (Game.PlayerProxy.buffList[i].buff_id == 990001)
                {
                    app_gold = false;
                    int time = Game.PlayerProxy.buffList[i].time_limit - TimeUtil.GetNowTimeStamp();
                    if (time > 0)
                    {
                        app_gold = true;
                        appGoldRate += 0.5f;
                    }
                }
                else if (Game.PlayerProxy.buffList[i].buff_id == 990002)
                {
                    gold = false;
                    int time = Game.PlayerProxy.buffList[i].time_limit - TimeUtil.GetNowTimeStamp();
                    if (time > 0)
                    {
                        gold = true;
                        goldRate += 0.5f;
                    }
                }
            }
        }
        if (toc_extra_reward != null && toc_extra_reward.rewards != null)
        {
            for (int i = 0; i < toc_extra_reward.rewards.Length; i++)
            {
                if (toc_extra_reward.rewards[i].reward_type == "add_coin")
                {
                    var t = toc_extra_reward.rewards[i].details;
                    ret_gold = true;
                    for (int j = 0; j < t.Length; j++)
                    {

                        goldRate += t[j].ratio;

                    }
                }
                else if (toc_extra_reward.rewards[i].reward_type == "add_exp")
                {
                    var t = toc_extra_reward.rewards[i].details;
                    ret_exp = true;
                    for (int j = 0; j < t.Length; j++)
                    {

                        expRate += t[j].ratio;

                    }
                }
            }

        }
        if (app_gold)
        {
            text += ("Gold+{0}%   ".F((appGoldRate * 100)));
        }
        if (exp || ret_exp)
        {
            if (gold || ret_gold)
            {
                text += ("EXP+{0}%".F((expRate * 100)));
                text += ("   Gold+{0}%".F(Mathf.RoundToInt(goldRate * 100)));

            }
            else
            {
                text += ("EXP+{0}%".F((expRate * 100)));

            }
        }
        else if (gold || ret_gold)
        {
            text += ("Gold+{0}%".F(Mathf.RoundToInt(goldRate * 100)));
        }
        else
        {
            if (!app_gold)
            {
                text = "";
            }
        }
        return text;
    }

    /// <summary>
    /// 商城购买记录
    /// </summary>
    /// <param name="tocData"></param>
    static void Toc_player_mall_record(toc_player_mall_record tocData)
    {
        // Replaces the whole record list with a copy of the message's records.
        list = new System.Collections.Generic.List<p_mall_record>(tocData.p_record);
    }

    public static string GetMoneyIconNameZN(EnumMoneyType type)
    {
        // Display names for eight money types; any other type gives an empty string.
        if (type == EnumMoneyType.COIN)
        {
            return "Gold";
        }
        if (type == EnumMoneyType.DIAMOND)
        {
            return "Diamond";
        }
        if (type == EnumMoneyType.HERO_SOUL)
        {
            return "Hero Fragment";
        }
        if (type == EnumMoneyType.SKIN_SOUL)
        {
            return "Skin Fragment";
        }
        if (type == EnumMoneyType.WEAPON_SKIN_SOUL)
        {
            return "Weapon Skin Fragment";
        }
        if (type == EnumMoneyType.VOUNCH)
        {
            return "Voucher";
        }
        if (type == EnumMoneyType.QUIZ)
        {
            return "Quiz Coin";
        }
        if (type == EnumMoneyType.SHAREDCOIN)
        {
            return "Share Coin";
        }
        return "";
    }

    public static void SetItemIcon(Image image, ConfigItemLine item, bool showExperienceCard = true)
    {
        // Hides an existing experience-card overlay first so reused images do not keep a stale
        // badge, then picks the icon: hero lines from the Role atlas, experience cards from their
        // target, everything else from the Icon atlas.
        Transform cardTrans = image.transform.Find("experienceCard");
        if (cardTrans != null)
        {
            ExtendFuncHelper.TrySetActive(cardTrans.gameObject, false);
        }
        if (item is ConfigItemHeroLine)
        {
            ExtendFuncHelper.SetSprite(image, ResourceManager.LoadSprite("Role", item.Icon), "");
            return;
        }
        if (item.SubType == ConfigItemLine.SUBTYPE_EXPERIENCE_CARD && item is ConfigItemOtherLine)
        {
            var otherCfg = item as ConfigItemOtherLine;
            // Field 0 of UseParam picks the target kind: "1" means a hero looked up in the hero
            // config, anything else an item resolved through GetItem; field 1 is the target id. An
            // unknown target is logged and the image keeps its sprite.
            string[] useParam = otherCfg.UseParam.Split(';');
            if (useParam[0] == "1")
            {
                ConfigHeroLine hero = ConfigManager.GetConfig<ConfigHero>().GetLine(int.Parse(useParam[1]));
                if (hero != null)
                {
                    ExtendFuncHelper.SetSprite(image, ResourceManager.LoadSprite("Role", hero.Icon), "");
                }
                else
                {
                    Logger.Error(string.Format("体验卡UseParam 配置错误:ID={0},UseParam={1}", otherCfg.ID, otherCfg.UseParam));
                }
            }
            else
            {
                ConfigItemLine target = GetItem(int.Parse(useParam[1]));
                if (target != null)
                {
                    ExtendFuncHelper.SetSprite(image, ResourceManager.LoadSprite("Icon", target.Icon), "");
                }
                else
                {
                    Logger.Error(string.Format("体验卡UseParam 配置错误:ID={0},UseParam={1}", otherCfg.ID, otherCfg.UseParam));
                }
            }
            if (showExperienceCard)
            {
                // The overlay sprite is "bag_pratice_" plus field 0; for kind "1" it sits at (-27,
                // 36) at full scale, for other kinds it is scaled to 0.8 and pinned to the
                // top-left corner.
                Image cardImage = GetOrCreateExperienceCardImage(image.transform);
                ExtendFuncHelper.TrySetActive(cardImage.gameObject, true);
                ExtendFuncHelper.SetSprite(cardImage, ResourceManager.LoadSprite("Icon", "bag_pratice_" + useParam[0]), "");
                cardImage.SetNativeSize();
                if (cardImage != null)
                {
                    if (useParam[0] == "1")
                    {
                        cardImage.transform.localScale = new Vector3(1f, 1f);
                        cardImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(-27f, 36f);
                        return;
                    }
                    cardImage.transform.localScale = new Vector3(0.8f, 0.8f);
                    cardImage.rectTransform.anchorMax = new Vector2(0f, 1f);
                    cardImage.rectTransform.anchorMin = new Vector2(0f, 1f);
                    cardImage.rectTransform.pivot = new Vector2(0f, 1f);
                    cardImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
                }
            }
        }
        else
        {
            ExtendFuncHelper.SetSprite(image, ResourceManager.LoadSprite("Icon", item.Icon), "");
        }
    }

    public static void SendFriendGift(long pid)
    {
        // Sends one unit from the first held gift stack; without one a tip is shown and nothing is
        // sent.
        p_item gift = GetDepotItem(FRIEND_GIFT_ID);
        if (gift == null)
        {
            TipsManager.Instance.showTips("Insufficient gifts");
            return;
        }
        NetLayer.Send(new tos_player_send_mail_gift2() { cnt = 1, to_pid = pid, uid = gift.uid });
    }

    static Image GetOrCreateExperienceCardImage(Transform parent)
    {
        // Reuses the child named "experienceCard" when present; otherwise creates it with a
        // RectTransform at (-27, 36) and an Image.
        Transform cardTrans = parent.Find("experienceCard");
        Image cardImage = null;
        if (cardTrans == null)
        {
            cardTrans = new GameObject("experienceCard").AddComponent<RectTransform>();
            cardTrans.SetParent(parent, false);
            cardTrans.GetComponent<RectTransform>().anchoredPosition = new Vector2(-27f, 36f);
            cardImage = cardTrans.gameObject.AddComponent<Image>();
        }
        else
        {
            cardImage = cardTrans.GetComponent<Image>();
        }
        return cardImage;
    }

    /// <summary>
    /// 已有永久道具时自动转换的通知
    /// </summary>
    static void Toc_player_hero_auto_convert(toc_player_hero_auto_convert data)
    {
        // Tips are suppressed while the lottery panel is open. Only the first entry of item_list
        // is reported. Hero conversions also add the item id to sendedGiftbag so the giftbag
        // reward display omits it; hero skins and weapon skins only show their tips.
        ConfigItemLine itemCfg = GetItem(data.item_id);
        bool showTips = !UIManager.IsOpen<PanelLottery>();
        if (itemCfg is ConfigItemHeroLine)
        {
            var heroCfg = itemCfg as ConfigItemHeroLine;
            ConfigItemLine convertCfg = GetItem(data.item_list[0].item_id);
            if (showTips)
            {
                string tips = string.Format("You already have permanent <color=cyan>{0}</color>. Automatically convert to <color=yellow>{1}X{2}</color>", heroCfg.DispName, convertCfg.DispName, data.item_list[0].item_cnt);
                TipsManager.Instance.showTips(tips);
            }
            if (!sendedGiftbag.Contains(data.item_id))
            {
                sendedGiftbag.Add(data.item_id);
            }
            return;
        }
        if (itemCfg is ConfigItemHeroSkinLine)
        {
            var skinCfg = itemCfg as ConfigItemHeroSkinLine;
            ConfigItemLine convertCfg = GetItem(data.item_list[0].item_id);
            if (showTips)
            {
                string tips = string.Format("You’ve already own permanent skin <color=cyan>{0}</color>. The item is automatically converted to <color=yellow>{1}X{2}</color>", skinCfg.DispName, convertCfg.DispName, data.item_list[0].item_cnt);
                TipsManager.Instance.showTips(tips);
            }
        }
        if (itemCfg is ConfigItemWeaponSkinLine)
        {
            var weaponCfg = itemCfg as ConfigItemWeaponSkinLine;
            ConfigItemLine convertCfg = GetItem(data.item_list[0].item_id);
            if (showTips)
            {
                string tips = string.Format("You’ve already own permanent weapon <color=cyan>{0}</color>. The item is automatically converted to <color=yellow>{1}X{2}</color>", weaponCfg.DispName, convertCfg.DispName, data.item_list[0].item_cnt);
                TipsManager.Instance.showTips(tips);
            }
        }
    }

    public static void ItemGetWayGoTo(ConfigItemLine data)
    {
        // A Goto containing "mall" opens that mall tab with "mall" removed, so "mallWEAPON" passes
        // "WEAPON"; "FirstPay" opens the first-pay panel; empty or other values do nothing.
        if (data == null || string.IsNullOrEmpty(data.Goto))
        {
            return;
        }
        if (data.Goto.Contains("mall"))
        {
            UIManager.GetPanel<PanelMall>().tabClick(data.Goto.Replace("mall", ""));
            return;
        }
        if (data.Goto == "FirstPay")
        {
            UIManager.PopPanel<PanelFirstPay>();
        }
    }
}
