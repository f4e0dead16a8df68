/*
 * Lists heroes for sale in the mall. InitUI builds one HeroMallData per hero config line marked
 * IsHero and pairs it with its mall line when one exists. SortAndFilterHeros then copies that
 * list, drops owned heroes when the owned filter is off, keeps only the chosen type and hands the
 * copy to Sort. Sort groups the heroes as new, discounted, others and owned, each group ordered by
 * mall NormalIndex and then by hero ID for heroes with no mall line. The type tabs and the owned
 * toggle re-run the filter, and showing the panel or a buy reply rebuilds the whole list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Pairs a hero config line with its mall line; malldata is null for heroes with no mall entry, and
/// the sorting code handles that case.
/// </summary>
public class HeroMallData
{
    public ConfigHeroLine herodata;
    public ConfigMallLine malldata;
    public ConfigItemLine item;
    public int status = 99;
}

/// <summary>
/// Tab row that shows its data as text; the hero tabs pass type names as plain strings.
/// </summary>
class ItemHeroTab : ItemRender
{
    Text text;

    public override void Awake()
    {
        text = transform.Find("Text").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        text.text = data.ToString();
    }
}

public class PanelMallHero : BasePanel
{
    public PanelMallHero()
    {
        SetPanelPrefabPath("mallbg/mallpanelgroup/HeroPanel");
        AddPreLoadRes("UI/Mall/ItemHeroOrSkin", EResType.UI);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
    }

    private DataGrid m_heros;

    ConfigHeroLine[] heros;

    List<HeroMallData> herolist;

    private DataGrid herotabs;

    private Toggle showunhas;

    private bool showHas = true;

    private string typemode = "All";

    public override void Init()
    {
        m_heros = m_tran.Find("HeroCardGrid/content").gameObject.AddComponent<DataGrid>();
        m_heros.SetItemRender(ResourceManager.LoadUIRef("UI/Mall/ItemHeroOrSkin"), typeof(ItemMallSkinRenderOrHero));
        herotabs = m_tran.Find("HeroTab/content").gameObject.AddComponent<DataGrid>();
        herotabs.SetItemRender(m_tran.Find("HeroTab/content/tabItem").gameObject, typeof(ItemHeroTab));
        showunhas = m_tran.Find("HeroTab/ToggleHas").GetComponent<Toggle>();

        // The toggle is on when owned heroes are hidden, the opposite of showHas.
        showunhas.isOn = !showHas;
        InitUI();
    }

    void SelectTab(object renderdata)
    {
        // The tab label doubles as the type filter and is kept in typemode so the owned toggle can
        // reapply it.
        typemode = renderdata.ToString();
        SortAndFilterHeros(showHas, renderdata.ToString());
    }

    public void InitUI() {
        herotabs.Data = (new string[] { "All", "Attack", "Defense", "Support" });
        herolist = new List<HeroMallData>();
        heros = ConfigManager.GetConfig<ConfigHero>().m_dataArr;
        for (int i = 0; i < heros.Length; i++)
        {
            if (heros[i].IsHero)
            {
                HeroMallData dataitem = new HeroMallData();
                dataitem.herodata = heros[i];
                dataitem.malldata = ConfigManager.GetConfig<ConfigMall>().GetHeroMallLineByHeroId(heros[i].ID);
                herolist.Add(dataitem);
            }
        }
        // Drops entries without a hero line, stepping i back after each removal so the entry that
        // slides into slot i is not skipped.
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].herodata == null)
            {
                herolist.RemoveAt(i);
                i--;
            }
        }
        // Called without a type, so the rebuilt list is not filtered by type even if typemode
        // still holds an earlier tab.
        SortAndFilterHeros(showHas);
    }

    public void SortAndFilterHeros(bool showHas, string type = "")
    {
       
        // Works on a copy because both the filters and Sort remove entries, which must not touch
        // herolist.
        List<HeroMallData> list = new List<HeroMallData>();
        for(int i = 0; i < herolist.Count; i++)
        {
            list.Add(herolist[i]);
        }
        // Owned means the player holds the hero item with time_limit 0; heroes held with a time
        // limit stay in the list.
        if (!showHas)
        {
            for (int i = 0; i < list.Count; i++)
            {
                p_item item = ItemDataManager.GetItemHeroByID(list[i].herodata.ID);
                if (item != null && item.time_limit == 0)
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
        }
        // A type keeps heroes whose TypeDes contains it as a substring; "All" and the empty string
        // skip this step.
        if (type != "All" && type != "")
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].herodata.TypeDes.Contains(type))
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
        }
        m_heros.Data = Sort(list).ToArray();
    }

    public class HeroMallComparer : IComparer<HeroMallData>
    {
        public int Compare(HeroMallData data1, HeroMallData data2)
        {
            return data1.malldata.NormalIndex.CompareTo(data2.malldata.NormalIndex);
        }
    }

    public class HeroItemComparer : IComparer<HeroMallData>
    {
        public int Compare(HeroMallData data1, HeroMallData data2)
        {
            return data1.herodata.ID.CompareTo(data2.herodata.ID);
        }
    }

    /// <summary>
    /// Checks run in the order owned, new, discounted, so a new hero the player owns goes to the
    /// owned group, and heroes matching none stay in list. The result is new, then discounted, then
    /// the rest, then owned; e.g. owned A, new B and discounted C come out as B, C, A.
    /// </summary>
    public List<HeroMallData> Sort(List<HeroMallData> list)
    {
        List<HeroMallData> malllist = new List<HeroMallData>();
        List<HeroMallData> onsalelist = new List<HeroMallData>();
        List<HeroMallData> haslist = new List<HeroMallData>();
        for (int i = 0; i < list.Count; i++)
        {
            if (CheckHasHero(list[i]))
            {
                haslist.Add(list[i]);
                list.RemoveAt(i);
                i--;
            }
            else if (CheckIsNew(list[i]))
            {
                malllist.Add(list[i]);
                list.RemoveAt(i);
                i--;
            }
            else if (CheckDiscount(list[i]))
            {
                onsalelist.Add(list[i]);
                list.RemoveAt(i);
                i--;
            }
        }

        malllist = SortMallList(malllist);
        onsalelist = SortMallList(onsalelist);
        list = SortMallList(list);
        haslist = SortMallList(haslist);
        malllist.AddRange(onsalelist);
        malllist.AddRange(list);
        malllist.AddRange(haslist);

        return malllist;
    }

    /// <summary>
    /// Heroes with a mall line come first by NormalIndex ascending, then heroes without one by hero
    /// ID ascending; e.g. NormalIndex 3 and 1 plus no-mall IDs 20 and 10 give 1, 3, 10, 20.
    /// </summary>
    private List<HeroMallData> SortMallList(List<HeroMallData> list)
    {
        List<HeroMallData> malllist = new List<HeroMallData>();
        List<HeroMallData> haslist = new List<HeroMallData>();
        for (int i = 0;i< list.Count; i++)
        {
            if (list[i].malldata == null) haslist.Add(list[i]);
            else malllist.Add(list[i]);
        }
        haslist.Sort(new HeroItemComparer());
        malllist.Sort(new HeroMallComparer());
        malllist.AddRange(haslist);

        return malllist;
    }

    /// <summary>
    /// True when at least one discount window has more than zero days left according to
    /// CheckDiscountInTime.
    /// </summary>
    bool CheckDiscount(HeroMallData data)
    {
        if (data.malldata != null && data.malldata.DiscountGroup.Length > 0)
        {
            for (int i = 0; i < data.malldata.DiscountGroup.Length; i++)
            {
                if (CheckDiscountInTime(data.malldata.DiscountGroup[i])>0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    bool CheckIsNew(HeroMallData data)
    {
        return data.malldata != null && data.malldata.IsNew;
    }

    bool CheckHasHero(HeroMallData data)
    {
        p_item item = ItemDataManager.GetItemHeroByID(data.herodata.ID);
        if (item != null && item.time_limit == 0)
        {
            return true;
        }
        return false;
    }

    public override void InitEvent()
    {
        herotabs.onItemSelected += SelectTab;
        // Each click flips showHas and refilters with the current type.
        UGUIClickHandler.Get(showunhas.gameObject).onPointerClick += delegate (GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            showHas = !showHas;
            SortAndFilterHeros(showHas, typemode);
        };
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
       
    }

    public override void OnShow()
    {
        InitUI();
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Returns -1 outside the discount window, otherwise the remaining days rounded up, which is 0
    /// exactly at the end time.
    /// </summary>
    int CheckDiscountInTime(MallDiscountData data)
    {
        System.DateTime t1 = TimeUtil.GetTime((int)data.startTime);
        System.DateTime t2 = TimeUtil.GetTime((int)data.endTime);
        if (TimeUtil.GetNowTime() < t1 || TimeUtil.GetNowTime() > t2)
        {
            return -1;
        }
        return (int)Math.Ceiling((t2 - TimeUtil.GetNowTime()).TotalDays);
    }

    /// <summary>
    /// A buy reply rebuilds the list, so ownership and sale state are read again.
    /// </summary>
    void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        InitUI();
    }

   
}
