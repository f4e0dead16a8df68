/*
 * Formats rune stat text and answers questions about rune pages, reading rune and recommendation
 * config through ConfigManager and the page list in ItemDataManager.m_rune_page. Page numbers are
 * 1-based throughout, so page n is read from element n-1. A private hero-to-page map records which
 * page each hero uses and defaults to page 1. The Toc_ handlers refill that map and the page list
 * from server messages and then dispatch UI events. Query methods such as GetRunePageIndexState
 * read those structures, so they reflect whatever the last handler stored.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// 符文数据管理类
/// </summary>
public class RuneDataManager {


    /// <summary>
    /// The LIMIT_TYPE values are distinct powers of two, so a rune's BelongsRule can combine
    /// several categories as bit flags. GetRuneByTypeAndLevel tests them with a bitwise AND.
    /// </summary>
    public const int LIMIT_TYPE_ATTACK = 1;  //攻击

    public const int LIMIT_TYPE_LIFE = 2;  //生存
    public const int LIMIT_TYPE_DEF = 4;  //防御
    public const int LIMIT_TYPE_GONGNENG = 8;  //功能
    public const int LIMIT_TYPE_XIXUE = 16;  //吸血
    public const int LIMIT_TYPE_GONGSU = 32;  //攻速
    public const int LIMIT_TYPE_BAOJI = 64;  //暴击
    public const int LIMIT_TYPE_CHUANTOU = 128;  //穿透


    /// <summary>
    /// Indexed by the type argument of GetRuneByTypeAndLevel. Index 0 is 1023, whose set bits
    /// include every LIMIT_TYPE flag, so it matches a line carrying any of them. Indexes 1 to 8 are
    /// single flags: type 2 gives LIMIT_TYPE_LIFE (2), and a line with BelongsRule 6 matches
    /// because 6 &amp; 2 = 2.
    /// </summary>
    public static int[] TYPE_ARR = new int[]{
        1023,
        LIMIT_TYPE_ATTACK,
        LIMIT_TYPE_LIFE,
        LIMIT_TYPE_DEF,
        LIMIT_TYPE_GONGNENG,
        LIMIT_TYPE_XIXUE,
        LIMIT_TYPE_GONGSU,
        LIMIT_TYPE_BAOJI,
        LIMIT_TYPE_CHUANTOU,
    };

    public static string[] CONST_COLOR = new string[] { "blue","red","green" };


    //金币开启的插槽位置
    public static List<int> GoldOpenIndex = new List<int>();
    /// <summary>
    /// 不在符文勾选机制里的符文
    /// </summary>
    public static List<int> UnSelectRuneIds = new List<int>();


    /// <summary>
    /// 出售符文ID的列表
    /// </summary>
    public static List<int> SellIDs=new List<int>();



    /// <summary>
    /// 获得符文属性
    /// </summary>
    /// <param name="runeID"></param>
    /// <returns></returns>
    public static string GerRuneAttr(int runeID)
    {
        // Builds one line per stat of a single rune config, in this fixed order, and skips stats
        // that are zero or negative. Values are fractions shown as percentages with one decimal,
        // so MoveSpeedPro 0.05 prints "+5.0%". A rune with no positive stat gives an empty string.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        ConfigItemRuneLine config = ConfigManager.GetConfig<ConfigItemRune>().GetLine(runeID);
        if (config.MoveSpeedPro > 0)
        {
            sb.Append(string.Format("Movement Speed <color=#00ff00>+{0}%</color>\n", (config.MoveSpeedPro * 100).ToString("F1")));
        }
        if (config.FireCDCut > 0)
        {
            sb.Append(string.Format("Attack Speed <color=#00ff00>+{0}%</color>\n", (config.FireCDCut * 100).ToString("F1")));
        }
        if (config.HeadDamagePro > 0)
        {
            sb.Append(string.Format("Head Damage <color=#00ff00>+{0}%</color>\n", (config.HeadDamagePro * 100).ToString("F1")));
        }
        if (config.BaseDamagePro > 0)
        {
            sb.Append(string.Format("Attack Damage <color=#00ff00>+{0}%</color>\n", (config.BaseDamagePro * 100).ToString("F1")));
        }
        if (config.SkillDamagePro > 0)
        {
            sb.Append(string.Format("Ability Damage <color=#00ff00>+{0}%</color>\n", (config.SkillDamagePro * 100).ToString("F1")));
        }
        if (config.BaseDamageCut > 0)
        {
            sb.Append(string.Format("Damage Negation <color=#00ff00>+{0}%</color>\n", (config.BaseDamageCut * 100).ToString("F1")));
        }
        if(config.CureRecvPromote > 0)
        {
            sb.Append(string.Format("Received healing <color=#00ff00>+{0}%</color>\n", (config.CureRecvPromote * 100).ToString("F1")));
        }
        if (config.VampireRate > 0)
        {
            sb.Append(string.Format("HP Absorption <color=#00ff00>+{0}%</color>\n", (config.VampireRate*100).ToString("F1")));
        }
        if (config.MaxHPPro > 0)
        {
            sb.Append(string.Format("Max HP <color=#00ff00>+{0}%</color>\n", (config.MaxHPPro*100).ToString("F1")));
        }
        if (config.StabilityPro > 0)
        {
            sb.Append(string.Format("Weapon Stability <color=#00ff00>+{0}%</color>\n", (config.StabilityPro * 100).ToString("F1")));
        }
        if (config.SkillCDCut > 0)
        {
            sb.Append(string.Format("Ability Cooldown <color=#00ff00>+{0}%</color>\n", (config.SkillCDCut*100).ToString("F1")));
        }
        if (config.AddPowerSpeed > 0)
        {
            sb.Append(string.Format("Charge Speed <color=#00ff00>+{0}%</color>\n",(config.AddPowerSpeed*100).ToString("F1")));
        }
        if (config.ReloadTimeCut>0)
        {
            sb.Append(string.Format("Reload Speed <color=#00ff00>+{0}%</color>\n",(config.ReloadTimeCut*100).ToString("F1")));
        }
        return sb.ToString();
    }

    /// <summary>
    /// 获得配装界面符文总星的数量
    /// </summary>
    /// <param name="pageID"></param>
    /// <returns></returns>
    public static int GetPageAllRuneLevelCount(int pageID)
    {
        // Sums RareType over the runes equipped on a 1-based page, counting only runes whose uid
        // is still found by GetDepotItemByUid. For example, runes with RareType 2, 3 and 1 give 6.
        // A null page or an empty rune_list gives 0.
        int count = 0;
        // The null check only covers a null element; a pageID of 0 or past the list's count makes
        // the indexer throw before it is reached.
        p_rune_page page = ItemDataManager.m_rune_page[pageID - 1];
        if (page == null)
        {
            return 0;
        }
        if (page.rune_list.Length == 0)
        {
            return 0;
        }
        foreach(p_rune rune in page.rune_list)
        {
            p_item item = ItemDataManager.GetDepotItemByUid(rune.uid);
            if (item != null)
            {
                ConfigItemRuneLine config = ConfigManager.GetConfig<ConfigItemRune>().GetLine(item.item_id);
                count += config.RareType;
            }
        }
        return count;
    }


    /// <summary>
    /// 获取当前页的ALL属性
    /// </summary>
    /// <param name="pageID"></param>
    /// <returns></returns>
    public static string GetPageRuneAttr(int pageID, string str = "")
    {
        // Totals each stat over every equipped rune on the page and hands the totals to
        // GetRuneAttrInfo. A null page or an empty rune list returns a fixed message instead of
        // stat lines, and runes whose uid is not in the depot add nothing.
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        p_rune_page page = ItemDataManager.m_rune_page[pageID - 1];
        if(page == null)
        {
            return "Unavailable chip page";
        }
        if(page.rune_list.Length == 0)
        {
            return "No equipped chip";
        }
        // Keys are the config field names and must match the case labels in GetRuneAttrInfo, or
        // the stat is dropped from the text. A key is created only on the first positive value, so
        // two runes with MoveSpeedPro 0.03 and 0.02 store 0.05, which prints as "+5.0%".
        Dictionary<string, float> dic = new Dictionary<string, float>();
        foreach(p_rune rune in page.rune_list)
        {
            p_item item = ItemDataManager.GetDepotItemByUid(rune.uid);
            if(item != null)
            {
                ConfigItemRuneLine config = ConfigManager.GetConfig<ConfigItemRune>().GetLine(item.item_id);
                if(config.MoveSpeedPro > 0)
                {
                    if(dic.ContainsKey("MoveSpeedPro"))
                    {
                        dic["MoveSpeedPro"] += config.MoveSpeedPro;
                    }
                    else
                    {
                        dic.Add("MoveSpeedPro", config.MoveSpeedPro);
                    }
                }
                if (config.FireCDCut > 0)
                {
                    if (dic.ContainsKey("FireCDCut"))
                    {
                        dic["FireCDCut"] += config.FireCDCut;
                    }
                    else
                    {
                        dic.Add("FireCDCut", config.FireCDCut);
                    }
                }
                if (config.HeadDamagePro > 0)
                {
                    if (dic.ContainsKey("HeadDamagePro"))
                    {
                        dic["HeadDamagePro"] += config.HeadDamagePro;
                    }
                    else
                    {
                        dic.Add("HeadDamagePro", config.HeadDamagePro);
                    }
                }
                if (config.BaseDamagePro > 0)
                {
                    if (dic.ContainsKey("BaseDamagePro"))
                    {
                        dic["BaseDamagePro"] += config.BaseDamagePro;
                    }
                    else
                    {
                        dic.Add("BaseDamagePro", config.BaseDamagePro);
                    }
                }
                if (config.SkillDamagePro > 0)
                {
                    if (dic.ContainsKey("SkillDamagePro"))
                    {
                        dic["SkillDamagePro"] += config.SkillDamagePro;
                    }
                    else
                    {
                        dic.Add("SkillDamagePro", config.SkillDamagePro);
                    }
                }
                if (config.BaseDamageCut > 0)
                {
                    if (dic.ContainsKey("BaseDamageCut"))
                    {
                        dic["BaseDamageCut"] += config.BaseDamageCut;
                    }
                    else
                    {
                        dic.Add("BaseDamageCut", config.BaseDamageCut);
                    }
                }

                if (config.CureRecvPromote > 0)
                {
                    if (dic.ContainsKey("CureRecvPromote"))
                    {
                        dic["CureRecvPromote"] += config.CureRecvPromote;
                    }
                    else
                    {
                        dic.Add("CureRecvPromote", config.CureRecvPromote);
                    }
                }
                if (config.VampireRate > 0)
                {
                    if (dic.ContainsKey("VampireRate"))
                    {
                        dic["VampireRate"] += config.VampireRate;
                    }
                    else
                    {
                        dic.Add("VampireRate", config.VampireRate);
                    }
                }
                if (config.MaxHPPro > 0)
                {
                    if (dic.ContainsKey("MaxHPPro"))
                    {
                        dic["MaxHPPro"] += config.MaxHPPro;
                    }
                    else
                    {
                        dic.Add("MaxHPPro", config.MaxHPPro);
                    }
                }
                if (config.StabilityPro > 0)
                {
                    if (dic.ContainsKey("StabilityPro"))
                    {
                        dic["StabilityPro"] += config.StabilityPro;
                    }
                    else
                    {
                        dic.Add("StabilityPro", config.StabilityPro);
                    }
                }
                if (config.SkillCDCut > 0)
                {
                    if (dic.ContainsKey("SkillCDCut"))
                    {
                        dic["SkillCDCut"] += config.SkillCDCut;
                    }
                    else
                    {
                        dic.Add("SkillCDCut", config.SkillCDCut);
                    }
                }
                if (config.AddPowerSpeed > 0)
                {
                    if (dic.ContainsKey("AddPowerSpeed"))
                    {
                        dic["AddPowerSpeed"] += config.AddPowerSpeed;
                    }
                    else
                    {
                        dic.Add("AddPowerSpeed", config.AddPowerSpeed);
                    }
                }
                if (config.ReloadTimeCut > 0)
                {
                    if (dic.ContainsKey("ReloadTimeCut"))
                    {
                        dic["ReloadTimeCut"] += config.ReloadTimeCut;
                    }
                    else
                    {
                        dic.Add("ReloadTimeCut", config.ReloadTimeCut);
                    }
                }
            }
        }
        // str is passed through unchanged and ends up in front of the "+" on every line.
        return GetRuneAttrInfo(dic, str);
    }

    public static string GetRuneAttrInfo(Dictionary<string,float> dic, string str = "")
    {
        // Turns stat totals into text. Line order follows the dictionary's enumeration, not the
        // fixed stat order used by GerRuneAttr. A key with no matching case is skipped silently.
        // With str "x" and value 0.125, the MoveSpeedPro line reads "Movement Speed x+12.5%". An
        // empty dictionary gives an empty string.
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        foreach(var kv in dic)
        {
            switch (kv.Key)
            {
                case "MoveSpeedPro":
                    result.Append(string.Format("Movement Speed <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value*100).ToString("F1")));
                    break;
                case "FireCDCut":
                    result.Append(string.Format("Attack Speed <color=#00ff00>{0}+{1}%</color>\n",str, (kv.Value * 100).ToString("F1")));
                    break;
                case "HeadDamagePro":
                    result.Append(string.Format("Head Damage <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value * 100).ToString("F1")));
                    break;
                case "BaseDamagePro":
                    result.Append(string.Format("Attack Damage <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value * 100).ToString("F1")));
                    break;
                case "SkillDamagePro":
                    result.Append(string.Format("Ability Damage <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value * 100).ToString("F1")));
                    break;
                case "BaseDamageCut":
                    result.Append(string.Format("Damage Negation <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value * 100).ToString("F1")));
                    break;
                case "CureRecvPromote":
                    result.Append(string.Format("Received healing <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value * 100).ToString("F1")));
                    break;
                case "VampireRate":
                    result.Append(string.Format("HP Absorption <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value * 100).ToString("F1")));
                    break;
                case "MaxHPPro":
                    result.Append(string.Format("Max HP <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value * 100).ToString("F1")));
                    break;
                case "StabilityPro":
                    result.Append(string.Format("Weapon Stability <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value * 100).ToString("F1")));
                    break;
                case "SkillCDCut":
                    result.Append(string.Format("Ability Cooldown <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value * 100).ToString("F1")));
                    break;
                case "AddPowerSpeed":
                    result.Append(string.Format("Charge Speed <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value * 100).ToString("F1")));
                    break;
                case "ReloadTimeCut":
                    result.Append(string.Format("Reload Speed <color=#00ff00>{0}+{1}%</color>\n", str, (kv.Value * 100).ToString("F1")));
                    break;

            }
        }
        return result.ToString();
    }

    public static bool isBatchSellUnSelect(int id)
    {
       // Returns true only for ids placed in UnSelectRuneIds; while that list is empty, every id
       // gives false.
       return UnSelectRuneIds.Contains(id);
    }

    /// <summary>
    /// 根据类型和星级查找配置
    /// </summary>
    /// <param name="type"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static ConfigItemRuneLine[] GetRuneByTypeAndLevel(int type,int level)
    {
        // Scans every rune config line and keeps those whose BelongsRule shares a bit with
        // TYPE_ARR[type] and whose RareType equals level exactly. A type outside 0 to 8 throws an
        // index error. No match gives an empty array.
        ConfigItemRuneLine[] lines = ConfigManager.GetConfig<ConfigItemRune>().m_dataArr;
        List<ConfigItemRuneLine> temp = new List<ConfigItemRuneLine>();
        foreach(ConfigItemRuneLine line in lines)
        {
            if((line.BelongsRule & TYPE_ARR[type])>0 && line.RareType == level)
            {
                temp.Add(line);
            }
        }
        return temp.ToArray();

    }
    /// <summary>
    /// 根据英雄ID和页数获取符文的推荐配置
    /// </summary>
    /// <param name="heroID"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static ConfigItemRuneLine[] GetRecommendRuneByHeroIdAndLevel(int heroID,int level)
    {
        // level is 1-based into the hero's RuneRecommend array. Each entry is a '#'-separated list
        // of rune ids, so "101#205" yields the config lines for 101 and then 205, with order and
        // duplicates kept. int.Parse throws on any piece that is not a number, including the
        // single empty piece from an empty entry.
        ConfigRuneRecommendLine line = ConfigManager.GetConfig<ConfigRuneRecommend>().GetLine(heroID);
        List<ConfigItemRuneLine> temp = new List<ConfigItemRuneLine>();
        string[] s = line.RuneRecommend[level - 1].Split('#');
        foreach(string s1 in s)
        {
            ConfigItemRuneLine config = ConfigManager.GetConfig<ConfigItemRune>().GetLine(int.Parse(s1));
            temp.Add(config);
        }
        return temp.ToArray();

    }

    /// <summary>
    /// 根据页数和位置获取已经装配在页面的符文
    /// </summary>
    /// <param name="page"></param>
    /// <param name="index"></param>
    public static ConfigItemRuneLine GetItemRuneByEquipIndex(int page,int index)
    {
        // Returns the config of the first rune whose idx equals index and whose item is still in
        // the depot. If that rune's item is missing, the loop keeps looking at later runes with
        // the same idx. Returns null when no slot matches or the page is null or empty.
        p_rune_page page1 = ItemDataManager.m_rune_page[page - 1];
        if(page1 == null)
        {
            return null;
        }
        if(page1.rune_list.Length == 0)
        {
            return null;
        }
        foreach(p_rune rune in page1.rune_list)
        {
            if(rune.idx == index)
            {
                p_item item = ItemDataManager.GetDepotItemByUid(rune.uid);
                if (item != null)
                {
                    ConfigItemRuneLine config = ConfigManager.GetConfig<ConfigItemRune>().GetLine(item.item_id);
                    return config;
                }
            }
        }
        return null;
    }
    #region 英雄符文页管理


    //英雄id - 所在哪一页
    private static Dictionary<int, int> heroRunePageDict = new Dictionary<int, int>();


    /// <summary>
    /// 返回当前英雄使用的是哪一页符文
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public static int GetHeroRuneInfoById(int heroId)
    {
        // Gives a 1-based page number, defaulting to 1 for heroes with no entry. That matches the
        // page GetHeroRuneInfo returns.
        if (heroRunePageDict.ContainsKey(heroId))
            return heroRunePageDict[heroId];
        return 1;
    }

    /// <summary>
    /// 获取英雄当前的符文配置
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public static p_rune_page GetHeroRuneInfo(int heroId)
    {
        // Uses the same mapping but returns the page object; the stored 1-based number is shifted
        // by one, and a hero with no entry gets element 0, page 1.
        if (heroRunePageDict.ContainsKey(heroId))
            return ItemDataManager.m_rune_page[heroRunePageDict[heroId]-1];
        return ItemDataManager.m_rune_page[0];
    }

    /// <summary>
    /// Inserts or overwrites the local entry only. Unlike Toc_player_hero_bind_rune, it dispatches
    /// no UI event, so open views are not told of the change.
    /// </summary>
    public static void UpdateHeroRuneInfoByID(int heroId,int page)
    {
        if (heroRunePageDict.ContainsKey(heroId))
            heroRunePageDict[heroId] = page;
        else
            heroRunePageDict.Add(heroId,page);
            
    }



    static void Toc_player_hero_rune_page(toc_player_hero_rune_page toc)
    {
        // Clearing first makes the message the full mapping: a hero not in toc.list falls back to
        // page 1. If the list names a hero twice, the later entry wins.
        heroRunePageDict.Clear();
        foreach (p_hero_rune_page d in toc.list)
        {
            if (heroRunePageDict.ContainsKey(d.hero))
                heroRunePageDict[d.hero] = d.page;
            else
                heroRunePageDict.Add(d.hero, d.page);
        }
    }

    static void Toc_player_hero_bind_rune(toc_player_hero_bind_rune toc)
    {
        // The map is updated before the dispatch, so listeners of "ui_hero_select_rune_page" that
        // call GetHeroRuneInfoById already see the new page, which is also passed as the event
        // argument.
        if (heroRunePageDict.ContainsKey(toc.hero))
            heroRunePageDict[toc.hero] = toc.page;
        else
            heroRunePageDict.Add(toc.hero, toc.page);

        GameDispatcher.Dispatch<int>("ui_hero_select_rune_page", toc.page);
    }

    static void Toc_player_rune_update(toc_player_rune_update toc)
    {
        // Replaces the whole page list with the server's pages. Because page n is read from
        // element n-1 everywhere, the order of toc.rune_pages sets the page numbering. The refresh
        // event fires only after the list is rebuilt.
        ItemDataManager.m_rune_page.Clear();
        ItemDataManager.m_rune_page.AddRange(toc.rune_pages);

        GameDispatcher.Dispatch("ui_rune_equipview_refresh");
    }


    public static void AddRunePage(int pageID)
    {

    }

    /// <summary>
    /// 判断某个符文是否已经装配 装配数量
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public static int RuneEquipNumByUid(int uid)
    {
        // Returns the highest count on any single page, not the total across pages. If a uid fills
        // two slots on page 1 and one on page 2, the result is 2. With no pages, or no matching
        // slot, it is 0.
        int num = 0;
        foreach (p_rune_page page in ItemDataManager.m_rune_page)
        {
            int subnum = 0;
            foreach (p_rune rune in page.rune_list)
            {
                if (rune.uid == uid)
                {
                    subnum++;
                }
            }
            num = Mathf.Max(num, subnum);
        }
        return num;
    }

    /// <summary>
    /// 判断该页拥有的数量
    /// </summary>
    /// <param name="pageid"></param>
    /// <param name="uid"></param>
    /// <returns></returns>
    public static int RuneEquipNumInPage(int pageid, int uid)
    {
        // Counts every slot on the 1-based page that holds this uid, so the same rune placed in
        // three slots gives 3.
        p_rune_page page = ItemDataManager.m_rune_page[pageid - 1];
        int num = 0;
        foreach (p_rune rune in page.rune_list)
        {
            if (rune.uid == uid)
            {
                num++;
            }
        }
        return num;

    }

    /// <summary>
    /// 返回符文页插槽当前的状态
    /// </summary>
    /// <param name="pageid"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static RuneState GetRunePageIndexState(int pageid, int index)
    {
        // Player level acts as the number of freely open slots. With level 5, indexes 1 to 5, and
        // any index in GoldOpenIndex, report EQUIP if a rune on this page has that idx and EMPTY
        // otherwise. Indexes 6 and 7 report NEED_BUY. Index 8 and beyond report LOCK.
        p_rune_page page = ItemDataManager.m_rune_page[pageid - 1];

        int openIndex = PlayerSystem.roleData.level;
        if (index <= openIndex || GoldOpenIndex.Contains(index))
        {
            foreach (p_rune rune in page.rune_list)
            {
                if (rune.idx == index)
                {

                    return RuneState.EQUIP;
                }
            }
            return RuneState.EMPTY;

        }
        else if (index == openIndex + 1 || index == openIndex + 2)
        {
            if (GoldOpenIndex.Contains(index))
            {
                return RuneState.EMPTY;
            }
            else
            {
                return RuneState.NEED_BUY;
            }
        }
        else
        {
            // Only the two indexes just past the player's level can be bought; anything further
            // stays locked until the level rises.
            return RuneState.LOCK;
        }
    }


    #endregion

}
