/*
 * Lists every hero skin as a mall card that the player can filter and order. InitUI pairs each
 * skin config line with its hero line and its mall line of category 11 (null when not sold) into
 * Skinlist. SortAndFilterSkins copies that list, drops permanently owned skins when showHas is
 * false, keeps only the chosen hero type, and groups the rest via Sort. The owned toggle and the
 * type tabs both go through SortAndFilterSkins using the shared showHas and typemode fields.
 * InitUI rebuilds everything on Init, OnShow and the purchase message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelMallSkin : BasePanel
{
    private DataGrid m_heros;

    private ConfigHeroLine[] heros;
    private List<HeroMallData> Skinlist;
    private DataGrid herotabs;
    /// <summary>
    /// True shows permanently owned skins; the toggle is drawn as the opposite, so a checked toggle
    /// hides them.
    /// </summary>
    private bool showHas;
    private Toggle showunhas;
    /// <summary>
    /// Last chosen type tab, reused when the owned toggle is clicked.
    /// </summary>
    private string typemode = "All";
    public PanelMallSkin()
    {
        SetPanelPrefabPath("mallbg/mallpanelgroup/SkinPanel");
        AddPreLoadRes("UI/Mall/ItemHeroOrSkin", EResType.UI);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
    }

    public override void Init()
    {
        m_heros = m_tran.Find("HeroCardGrid/content").gameObject.AddComponent<DataGrid>();
        m_heros.SetItemRender(ResourceManager.LoadUIRef("UI/Mall/ItemHeroOrSkin"), typeof(ItemMallSkinRenderOrHero));
        herotabs = m_tran.Find("HeroTab/content").gameObject.AddComponent<DataGrid>();
        herotabs.SetItemRender(m_tran.Find("HeroTab/content/tabItem").gameObject, typeof(ItemHeroTab));
        showunhas = m_tran.Find("HeroTab/ToggleHas").GetComponent<Toggle>();
        showunhas.isOn = !showHas;
        InitUI();
    }

    private void SelectTab(object renderdata)
    {
        // Tab data is the tab's label string, such as "Attack", used directly as the type filter.
        typemode = renderdata.ToString();
        SortAndFilterSkins(showHas, renderdata.ToString());
    }

    public void InitUI()
    {
        herotabs.Data = new[] { "All", "Attack", "Defense", "Support" };

        Skinlist = new List<HeroMallData>();
        heros = ConfigManager.GetConfig<ConfigHero>().m_dataArr;

        List<ConfigItemHeroSkinLine> list = ConfigItemHeroSkin.GetHeroSkinListAll();
        foreach (var hs in list)
        {
            Skinlist.Add(new HeroMallData() { herodata = ConfigManager.GetConfig<ConfigHero>().GetLine(hs.HeroId),
                                              malldata = ConfigManager.GetConfig<ConfigMall>().GetMallLine(hs.ID, 11), item = hs });
        }

        m_heros.Data = Skinlist.ToArray();

        // No type is passed, so the type filter is skipped here even when typemode holds an
        // earlier tab.
        SortAndFilterSkins(showHas);
    }

    public void SortAndFilterSkins(bool showHas , string type = "")
    {
        List<HeroMallData> herolist = new List<HeroMallData>();
        // Works on a copy, so Skinlist keeps every skin for the next filter.
        for (int i = 0; i < Skinlist.Count; i++)
        {
            herolist.Add(Skinlist[i]);
        }

        if (!showHas)
        {
            for (int i = 0; i < herolist.Count; i++)
            {

                p_item item = ItemDataManager.GetDepotItem(herolist[i].item.ID);
                if (item != null)
                {
                    // Only a depot item with time_limit 0 counts as owned; time-limited copies
                    // stay listed.
                    if (item.time_limit == 0)
                    {
                        herolist.RemoveAt(i);
                        // Stepping back rechecks the element that shifted into slot i.
                        i--;
                    }
                }
            }
        }

        // "All" and the empty default both skip this filter; otherwise the hero's TypeDes must
        // contain the tab text.
        if (type != "All" && type!="")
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
        m_heros.Data = Sort(herolist).ToArray();
    }

    /// <summary>
    /// Puts entries with mall data first, ordered by NormalIndex, then entries without mall data,
    /// ordered by item ID; SkinMallComparer only ever sees non-null malldata.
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
    /// Splits the list into four groups and joins them as new, discounted, the rest, then owned,
    /// removing grouped entries from the passed list. Checks run owned, new, discount, so an owned
    /// skin that is also new lands in the owned group, and a new discounted one in the new group.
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
    /// True when any discount entry is inside its window with time left.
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

    public class SkinMallComparer : IComparer<HeroMallData>
    {
        public int Compare(HeroMallData data1,HeroMallData data2)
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

    public override void InitEvent()
    {
        herotabs.onItemSelected += SelectTab;
        UGUIClickHandler.Get(showunhas.gameObject).AddClick((go, d) =>
        {
            showHas = !showHas;
            SortAndFilterSkins(showHas, typemode);
        });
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

    /// <summary>
    /// Returns -1 outside the discount window, otherwise the days left rounded up; 0 exactly at the
    /// end, which CheckDiscount treats as no discount.
    /// </summary>
    private int CheckDiscountInTime(MallDiscountData data)
    {
        DateTime starttime = TimeUtil.GetTime((int)data.startTime);
        DateTime endtime = TimeUtil.GetTime((int)data.endTime);
        if (TimeUtil.GetNowTime() < starttime || TimeUtil.GetNowTime() > endtime)
            return -1;
        return (int)Math.Ceiling((endtime - TimeUtil.GetNowTime()).TotalDays);
    }

    private void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        // Rebuilds the list from config and depot state on a purchase message; the message content
        // is not read.
        InitUI();
    }

}
