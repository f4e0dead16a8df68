/*
 * Shows the exchange shop's mall lines in a grid. Each time the panel is shown, it reads the lines
 * for shop type 15 from config and reorders them: new lines first, then lines with a discount
 * active now, then the rest. It then hands them to the DataGrid. Each cell is an ItemQuiz renderer
 * that fills icon, name, a one- or two-currency price, active discounts, a tag badge and a
 * purchase-limit counter from its ConfigMallLine, then wires its button to a buy panel.
 * CheckDiscountInTime is shared by the sort and the renderers to test whether a discount window
 * contains the current time and how many days remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using DG.Tweening;

public class PanelQuizExchange : BasePanel
{
    /// <summary>
    /// Created in Init; OnShow replaces its Data every time the panel is shown, so Init must have
    /// run first.
    /// </summary>
    private DataGrid m_Items;
    /// <summary>
    /// Fresh copy of the configured lines for shop type 15; SortAndFilterSkins removes entries from
    /// it while building the ordered result.
    /// </summary>
    private List<ConfigMallLine> Itemlist;

    public PanelQuizExchange()
    {
        SetPanelPrefabPath("Exchange");
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
    }

    public override void Init()
    {
        m_Items = m_tran.Find("ItemGrid/content").gameObject.AddComponent<DataGrid>();
        // The template cell under content is given to the grid together with the ItemQuiz type
        // used to fill each cell.
        m_Items.SetItemRender(m_tran.Find("ItemGrid/content/ItemMallItem").gameObject, typeof(ItemQuiz));
    }

    public override void InitEvent()
    {
        
    }

    /// <summary>
    /// Renders one ConfigMallLine. Awake caches child widgets by path once, and OnSetData resets
    /// and refills them each time the cell is given new data.
    /// </summary>
    public class ItemQuiz : ItemRender
    {
        private Image icon;
        private Text itemname;

        private Image tips;
        private Text tip_txt;

        private GameObject m_twoCost;
        private Image m_twoMoneyIcon1;
        private Text m_twoMoney1;
        private Image m_twoMoneyIcon2;
        private Text m_twoMoney2;
        private GameObject m_twoDis1;
        private Text m_twoDisTxt1;
        private GameObject m_twoDis2;
        private Text m_twoDisTxt2;

        private GameObject m_oneCost;
        private Image m_oneMoneyIcon;
        private Text m_oneMoney;
        private GameObject m_oneDis;
        private Text m_oneDisTxt;
        /// <summary>
        /// Set when any active discount replaces a shown price; it switches the badge to the
        /// discount tag.
        /// </summary>
        private bool hasDis;
        
        private Text Limit;
        /// <summary>
        /// Purchase limit and purchases already made for the current line; both are reset to 0 in
        /// OnSetData, so a reused cell with no limit is never shown as sold out.
        /// </summary>
        int limit;
        int amount;

        private Text m_status;

        /// <summary>
        /// Parent of both cost layouts; hidden and replaced by m_status when the limit is reached.
        /// </summary>
        private GameObject m_gocost;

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
            // disori1 and disori2 are used both as toggled objects and as the Text that shows the
            // original price.
            m_twoDisTxt1 = m_tran.Find("Button/cost/TwoCost/disori1").GetComponent<Text>();
            m_twoDisTxt2 = m_tran.Find("Button/cost/TwoCost/disori2").GetComponent<Text>();

            m_oneCost = m_tran.Find("Button/cost/OneCost").gameObject;
            m_oneDis = m_tran.Find("Button/cost/OneCost/disori").gameObject;
            m_oneDisTxt = m_tran.Find("Button/cost/OneCost/disori").GetComponent<Text>();
            m_oneMoney = m_tran.Find("Button/cost/OneCost/coin/Text").GetComponent<Text>();
            m_oneMoneyIcon = m_tran.Find("Button/cost/OneCost/coin").GetComponent<Image>();

            Limit = m_tran.Find("limit").GetComponent<Text>();
            m_status = m_tran.Find("Button/status").GetComponent<Text>();
        }

        protected override void OnSetData(object data)
        {
            // Handlers are cleared first because the cell is refilled with new data; otherwise
            // each OnSetData would add another click handler and one click would open several buy
            // panels.
            UGUIClickHandler.Get(m_tran.Find("Button")).RemoveAllHandlers();
            var itemData = data as ConfigMallLine;
            var item = ItemDataManager.GetItem(itemData.ItemId);
            ExtendFuncHelper.TrySetActive(m_status.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_gocost, true);
            // Per-cell state is reset before filling, since the same renderer instance shows
            // different lines over time.
            amount = 0;
            limit = 0;
            hasDis = false;
            // RUNE lines take their icon from the Rune atlas and all others from Icon; a non-empty
            // Icon on the line itself then overrides either choice.
            if (itemData.Type == "RUNE")
            {
                ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadSprite("Rune", "" + item.Icon));
            }
            else
            {
                ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadSprite("Icon", "" + item.Icon));
            }

            if(!ExtendFuncHelper.IsNullOrEmpty(itemData.Icon))
                ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadSprite("Icon", "" + itemData.Icon));
            icon.SetNativeSize();
            itemname.text = itemData.Name;

            // All cost and discount widgets are hidden first, and only the layout matching this
            // line is shown again below.
            ExtendFuncHelper.TrySetActive(m_twoCost, false);
            ExtendFuncHelper.TrySetActive(m_oneCost, false);
            ExtendFuncHelper.TrySetActive(m_oneDis, false);
            ExtendFuncHelper.TrySetActive(m_twoDis1, false);
            ExtendFuncHelper.TrySetActive(m_twoDis2, false);

            if (itemData == null)
            {
                ExtendFuncHelper.TrySetActive(m_twoCost, false);
                ExtendFuncHelper.TrySetActive(m_oneCost, false);
                ExtendFuncHelper.TrySetActive(m_oneDis, false);
                ExtendFuncHelper.TrySetActive(m_twoDis1, false);
                ExtendFuncHelper.TrySetActive(m_twoDis2, false);
                return;
            }

            // Two or more cost entries use the two-currency layout with the first two entries;
            // otherwise the single layout shows CostGroup[0].
            if (itemData.CostGroup.Length > 1)
            {
                ExtendFuncHelper.TrySetActive(m_twoCost, true);
                ExtendFuncHelper.SetSprite(m_twoMoneyIcon1, ResourceManager.LoadMoneyIcon(itemData.CostGroup[0].moneytype));
                ExtendFuncHelper.SetSprite(m_twoMoneyIcon2, ResourceManager.LoadMoneyIcon(itemData.CostGroup[1].moneytype));
                m_twoMoney1.text =  "" + itemData.CostGroup[0].price;
                m_twoMoney2.text =  "" + itemData.CostGroup[1].price;
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_oneCost, true);
                ExtendFuncHelper.SetSprite(m_oneMoneyIcon, ResourceManager.LoadMoneyIcon(itemData.CostGroup[0].moneytype));
                m_oneMoney.text = "" + itemData.CostGroup[0].price;
            }

            // With no discount entries the cost block sits at y 5; with any discount entries it
            // sits at y 0, whether or not one is active.
            if (itemData.DiscountGroup.Length == 0)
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

                if (itemData.CostGroup.Length > 1)
                {
                    // A discount entry whose currency matches a cost entry and whose window is
                    // active replaces that cost's shown price and reveals the original price; if
                    // several entries match, the last one processed sets the text.
                    for (var i = 0; i < itemData.DiscountGroup.Length; i++)
                    {
                        if (itemData.DiscountGroup[i].moneytype == itemData.CostGroup[0].moneytype && CheckDiscountInTime(itemData.DiscountGroup[i]) > 0)
                        {
                            ExtendFuncHelper.TrySetActive(m_twoDis1, true);
                            m_twoDisTxt1.text = "Original:" +  "" + itemData.CostGroup[0].price;
                            m_twoMoney1.text = "" + itemData.DiscountGroup[i].price;
                            hasDis = true;
                        }
                        if (itemData.DiscountGroup[i].moneytype == itemData.CostGroup[1].moneytype && CheckDiscountInTime(itemData.DiscountGroup[i]) > 0)
                        {
                            ExtendFuncHelper.TrySetActive(m_twoDis2, true);
                            m_twoDisTxt2.text = "Original:" +  "" + itemData.CostGroup[1].price;
                            m_twoMoney2.text = "" + itemData.DiscountGroup[i].price;
                            hasDis = true;
                        }
                    }
                }
                else
                {
                    for (var i = 0; i < itemData.DiscountGroup.Length; i++)
                    {
                        // Because m_oneDis is hidden again at the start of every iteration, it
                        // ends up visible only when the last discount entry matches and is active.
                        ExtendFuncHelper.TrySetActive(m_oneDis, false);
                        if (itemData.DiscountGroup[i].moneytype == itemData.CostGroup[0].moneytype && CheckDiscountInTime(itemData.DiscountGroup[i]) > 0)
                        {
                            ExtendFuncHelper.TrySetActive(m_oneDis, true);
                            m_oneDisTxt.text = "Original:" +  "" + itemData.CostGroup[0].price;
                            m_oneMoney.text = "" + itemData.DiscountGroup[i].price;
                            hasDis = true;
                        }
                    }
                }
            }

            // The badge starts hidden; an applied discount shows the discount tag, and IsNew,
            // checked afterwards, overrides it with the new tag.
            ExtendFuncHelper.TrySetActive(tips.gameObject, false);
            if (hasDis)
            {
                ExtendFuncHelper.TrySetActive(tips.gameObject, true);
                ExtendFuncHelper.SetSprite(tips, ResourceManager.LoadSprite("Common2", "malltab2"));
                tip_txt.text = "Discount";
                // max tracks the shortest positive day count so far, which the countdown shows. The
                // label shown comes from the last active discount entry processed.
                var max = 99;
                for (var i = 0; i < itemData.DiscountGroup.Length; i++)
                {
                    int day = CheckDiscountInTime(itemData.DiscountGroup[i]);
                    if (day > 0 && max > day)
                    {
                        max = day;
                    }
                    // Inactive entries (day -1) are skipped. An entry with fewer than 5 days shows a
                    // countdown; otherwise the price ratio is shown. For example, price 80
                    // against cost 100 gives "8.0 Off".
                    if (day <= 0)
                    {
                        continue;
                    }
                    if (day < 5)
                    {
                        // The countdown prints max, the smallest positive day count seen so far,
                        // not necessarily this entry's own count: entries with 3 then 2 days leave
                        // the text "Remaining2 Days ".
                        tip_txt.text = "Remaining" + max +" Days ";
                    }
                    else
                    {
                        for (var j = 0; j < itemData.CostGroup.Length; j++)
                        {
                            if (itemData.CostGroup[j].moneytype == itemData.DiscountGroup[i].moneytype)
                            {
                                tip_txt.text = "" +
                                    ((float)itemData.DiscountGroup[i].price
                                    /(float)itemData.CostGroup[j].price*10).ToString("f1") + " Off";
                            }
                        }
                    }
                }
            }
            if (itemData.IsNew)
            {
                ExtendFuncHelper.TrySetActive(tips.gameObject, true);
                ExtendFuncHelper.SetSprite(tips, ResourceManager.LoadSprite("Common2", "malltab1"));
                tip_txt.text = "New" ;
            }

            // LimitAmount 0 means no limit: the counter is hidden and limit stays 0, so the
            // sold-out check below cannot trigger.
            if (itemData.LimitAmount != 0)
            {
                ExtendFuncHelper.TrySetActive(Limit.gameObject, true);
                limit = itemData.LimitAmount;
                // Purchases so far come from the player's mall record for this line's ID; no
                // record counts as 0.
                if (ItemDataManager.GetMallRecordByMallId(itemData.ID) != null)
                    amount = ItemDataManager.GetMallRecordByMallId(itemData.ID).amount;
                else
                    amount = 0;
                // LimitTime picks the label: 0 permanent, 1 daily, 7 weekly, 30 monthly; any other
                // value leaves Limit.text unchanged from before.
                if (itemData.LimitTime == 0)
                {
                    Limit.text = string.Format("Permanent: {0}/{1}", amount, limit);
                }
                if (itemData.LimitTime == 1)
                {
                    Limit.text = string.Format("Daily Limited Purchase: {0}/{1}", amount, limit);
                }
                if (itemData.LimitTime == 7)
                {
                    Limit.text = string.Format("Weekly Limited Purchase: {0}/{1}", amount, limit);
                }
                if (itemData.LimitTime == 30)
                {
                    Limit.text = string.Format("Monthly Limited Purchase: {0}/{1}", amount, limit);
                }
            }
            else
            {
                ExtendFuncHelper.TrySetActive(Limit.gameObject, false);
            }

            // Sold out only when amount equals a nonzero limit: the cost is hidden, the status
            // text shown, and the method returns before a click handler is attached, so the button
            // does nothing.
            if (amount == limit && limit != 0)
            {
                ExtendFuncHelper.TrySetActive(m_status.gameObject, true);
                ExtendFuncHelper.TrySetActive(m_gocost, false);
                return;
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_status.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_gocost, true);
            }
            // GIFTBAG lines open the gift-bag purchase panel, others the item purchase panel; both
            // get the line as their only argument.
            if (itemData.Type == "GIFTBAG")
            {
                UGUIClickHandler.Get(transform.Find("Button").gameObject).onClick += (go, e) =>
                    {
                        UIManager.PopPanel<PanelBuyGiftBag>(new object[] { itemData },true);
                    };
            }
            else
            {
                UGUIClickHandler.Get(transform.Find("Button").gameObject).onClick += (go, e) =>
                    {
                        UIManager.PopPanel<PanelBuyItem>(new object[]{itemData}, true);
                    };
            }
        }
    }

    #region 数据操作
    /// <summary>
    /// Orders lines as new first, then currently discounted, then the rest, each group keeping
    /// input order. Matches are removed from the passed list in place, and i-- keeps the element
    /// shifted into slot i from being skipped. A line that is both new and discounted counts as
    /// new. Example: [A, B(new), C(disc)] returns [B, C, A] and leaves the input as [A].
    /// </summary>
    public List<ConfigMallLine> SortAndFilterSkins(List<ConfigMallLine> list)
    {
        var newIdList = new List<ConfigMallLine>();
        var discountIdList = new List<ConfigMallLine>();

        for (var i = 0; i < list.Count; i++)
        {
            if (CheckIsNew(list[i]))
            {
                newIdList.Add(list[i]);
                list.RemoveAt(i);
                i--;
                continue;
            }

            if (CheckDiscount(list[i]))
            {
                discountIdList.Add(list[i]);
                list.RemoveAt(i);
                i--;
                continue;
            }
        }

        newIdList.AddRange(discountIdList);
        newIdList.AddRange(list);

        return newIdList;
    }

    /// <summary>
    /// True when any discount entry has an active window; null data or an empty DiscountGroup gives
    /// false.
    /// </summary>
    private bool CheckDiscount(ConfigMallLine data)
    {
        if (data != null && data.DiscountGroup.Length > 0)
            for (var i = 0; i < data.DiscountGroup.Length; i++)
            {
                if(CheckDiscountInTime(data.DiscountGroup[i])>0)
                return true;
            }
        return false;
    }

    private bool CheckIsNew(ConfigMallLine data)
    {
        return data.IsNew;
    }

    /// <summary>
    /// Returns -1 when now lies outside [start, end], otherwise the days left until endTime rounded
    /// up, so 1.2 days gives 2 and 0.1 gives 1. At the very end of the window the result can be 0,
    /// which callers treat as inactive since they test &gt; 0.
    /// </summary>
    static int CheckDiscountInTime(MallDiscountData data)
    {
        DateTime startTime = TimeUtil.GetTime((int)data.startTime);
        DateTime endTime = TimeUtil.GetTime((int)data.endTime);
        DateTime currentTime = TimeUtil.GetNowTime();

        if (currentTime < startTime || currentTime > endTime)
        {
            return -1;
        }

        else
        {
            return (int)Math.Ceiling((endTime-TimeUtil.GetNowTime()).TotalDays);
        }
    }
    #endregion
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
        // SortAndFilterSkins removes entries from its argument, so it works on this new list
        // rather than the collection returned by config.
        Itemlist = new List<ConfigMallLine>(ConfigManager.GetConfig<ConfigMall>().GetItemsByShopType(15));
        m_Items.Data = SortAndFilterSkins(Itemlist).ToArray();
    }

    public void UpdateView()
    {
        
    }

    public override void Update()
    {
        
    }
   
    #region 网络
    /// <summary>
    /// Asks the grid to refresh when the player's mall records arrive; cells read purchase counts
    /// from those records.
    /// </summary>
    void Toc_player_mall_record(toc_player_mall_record tocData)
    {
       m_Items.UpdateView();
    }
    #endregion
}
