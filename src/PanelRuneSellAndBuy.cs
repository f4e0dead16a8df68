/*
 * Shows one rune chip's name, attribute text, icon, buy price, sell price and owned count, and
 * lets the player buy or sell one unit. OnShow reads the chip ID from the first panel parameter
 * and fills every widget. UpdateView repeats the same fill from the stored runeId whenever
 * "ui_shop_item_data_update" fires. The sell handler checks isHave, which both refreshes set from
 * the depot count, and then sends a request for a single unit. Toc_player_sell_rune turns the
 * reply's money amounts into one item popup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelRuneSellAndBuy : BasePanel
{
    Text m_txtName;
    Text m_txtDesc;
    Image m_imgIcon;
    Text m_txtHasNum;
    Text m_txtBuyPrice;
    Text m_txtSellPrice;

    Button m_btnBuy;
    Button m_btnSell;

    /// <summary>
    /// Set by OnShow and UpdateView from ItemDataManager.GetDepotItemNum; while it is false the
    /// sell click returns at once.
    /// </summary>
    bool isHave = false;

    /// <summary>
    /// Config line for runeId, reloaded on each refresh; the sell handler reads its ID and
    /// RareType.
    /// </summary>
    ConfigItemRuneLine citL;
    int runeId = 0;
    int _timer;
    public PanelRuneSellAndBuy()
    {
        SetPanelPrefabPath("UI/Rune/PanelRuneSellAndBuy");
        AddPreLoadRes("UI/Rune/PanelRuneSellAndBuy", EResType.UI);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/Rune", EResType.Atlas);
    }

    public override void Init()
    {
        m_txtName = m_tran.Find("runeName").GetComponent<Text>();
        m_txtDesc = m_tran.Find("attrDesc").GetComponent<Text>();
        m_imgIcon = m_tran.Find("icon").GetComponent<Image>();
        m_txtHasNum = m_tran.Find("hasNum").GetComponent<Text>();

        m_txtBuyPrice = m_tran.Find("txtBuyPrice").GetComponent<Text>();
        m_txtSellPrice = m_tran.Find("txtSellPrice").GetComponent<Text>();

        m_btnBuy = m_tran.Find("btnBuy").GetComponent<Button>();
        m_btnSell = m_tran.Find("btnSell").GetComponent<Button>();
    }

    public override void InitEvent()
    {
        m_tran.Find("btnClose").Get().Add((go, eventData) =>
        {
            HidePanel();
        });
        m_btnBuy.gameObject.Get().Add((go, eventData) =>
        {
            // With no mall entry for the chip the click does nothing; otherwise the mall line is
            // passed to PanelBuyItem.
            ConfigMallLine cml = ItemDataManager.GetMallItem(runeId);
            if (cml == null) return;
            UIManager.PopPanel<PanelBuyItem>(new object[] { cml }, true, null);
        });
        m_btnSell.gameObject.Get().Add((go, eventData) =>
        {
            if (!isHave)
                return;

            // All three paths sell one unit of the depot item found by runeId. The first sends
            // directly. The second asks for confirmation first when RareType is 5. The third asks
            // for confirmation with a prompt saying the chip is equipped, and is taken when this
            // rune depot count is zero even though isHave is set.
            if (ItemDataManager.GetDepotRuneItemNum(citL.ID) > 0)
            {
                if (citL.RareType == 5)
                    UIManager.ShowTipPanel("Confirm to sell precious Lv.5 chip?", () =>
                    {
                        NetLayer.Send(new tos_player_sell_rune() { uids = new int[] { ItemDataManager.GetDepotItem(runeId).uid }, amounts = new int[] { 1 } });
                    });
                else
                    {
                    NetLayer.Send(new tos_player_sell_rune() { uids = new int[] { ItemDataManager.GetDepotItem(runeId).uid }, amounts = new int[] { 1 } });
                }
            }
            else
                UIManager.ShowTipPanel("The target chip is equipped. Confirm to sell?", () =>
                {
                    NetLayer.Send(new tos_player_sell_rune() { uids = new int[] { ItemDataManager.GetDepotItem(runeId).uid }, amounts = new int[] { 1 } });
                });
        });

        AddEventListener("ui_shop_item_data_update", () =>
        {
            UpdateView();
        });
    }

    private void UpdateView()
    {
        citL = ConfigManager.GetConfig<ConfigItemRune>().GetLine(runeId);
        m_txtName.text = string.Format("Lv.{0} Chip: {1}", citL.RareType, citL.DispName);
        ExtendFuncHelper.SetSprite(m_imgIcon, ResourceManager.LoadSprite(AtlasName.Rune, citL.Icon));
        m_txtDesc.text = RuneDataManager.GerRuneAttr(citL.ID);

        ConfigMallLine cml = ItemDataManager.GetMallItem(runeId);
        // If there is no mall entry or it has no cost groups, the buy price shows "0".
        m_txtBuyPrice.text = cml != null && cml.CostGroup.Length > 0 ? cml.CostGroup[0].price.ToString() : "0";
        // The sell price comes from the rune config, while the buy price comes from the first cost
        // group of the mall line.
        m_txtSellPrice.text = citL.SellPrice.ToString();

        int num = ItemDataManager.GetDepotItemNum(citL.ID);
        if (num > 0)
        {
            m_txtHasNum.text = string.Format("Have {0}", num);
            // The grey shader, the button's enabled flag and isHave are switched together, so the
            // button's look matches the click check.
            Util.SetGoGrayShader(m_btnSell.gameObject, false);
            m_btnSell.enabled = true;
            isHave = true;
        }
        else
        {
            m_txtHasNum.text = "Haven't had";
            m_btnSell.enabled = false;
            isHave = false;
            Util.SetGoGrayShader(m_btnSell.gameObject, true);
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
        // With no parameters the panel keeps whatever runeId and widget contents it already had.
        if (!HasParams())
        {
            return;
        }

        // m_params[0] must hold a boxed int chip ID, or the cast throws.
        runeId = (int)m_params[0];


        citL = ConfigManager.GetConfig<ConfigItemRune>().GetLine(runeId);
        m_txtName.text = string.Format("Lv.{0} Chip: {1}", citL.RareType, citL.DispName);
        ExtendFuncHelper.SetSprite(m_imgIcon, ResourceManager.LoadSprite(AtlasName.Rune, citL.Icon));
        m_txtDesc.text = RuneDataManager.GerRuneAttr(citL.ID);

        ConfigMallLine cml = ItemDataManager.GetMallItem(runeId);
        m_txtBuyPrice.text = cml != null && cml.CostGroup.Length > 0 ? cml.CostGroup[0].price.ToString() : "0";
        m_txtSellPrice.text = citL.SellPrice.ToString();

        int num = ItemDataManager.GetDepotItemNum(citL.ID);
        if (num > 0)
        {
            m_txtHasNum.text = string.Format("Have {0}", num);
            Util.SetGoGrayShader(m_btnSell.gameObject, false);
            m_btnSell.enabled = true;
            isHave = true;
        }
        else
        {
            m_txtHasNum.text = "Haven't had";
            m_btnSell.enabled = false;
            Util.SetGoGrayShader(m_btnSell.gameObject, true);
            isHave = false;
        }
    }

    public override void Update()
    {
    }

    void Toc_player_sell_rune(toc_player_sell_rune data)
    {
        var temp = new List<CDItemData>();
        int coin = 0;
        // The amounts are summed into one count, so money_amount of {100, 50} gives a single entry
        // with item_cnt 150.
        foreach (var pp in data.money_amount)
            coin = coin + pp;
        CDItemData item = new CDItemData(5008);
        item.sdata.item_cnt = coin;
        item.extend = 5008;
        ConfigItemLine itemld = ItemDataManager.GetItem(5008);
        // Only these three item types take the config display name as their override name.
        if (itemld.Type == EItemType.DEBRIS || itemld.Type == EItemType.NoConsumed || itemld.Type == EItemType.GIFT)
            item.overrideName = itemld.DispName;
        temp.Add(item);
        //获得物品提示  
        UIManager.PopPanel<PanelGetItemSimple>(new object[] { temp.ToArray(), null, null, -1, ItemDataManager.item_added_temp_record.value.ToArray(), 0 }, true, this);
    }
}
