/*
 * Shows a purchase dialog for one hero mall entry. OnShow takes a HeroMallData from the first
 * panel parameter, wraps each of its cost entries in a PriceData, and feeds the same rows to a
 * cost grid and a button grid. Selecting a button runs buyItem, which works out the price, asks
 * for confirmation and sends a buy request naming the mall ID and the one-based cost index. An
 * active discount for the same money type replaces the listed price. The buy reply shows a success
 * tip and closes the panel; Init has to run before InitEvent and OnShow, since both use the grids
 * it creates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelBuyWeapon : BasePanel
{
    /// <summary>
    /// Registers the prefab path and preloads the same prefab as a UI resource so the panel can be
    /// built from it.
    /// </summary>
    public PanelBuyWeapon()
    {
        SetPanelPrefabPath("UI/Mall/PanelBuyWeapon");
        AddPreLoadRes("UI/Mall/PanelBuyWeapon", EResType.UI);
    }

    private Text m_heroName;

    private Image m_heroImg;

    private DataGrid m_costGrid;

    private DataGrid m_buyGrid;

    /// <summary>
    /// Hero and mall configuration for the entry being bought; set in OnShow from the first
    /// parameter and read by buyItem.
    /// </summary>
    private HeroMallData data;

    public override void Init()
    {
        m_heroName = m_tran.Find("headbg/name").GetComponent<Text>();
        m_heroImg = m_tran.Find("headbg/icon").GetComponent<Image>();

        // Both grids are added at runtime and use an existing child as the template for their
        // rows; autoSelectFirst is off on both so no row starts selected.
        m_costGrid = m_tran.Find("costGrid/content").gameObject.AddComponent<DataGrid>();
        m_costGrid.SetItemRender(m_tran.Find("costGrid/content/ItemCost").gameObject, typeof(ItemCost));
        m_costGrid.autoSelectFirst = false;

        m_buyGrid = m_tran.Find("btnGrid/content").gameObject.AddComponent<DataGrid>();
        m_buyGrid.SetItemRender(m_tran.Find("btnGrid/content/itemBuy").gameObject, typeof(ItemBuy));
        m_buyGrid.autoSelectFirst = false;
    }

    public override void InitEvent()
    {
        // Selecting a row in the button grid is how a purchase starts; the row's PriceData is
        // passed to buyItem.
        m_buyGrid.onItemSelected += buyItem;

        UGUIClickHandler.Get(m_tran.Find("close").gameObject).onPointerClick += delegate (GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            HidePanel();
        };
    }

    /// <summary>
    /// Handles every CostGroup entry whose money type matches the chosen row, showing one
    /// confirmation per match. The cost starts as the row's listed price and is replaced by the
    /// price of any DiscountGroup entry with the same money type whose window is still open, the
    /// last such entry winning; e.g. a listed 500 with an open discount of 400 for that money type
    /// shows 400.
    /// </summary>
    void buyItem(object renderData)
    {
        PriceData info = renderData as PriceData;
        if (info == null) return;
        for(int i=0;i< data.malldata.CostGroup.Length; i++)
        {
            if(info.costdata.moneytype == data.malldata.CostGroup[i].moneytype)
            {
                int cost = 0;
                cost = info.costdata.price;
                for(int k = 0; k < data.malldata.DiscountGroup.Length; k++)
                {
                    if (info.costdata.moneytype == data.malldata.DiscountGroup[k].moneytype && CheckDiscountInTime(data.malldata.DiscountGroup[k])>0)
                    {
                        cost = data.malldata.DiscountGroup[k].price;
                    }
                }
                // Copied into a local so each confirmation closure keeps this iteration's
                // position; it is sent one-based, so the second cost entry (i = 1) goes out as
                // money_type_index 2.
                int index = i;
                // Vouchers are checked here against the discounted cost; other currencies go
                // through Game.PlayerProxy.CheckMoney after confirming.
                if (info.costdata.moneytype == EnumMoneyType.VOUNCH)
                {
                    // When the voucher balance is below the cost, the user is offered the recharge
                    // panel instead of a buy request.
                    if (Data.Instance.vounch < cost)
                    {
                        string desc1 = string.Format("Not enough Vouchers. Top up now?");
                        string confirm1 = "Confirm";
                        string cancel1 = "Cancel";
                        UIManager.ShowTipPanel(desc1, delegate ()
                        {
                            UIManager.PopPanel<PanelRecharge>();
                        }, null, false, true, confirm1, cancel1);
                    }
                    else
                    {
                        string desc = string.Format("Spend {0}{1} to buy the hero <color=cyan>{2}</color>?", cost.ToString(), ItemDataManager.GetMoneyIconNameZN(info.costdata.moneytype), data.herodata.DispName);
                        string confirm = "Confirm";
                        string cancel = "Cancel";
                        UIManager.ShowTipPanel(desc, delegate
                        {
                            NetLayer.Send(new tos_player_buy_mall_item() {
                                cnt = 1,
                                mall_id = data.malldata.ID,
                                money_type_index = index + 1
                            });
                        }, null, false, true, confirm, cancel);
                    }
                }
                else
                {
                    string desc = string.Format("Spend {0}{1} to buy the hero <color=cyan>{2}</color>?", cost.ToString(), ItemDataManager.GetMoneyIconNameZN(info.costdata.moneytype), data.herodata.DispName);
                    string confirm = "Confirm";
                    string cancel = "Cancel";
                    UIManager.ShowTipPanel(desc, delegate
                    {
                        // Runs only after the user confirms; the request is sent only when
                        // CheckMoney passes for the cost entry's listed price and money type.
                        if (Game.PlayerProxy.CheckMoney(info.costdata.price, info.costdata.moneytype, null)) {
                            NetLayer.Send(new tos_player_buy_mall_item() {
                                cnt = 1,
                                mall_id = data.malldata.ID,
                                money_type_index = index + 1
                            });
                        }
                        
                    }, null, false, true, confirm, cancel);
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

    public override void OnShow()
    {
        if (HasParams(1))
        {
            // One PriceData per cost entry, in CostGroup order, so row positions line up with the
            // index buyItem sends.
            data = m_params[0] as HeroMallData;
            List<PriceData> list = new List<PriceData>();
            for (int i=0;i< data.malldata.CostGroup.Length;i++)
            {
                PriceData pdata = new PriceData();
                pdata.costdata = data.malldata.CostGroup[i];
                list.Add(pdata);
            }
            // The nested loop writes each DiscountGroup entry into every row in turn, so every row
            // ends with the last discount entry as disdata; with no discounts, disdata is never
            // set.
            for(int k = 0; k < data.malldata.DiscountGroup.Length; k++)
            {
                for(int j = 0; j < list.Count; j++)
                {
                    list[j].disdata = data.malldata.DiscountGroup[k];
                }
            }
           
            m_costGrid.Data = list.ToArray();
            m_buyGrid.Data = list.ToArray();

            // The icon is first looked up by the mall item ID; when no sprite has that name, the
            // item config's Icon name is tried.
            Sprite heroImg = ResourceManager.LoadSprite("Icon", data.malldata.ItemId.ToString());
            if (heroImg == null) heroImg = ResourceManager.LoadSprite("Icon", ItemDataManager.GetItem(data.malldata.ItemId).Icon);
            ExtendFuncHelper.SetSprite(m_heroImg, heroImg);
            m_heroName.text = data.malldata.Name;
        }
    }

    public override void Update()
    {

    }

    /// <summary>
    /// Returns -1 when now is before startTime or after endTime, otherwise the whole days left
    /// rounded up: 2.3 days left gives 3, and exactly at endTime gives 0, which buyItem treats as
    /// no discount because it tests for a value above 0.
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
    /// Maps COIN to "Gold" and DIAMOND to "Diamond"; every other money type gets an empty string.
    /// </summary>
    public static string GetMoneyIconNameZN(EnumMoneyType type)
    {
        if (type == EnumMoneyType.COIN)
        {
            return "Gold";
        }
        else if (type == EnumMoneyType.DIAMOND)
        {
            return "Diamond";
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Handler for the buy reply: shows a success tip and closes the panel.
    /// </summary>
    void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        TipsManager.Instance.ShowTips("Successfully bought");
        HidePanel();
    }
}
