/*
 * Runs a mall item shop panel. A tab grid picks a shop type, 131 plus the tab index. The matching
 * mall config lines are reordered so new items come first, then items with an active discount,
 * then the rest, and the result feeds an item grid whose rows are ItemMallItem renders. Each row
 * draws its icon, one or two prices, any in-window discount with the original price, a New or
 * Discount badge and purchase-limit progress, then wires its button to a buy panel.
 * CheckDiscountInTime decides discount windows for both the ordering and the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text;

public class PanelMallItem : BasePanel
{
    /// <summary>
    /// Sets the prefab path and queues the Role and Common2 atlases for preloading; rows later load
    /// the "malltab1" and "malltab2" badge sprites from Common2.
    /// </summary>
    public PanelMallItem()
    {
        SetPanelPrefabPath("mallbg/mallpanelgroup/ItemPanel");
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);

    }
    /// <summary>
    /// Grid of mall rows; its Data is replaced wholesale whenever the tab or shop data changes.
    /// </summary>
    DataGrid m_Items;

    public override void Init()
    {
        // Both grids are built from children of the prefab, and the template child given to
        // SetItemRender sets the row type each grid creates.
        m_Items = m_tran.Find("ItemGrid/content").gameObject.AddComponent<DataGrid>();
        m_Items.SetItemRender(m_tran.Find("ItemGrid/content/ItemMallItem").gameObject, typeof(ItemMallItem));
        itemtabs = m_tran.Find("HeroTab/content").gameObject.AddComponent<DataGrid>();
        itemtabs.SetItemRender(m_tran.Find("HeroTab/content/tabItem").gameObject, typeof(ItemHeroTab));

    }
    /// <summary>
    /// Tab grid whose selected index is added to 131 to get the shop type to list.
    /// </summary>
    DataGrid itemtabs;

    public override void InitEvent()
    {
        itemtabs.onItemSelected += SelectTab;
    }
    /// <summary>
    /// Lines for shop type 131 as loaded by InitUI; SortAndFilterSkins empties it of new and
    /// discounted lines, so afterwards it holds only the remainder.
    /// </summary>
    List<ConfigMallLine> Itemlist;
    public void InitUI()
    {
        // Three tab labels, so the tab path can reach shop types 131, 132 and 133.
        itemtabs.Data = new string[] { "Hot", "Daily", "Newbie" };
        // Copies the config result into a new list, because SortAndFilterSkins removes entries
        // from the list it is given.
        Itemlist = new List<ConfigMallLine>(ConfigManager.GetConfig<ConfigMall>().GetItemsByShopType(131));

        m_Items.Data = SortAndFilterSkins(Itemlist).ToArray();
    }
    /// <summary>
    /// Moves the tab grid's selection to index i; the list is only reloaded through the
    /// object-typed overload.
    /// </summary>
    public void SelectTab(int i)
    {

        itemtabs.Select(i);
    }
    /// <summary>
    /// Splits lines into three groups, keeping the original order within each: IsNew lines, then
    /// lines with a discount now in its window, then the rest. Example: [A discounted, B new, C
    /// plain] gives [B, A, C]. A line that is both new and discounted counts as new. The passed
    /// list is changed and ends up holding only the third group.
    /// </summary>
    public List<ConfigMallLine> SortAndFilterSkins(List<ConfigMallLine> list)
    {
        var list1 = new List<ConfigMallLine>();
        var list2 = new List<ConfigMallLine>();
        for (int i = 0; i < list.Count; i++)
        {
            // The IsNew test comes first, so it takes priority over the discount test for the same
            // line.
            if (CheckIsNew(list[i]))
            {
                list1.Add(list[i]);
                // Removing shifts the next entry into slot i, so i is stepped back to avoid
                // skipping it.
                list.RemoveAt(i);
                i--;
            }
            else if (CheckDiscount(list[i]))
            {
                list2.Add(list[i]);
                list.RemoveAt(i);
                i--;
            }
        }

        // Builds the result in list1 in priority order: new, then discounted, then whatever is
        // left in the input list.
        list1.AddRange(list2);
        
        list1.AddRange(list);

        return list1;
     
    }

    /// <summary>
    /// Returns -1 when the current time is outside the discount's start and end, otherwise the days
    /// left rounded up. Example: 1.2 days left gives 2. Exactly at the end time it returns 0, which
    /// every caller treats as inactive because they test for greater than 0.
    /// </summary>
    private static int CheckDiscountInTime(MallDiscountData data)
    {
        DateTime starttime = TimeUtil.GetTime((uint)data.startTime);
        DateTime endtime = TimeUtil.GetTime((uint)data.endTime);

        // Reads the current time on each call, so the bounds test and the day count can see
        // slightly different instants.
        if (TimeUtil.GetNowTime() < starttime || TimeUtil.GetNowTime() > endtime)
        {
            return -1;
        } 
       
        // Ceiling makes any part of a day count as a whole day, so a discount with minutes left
        // still reports 1.
        return (int)Math.Ceiling((endtime - TimeUtil.GetNowTime()).TotalDays);
  
    }
        /// <summary>
        /// True when at least one discount entry is inside its time window; false for a null line,
        /// an empty group, or one where every entry has expired or not yet started.
        /// </summary>
        bool CheckDiscount(ConfigMallLine data)
    {
        if (data != null )
        {
            if (data.DiscountGroup.Length > 0)
            {
                for (int k = 0; k < data.DiscountGroup.Length; k++)
                {
                    if (CheckDiscountInTime(data.DiscountGroup[k])>0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Reads only the config flag; there is no time check for newness.
    /// </summary>
    bool CheckIsNew(ConfigMallLine data)
    {
        return data.IsNew;
    }
    #region Tab
    /// <summary>
    /// Reloads the item grid for shop type 131 plus the selected tab index, e.g. the third tab
    /// (index 2) lists shop type 133. The renderdata argument is not used.
    /// </summary>
    private void SelectTab(object renderdata)
    {
        int shoptype = 131;
        // The index is taken from the grid rather than from the argument, so it reflects the
        // selection at the time of the event.
        shoptype = 131 + itemtabs.SeletedIndex;
        List<ConfigMallLine> ItemList2 = new List<ConfigMallLine>(ConfigManager.GetConfig<ConfigMall>().GetItemsByShopType(shoptype));

        m_Items.Data = SortAndFilterSkins(ItemList2).ToArray();
    }
    #endregion
    /// <summary>
    /// Draws one ConfigMallLine and handles its buy click. Child lookups are cached once in Awake,
    /// and OnSetData redraws every part from scratch because it resets state on each call.
    /// </summary>
    public class ItemMallItem : ItemRender
    {
        Image icon;
        Text itemname;
        Image tips;
        Text tip_txt;
        GameObject m_twoCost;
        Image m_twoMoneyIcon1;
        Text m_twoMoney1;
        Image m_twoMoneyIcon2;
        Text m_twoMoney2;
        GameObject m_twoDis1;
        Text m_twoDisTxt1;
        GameObject m_twoDis2;
        Text m_twoDisTxt2;
        GameObject m_oneCost;
        Image m_oneMoneyIcon;
        Text m_oneMoney;
        GameObject m_oneDis;
        Text m_oneDisTxt;
        /// <summary>
        /// Set while drawing a row when any price gets an active discount; decides whether the
        /// Discount badge is shown.
        /// </summary>
        bool hasDis = false;
        Text Limit;
        /// <summary>
        /// limit and amount hold the purchase cap and purchases so far; both stay 0 for lines with
        /// no cap, which keeps the sold-out test false.
        /// </summary>
        int limit = 0;
        int amount = 0;
        Text m_status;
        GameObject m_gocost;
        ConfigItemLine m_itemData;

        /// <summary>
        /// Caches every child widget by path; the prefab must contain all of them, since a missing
        /// child makes the lookup fail here.
        /// </summary>
        public override void Awake()
        {
            icon = m_tran.Find("icon").GetComponent<Image>();
            itemname = m_tran.Find("name").GetComponent<Text>();
            tips = m_tran.Find("tips").GetComponent<Image>();
            tip_txt = m_tran.Find("tips/Text").GetComponent<Text>();
            m_gocost = m_tran.Find("Button/cost").gameObject;
            m_twoCost = m_tran.Find("Button/cost/TwoCost").gameObject;
            m_twoMoneyIcon1 = m_tran.Find("Button/cost/TwoCost/coin").GetComponent<Image>();
            m_twoMoney1 = m_tran.Find("Button/cost/TwoCost/coin/Text").GetComponent<Text>();
            m_twoMoneyIcon2 = m_tran.Find("Button/cost/TwoCost/diamond").GetComponent<Image>();
            m_twoMoney2 = m_tran.Find("Button/cost/TwoCost/diamond/Text").GetComponent<Text>();
            m_twoDis1 = m_tran.Find("Button/cost/TwoCost/disori1").gameObject;
            m_twoDis2 = m_tran.Find("Button/cost/TwoCost/disori2").gameObject;
            m_twoDisTxt1 = m_tran.Find("Button/cost/TwoCost/disori1").GetComponent<Text>();
            m_twoDisTxt2 = m_tran.Find("Button/cost/TwoCost/disori2").GetComponent<Text>();

            m_oneCost = m_tran.Find("Button/cost/OneCost").gameObject;
            m_oneDis = m_tran.Find("Button/cost/OneCost/disori").gameObject;
            m_oneDisTxt = m_tran.Find("Button/cost/OneCost/disori").GetComponent<Text>();
            m_oneMoney = m_tran.Find("Button/cost/OneCost/coin/Text").GetComponent<Text>();
            m_oneMoneyIcon = m_tran.Find("Button/cost/OneCost/coin").GetComponent<Image>();
            Limit = m_tran.Find("limit").GetComponent<Text>();
            m_status = m_tran.Find("Button/status").GetComponent<Text>();
            // Long-press tips read m_itemData at press time, so they show whichever item the row
            // last drew, or nothing if none has been set.
            MiniTipsManager.get(gameObject).miniTipsLongPressedDataFunc = delegate(GameObject obj)
            {
                return m_itemData != null ? new MiniTipsData
                {
                    name = m_itemData.DispName,
                    dec = m_itemData.Desc,
                } : null;
            };
        }
        /// <summary>
        /// Draws a mall line. When CostGroup has two or more entries, the first two are shown as
        /// two prices; otherwise CostGroup[0] is shown as one price. Each shown price is replaced
        /// by a matching in-window discount of the same money type, with the original kept as
        /// "Original:" text. Then the badge, the limit text and the buy or sold-out state are set.
        /// </summary>
        protected override void OnSetData(object data)
        {
            // Clears earlier click handlers first, so a redrawn row ends up with at most the one
            // handler added below.
            UIEventListener.Get(m_tran.Find("Button")).RemoveAllListeners();

            ConfigMallLine item = data as ConfigMallLine;
            ConfigItemLine core = ItemDataManager.GetItem(item.ItemId);
            m_itemData = core;
                ExtendFuncHelper.TrySetActive(m_status.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_gocost, true);
                // Resets per-row state so values from the previously drawn line do not carry over.
                amount = 0;
                limit = 0;
                hasDis = false;
                // RUNE items take their icon from the Rune atlas and all others from Icon; a
                // non-empty Icon on the mall line then overrides either.
                if (item.Type == "RUNE")
                {
                    ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadSprite("Rune", core.Icon.ToString()));
                }
                else
                {
                    ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadSprite("Icon", core.Icon.ToString()));
                }
                if (!item.Icon.IsNullOrEmpty())
                {
                    ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadSprite("Icon", item.Icon));
                }
                // Sizes the image to the sprite just chosen, since icons from different atlases
                // can differ in size.
                icon.SetNativeSize();
                itemname.text = item.Name;
                ExtendFuncHelper.TrySetActive(m_twoCost, false);
                ExtendFuncHelper.TrySetActive(m_oneCost, false);
                ExtendFuncHelper.TrySetActive(m_oneDis, false);
                ExtendFuncHelper.TrySetActive(m_twoDis1, false);
                ExtendFuncHelper.TrySetActive(m_twoDis2, false);
                if (item == null)
                {
                    ExtendFuncHelper.TrySetActive(m_twoCost, false);
                    ExtendFuncHelper.TrySetActive(m_oneCost, false);
                    ExtendFuncHelper.TrySetActive(m_oneDis, false);
                    ExtendFuncHelper.TrySetActive(m_twoDis1, false);
                    ExtendFuncHelper.TrySetActive(m_twoDis2, false);

                }
                else
                {

                    // Two prices are shown side by side when there are at least two cost entries;
                    // any beyond the second are not drawn.
                    if (item.CostGroup.Length > 1)
                    {

                        ExtendFuncHelper.TrySetActive(m_twoCost, true);
                        ExtendFuncHelper.SetSprite(m_twoMoneyIcon1, ResourceManager.LoadMoneyIcon(item.CostGroup[0].moneytype));
                        ExtendFuncHelper.SetSprite(m_twoMoneyIcon2, ResourceManager.LoadMoneyIcon(item.CostGroup[1].moneytype));


                        m_twoMoney1.text = item.CostGroup[0].price.ToString();
                        m_twoMoney2.text = item.CostGroup[1].price.ToString();


                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(m_oneCost, true);
                        ExtendFuncHelper.SetSprite(m_oneMoneyIcon, ResourceManager.LoadMoneyIcon(item.CostGroup[0].moneytype));
                        m_oneMoney.text = item.CostGroup[0].price.ToString();
                    }
                    // With no discounts the price block is raised 5 units. With discounts it sits
                    // at 0, leaving room for the original-price text.
                    if (item.DiscountGroup.Length == 0)
                    {
                        ExtendFuncHelper.TrySetActive(m_oneDis, false);
                        ExtendFuncHelper.TrySetActive(m_twoDis1, false);
                        ExtendFuncHelper.TrySetActive(m_twoDis2, false);
                        m_oneCost.transform.localPosition = new Vector3(0, 5, 0);
                        m_twoCost.transform.localPosition = new Vector3(0, 5, 0);
                    }
                    else
                    {
                        m_oneCost.transform.localPosition = new Vector3(0, 0, 0);
                        m_twoCost.transform.localPosition = new Vector3(0, 0, 0);
                        if (item.CostGroup.Length > 1)
                        {
                            // Each discount entry is tested against both cost currencies, so one
                            // list can discount either price or both; a later matching entry
                            // overwrites an earlier one.
                            for (int k = 0; k < item.DiscountGroup.Length; k++)
                            {
                                if ((item.DiscountGroup[k].moneytype == item.CostGroup[0].moneytype) && CheckDiscountInTime(item.DiscountGroup[k]) > 0)
                                {
                                    ExtendFuncHelper.TrySetActive(m_twoDis1, true);
                                    m_twoDisTxt1.text = "Original:" + item.CostGroup[0].price.ToString();
                                    m_twoMoney1.text = item.DiscountGroup[k].price.ToString();
                                    hasDis = true;
                                }
                                if ((item.DiscountGroup[k].moneytype == item.CostGroup[1].moneytype) && CheckDiscountInTime(item.DiscountGroup[k]) > 0)
                                {
                                    ExtendFuncHelper.TrySetActive(m_twoDis2, true);
                                    m_twoDisTxt2.text = "Original:" + item.CostGroup[1].price.ToString();
                                    m_twoMoney2.text = item.DiscountGroup[k].price.ToString();
                                    hasDis = true;
                                }
                            }
                        }
                        else
                        {
                            // Resets the original-price line on each pass, so it ends shown only
                            // if the last discount entry matches and is active.
                            for (int k = 0; k < item.DiscountGroup.Length; k++)
                            {
                                ExtendFuncHelper.TrySetActive(m_oneDis, false);

                                if ((item.DiscountGroup[k].moneytype == item.CostGroup[0].moneytype) && CheckDiscountInTime(item.DiscountGroup[k]) > 0)
                                {
                                    ExtendFuncHelper.TrySetActive(m_oneDis, true);
                                    m_oneDisTxt.text = "Original:" + item.CostGroup[0].price.ToString();
                                    m_oneMoney.text = item.DiscountGroup[k].price.ToString();
                                    hasDis = true;
                                }

                            }

                        }

                    }
                    // The badge starts hidden and is shown only for a discount or a new item; New
                    // is set last, so it wins when both apply.
                    ExtendFuncHelper.TrySetActive(tips.gameObject, false);
                    if (hasDis)
                    {
                        ExtendFuncHelper.TrySetActive(tips.gameObject, true);
                        ExtendFuncHelper.SetSprite(tips, ResourceManager.LoadSprite("Common2", "malltab2"));
                        tip_txt.text = "Discount";

                        // Starts at 99 so the first active discount sets it; it keeps the smallest
                        // day count seen so far.
                        int mintime = 99;

                        for (int i = 0; i < item.DiscountGroup.Length; i++)
                        {
                            int temp = CheckDiscountInTime(item.DiscountGroup[i]);
                            if ((temp > 0)&&(mintime>temp))
                            {
                                mintime = temp;
                            }
                            if (temp <= 0)
                            {
                                continue;
                            }
                            // Under 5 days left the badge shows remaining days. Otherwise it shows
                            // discount price over original price times 10, e.g. 60 over 100 gives
                            // "6.0 Off".
                            if (temp < 5)
                            {
                                tip_txt.text = "Remaining" + mintime + " Days ";
                            }
                            else
                            {
                                for (int k = 0; k < item.CostGroup.Length; k++)
                                {
                                    if (item.CostGroup[k].moneytype == item.DiscountGroup[i].moneytype)
                                    {
                                        tip_txt.text = ((float)item.DiscountGroup[i].price / (float)item.CostGroup[k].price * 10).ToString("f1") + " Off";
                                    }
                                }
                            }
                        }


                    }

                    // Overrides any Discount badge set above with the New sprite and text.
                    if (item.IsNew)
                    {
                        ExtendFuncHelper.TrySetActive(tips.gameObject, true);
                        ExtendFuncHelper.SetSprite(tips, ResourceManager.LoadSprite("Common2", "malltab1"));

                        tip_txt.text = "New";
                    }

                    // A LimitAmount of 0 means no cap, so the limit text is hidden and amount
                    // stays 0.
                    if (item.LimitAmount != 0)
                    {
                        ExtendFuncHelper.TrySetActive(Limit.gameObject, true);
                        limit = item.LimitAmount;
                        // Purchases so far come from the player's mall record for this line's ID;
                        // with no record the count is 0.
                        if (ItemDataManager.GetMallRecordByMallId(item.ID) != null)
                        {
                            amount = ItemDataManager.GetMallRecordByMallId(item.ID).amount;
                        }
                        else
                        {
                            amount = 0;
                        }
                        // LimitTime selects the label: 0 permanent, 1 daily, 7 weekly, 30 monthly,
                        // each shown as bought/limit, e.g. "Daily Limited Purchase: 1/3".
                        if (item.LimitTime == 0)
                        {
                            Limit.text = "Permanent: " + amount + "/" + limit + "";
                        }
                        if (item.LimitTime == 1)
                        {
                            Limit.text = "Daily Limited Purchase: " + amount + "/" + limit + "";
                        }
                        if (item.LimitTime == 7)
                        {
                            Limit.text = "Weekly Limited Purchase: " + amount + "/" + limit + "";
                        }
                        if (item.LimitTime == 30)
                        {
                            Limit.text = "Monthly Limited Purchase: " + amount + "/" + limit + "";
                        }
                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(Limit.gameObject, false);
                    }
                    // Sold out only when the count equals a non-zero cap; then the status text
                    // replaces the price and no click handler is added.
                    if (amount == limit && amount != 0)
                    {

            
                        ExtendFuncHelper.TrySetActive(m_status.gameObject, true);
                        ExtendFuncHelper.TrySetActive(m_gocost, false);


                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(m_status.gameObject, false);
                        ExtendFuncHelper.TrySetActive(m_gocost, true);

                        // GIFTBAG lines open the gift-bag buy panel and all others open the item
                        // buy panel, each given the row's mall line as its single argument.
                        if (item.Type == "GIFTBAG")
                        {
                            UIEventListener comp = UIEventListener.Get(transform.Find("Button").gameObject);
                            comp.AddPointerClick(delegate (GameObject go, PointerEventData ped)
                            {
                                UIManager.PopPanel<PanelBuyGiftBag>(new object[] { data }, true);
                            });
                        }
                        else
                        {
                            UIEventListener comp = UIEventListener.Get(transform.Find("Button").gameObject);
                            comp.AddPointerClick(delegate (GameObject go, PointerEventData ped)
                            {

                                UIManager.PopPanel<PanelBuyItem>(new object[] { data }, true);
                            });
                        }
                    }
                }
        }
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

    /// <summary>
    /// Each time the panel is shown it rebuilds the tab data and relists shop type 131.
    /// </summary>
    public override void OnShow()
    {
        InitUI();
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Redraws the existing rows without reloading the data, so limit counters re-read the player's
    /// purchase records.
    /// </summary>
    void Toc_player_mall_record(toc_player_mall_record tocData)
    {
        m_Items.UpdateView();
    }

}
