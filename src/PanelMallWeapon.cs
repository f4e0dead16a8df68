/*
 * Lists every weapon skin as a mall card that the player can filter and order. InitUI pairs each
 * weapon skin line with the hero found by its HeroID and its mall line of category 12 (null when
 * not sold). SortAndFilterSkins narrows that list by ownership and hero type, and Sort groups it
 * into new, discounted, other and owned entries. The toggle and type tabs share the showHas and
 * typemode fields. InitUI reruns on Init, OnShow and the purchase message, each time without a
 * type filter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelMallWeapon : BasePanel
{
    private DataGrid m_weapons;

    private ConfigHeroLine[] heros;
    private List<HeroMallData> Weaponlist;
    private DataGrid herotabs;
    /// <summary>
    /// True shows permanently owned weapon skins; the toggle displays the opposite, so checked
    /// means hidden.
    /// </summary>
    private bool showHas;
    private Toggle showunhas;
    /// <summary>
    /// Last chosen type tab, reused by the owned toggle handler.
    /// </summary>
    private string typemode = "All";
    public PanelMallWeapon()
    {
        SetPanelPrefabPath("mallbg/mallpanelgroup/WeaponPanel");
        AddPreLoadRes("UI/Mall/ItemMallWeapon", EResType.UI);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("UI/Mall/ItemHeroOrSkin", EResType.UI);
    }

    public override void Init()
    {
        m_weapons = m_tran.Find("WeaponGrid/content").gameObject.AddComponent<DataGrid>();
        // Cards use the ItemHeroOrSkin template preloaded in the constructor, not a
        // weapon-specific renderer.
        m_weapons.SetItemRender(ResourceManager.LoadUIRef("UI/Mall/ItemHeroOrSkin"), typeof(ItemMallSkinRenderOrHero));
        herotabs = m_tran.Find("HeroTab/content").gameObject.AddComponent<DataGrid>();
        herotabs.SetItemRender(m_tran.Find("HeroTab/content/tabItem").gameObject, typeof(ItemHeroTab));
        showunhas = m_tran.Find("HeroTab/ToggleHas").GetComponent<Toggle>();
        showunhas.isOn = !showHas;
        InitUI();
    }

    public void InitUI()
    {
        herotabs.Data = new[] { "All", "Attack", "Defense", "Support" };

        Weaponlist = new List<HeroMallData>();
        heros = ConfigManager.GetConfig<ConfigHero>().m_dataArr;

        List<ConfigItemWeaponSkinLine> list = ConfigItemWeaponSkin.GetHeroSkinListAll();
        foreach (var hs in list)
        {
            Weaponlist.Add(new HeroMallData() { herodata = ConfigManager.GetConfig<ConfigHero>().GetLine(hs.HeroID),
                                                malldata = ConfigManager.GetConfig<ConfigMall>().GetMallLine(hs.ID, 12), item = hs });
        }

        m_weapons.Data = Weaponlist.ToArray();

        // No type is passed, so every hero type is shown after a rebuild even when typemode holds
        // an earlier tab.
        SortAndFilterSkins(showHas);
    }

    public void SortAndFilterSkins(bool showHas, string type = "")
    {
        List<HeroMallData> herolist = new List<HeroMallData>();
        // Copies Weaponlist so that filtering never shrinks the master list.
        for (int i = 0; i < Weaponlist.Count; i++)
        {
            herolist.Add(Weaponlist[i]);
        }

        if (!showHas)
        {
            for (int i = 0; i < herolist.Count; i++)
            {

                p_item item = ItemDataManager.GetDepotItem(herolist[i].item.ID);
                if (item != null)
                {
                    // A depot item with time_limit 0 counts as owned and is hidden; time-limited
                    // ones remain.
                    if (item.time_limit == 0)
                    {
                        herolist.RemoveAt(i);
                        // Decrementing i rechecks the entry that moved into this slot after
                        // RemoveAt.
                        i--;
                    }
                }
            }
        }

        // Filters by substring of the hero's TypeDes; "All" and the empty default leave the list
        // unchanged.
        if (type != "All" && type != "")
        {
            for (int i = 0; i < herolist.Count; i++)
            {
                if (!herolist[i].herodata.TypeDes.Contains(type))
                {
                    herolist.RemoveAt(i);
                    i--;
                }


            }
        }
        m_weapons.Data = Sort(herolist).ToArray();
    }

    /// <summary>
    /// Entries sold in the mall come first, ordered by NormalIndex, then unsold ones, ordered by
    /// item ID, so SkinMallComparer never meets null malldata.
    /// </summary>
    private List<HeroMallData> SortMallList(List<HeroMallData> list)
    {
        List<HeroMallData> sortmall = new List<HeroMallData>();
        List<HeroMallData> nomalltemp = new List<HeroMallData>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].malldata == null)
            {
                nomalltemp.Add(list[i]);
                continue;
            }
            sortmall.Add(list[i]);
        }

        nomalltemp.Sort(new SkinItemComparer());
        sortmall.Sort(new SkinMallComparer());
        sortmall.AddRange(nomalltemp);
        return sortmall;
    }

    /// <summary>
    /// Buckets entries in priority order owned, new, discounted, other, then outputs new,
    /// discounted, other, owned, each sorted by SortMallList. An owned item that is also new or
    /// discounted therefore appears last.
    /// </summary>
    public List<HeroMallData> Sort(List<HeroMallData> list)
    {
        List<HeroMallData> newitemlist = new List<HeroMallData>();

        List<HeroMallData> discountlist = new List<HeroMallData>();
        List<HeroMallData> hassettle = new List<HeroMallData>();

        for (int i = 0; i < list.Count; i++)
        {
            if (CheckHasSkin(list[i]))
            {
                hassettle.Add(list[i]);
                list.RemoveAt(i);
                i--;
                continue;
            }
            else if (CheckIsNew(list[i]))
            {
                newitemlist.Add(list[i]);
                list.RemoveAt(i);
                i--;
                continue;
            }
            else if (CheckDiscount(list[i]))
            {
                discountlist.Add(list[i]);
                list.RemoveAt(i);
                i--;
                continue;
            }


            //首先归类/  new物品 。打折物品。

            //    然后排序。
        }
        newitemlist = SortMallList(newitemlist);
        discountlist = SortMallList(discountlist);
        list = SortMallList(list);
        hassettle = SortMallList(hassettle);

        newitemlist.AddRange(discountlist);
        newitemlist.AddRange(list);
        newitemlist.AddRange(hassettle);
        return newitemlist;
    }

    /// <summary>
    /// True if any discount entry is currently inside its window with a positive day count.
    /// </summary>
    private bool CheckDiscount(HeroMallData data)
    {
        if (data.malldata != null)
        {
            if (data.malldata.DiscountGroup.Length > 0)
            {
                for (int i = 0; i < data.malldata.DiscountGroup.Length; i++)
                {
                    if (CheckDiscountInTime(data.malldata.DiscountGroup[i]) > 0)
                        return true;
                }
            }
        }

        return false;
    }

    private bool CheckIsNew(HeroMallData data)
    {
        if (data.malldata != null)
        {
            if (data.malldata.IsNew)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same ownership rule as the filter: a depot item exists and its time_limit is 0.
    /// </summary>
    private bool CheckHasSkin(HeroMallData data)
    {
        p_item item = ItemDataManager.GetDepotItem(data.item.ID);
        if (item != null)
        {
            if (item.time_limit == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns -1 before the start or after the end, otherwise the remaining days rounded up, such
    /// as 0.3 days giving 1.
    /// </summary>
    private int CheckDiscountInTime(MallDiscountData data)
    {
        DateTime starttime = TimeUtil.GetTime((int)data.startTime);
        DateTime endtime = TimeUtil.GetTime((int)data.endTime);
        if (TimeUtil.GetNowTime() < starttime || TimeUtil.GetNowTime() > endtime)
            return -1;
        return (int)Math.Ceiling((endtime - TimeUtil.GetNowTime()).TotalDays);
    }

    public override void InitEvent()
    {
        herotabs.onItemSelected += SelectTab;
        UGUIClickHandler.Get(showunhas.gameObject).AddClick((go, d) =>
        {
            showHas = !showHas;
            SortAndFilterSkins(showHas, typemode);
        });
    }

    /// <summary>
    /// Remembers the tab label in typemode and refilters with it.
    /// </summary>
    private void SelectTab(object renderdata)
    {
        typemode = renderdata.ToString();
        SortAndFilterSkins(showHas, renderdata.ToString());
    }

    /// <summary>
    /// Orders by mall NormalIndex ascending; used only on entries with mall data.
    /// </summary>
    public class SkinMallComparer : IComparer<HeroMallData>
    {
        public int Compare(HeroMallData data1, HeroMallData data2)
        {
            return data1.malldata.NormalIndex.CompareTo(data2.malldata.NormalIndex);
        }
    }

    public class SkinItemComparer : IComparer<HeroMallData>
    {
        public int Compare(HeroMallData data1, HeroMallData data2)
        {
            return data1.item.ID.CompareTo(data2.item.ID);
        }
    }

    //当界面点击返回按钮
    public override void OnBack()
    {

    }

    //当界面销毁时调用
    public override void OnDestroy()
    {

    }

    //界面被隐藏时调用
    public override void OnHide()
    {

    }

    //决定界面的内容展示
    public override void OnShow()
    {
        InitUI();
    }

    public override void Update()
    {

    }

    private void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        // Rebuilds from config and depot state on a purchase message; the message content is not
        // read.
        InitUI();
    }
}
