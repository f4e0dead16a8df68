/*
 * Shows the player's bag as a grid of ItemBagCell renderers split into tabs, with a detail area
 * for the selected entry. Init caches the widgets and creates the DataGrid, and InitEvent wires
 * the buttons and tab toggles. OnShow switches on the first toggle and fills the grid with
 * ShowTab("ALL"). A tab click passes the toggle's GameObject name to ShowTab, which builds that
 * tab's p_item array and remembers the name so the "ui_shop_item_data_update" event can rebuild
 * the same tab. Picking a cell stores it in m_selectItem and refreshes the detail area; Use and
 * Sell open other panels for that item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
/// <summary>
/// backpack panel
/// </summary>
public class PanelBag : BasePanel {

	private Toggle[] tabBars;
	private DataGrid bagGrid;
	/// <summary>
	/// Last item picked in the grid; the detail area, UseClick and SellClick all act on it.
	/// </summary>
	private p_item m_selectItem;
	private GameObject itemGo;
	private Text itemName_txt;
	private Text itemDes_txt;
	private Text itemNum_txt;
	private Text itemPrice_txt;
	private Image itemIcon_img;
	private GameObject btnSell;
	private GameObject btnUse;

	private GameObject btnSend;
	/// <summary>
	/// Price area and not-sellable marker; UpdateView shows exactly one of them for a selected item
	/// and hides both when nothing is selected.
	/// </summary>
	private GameObject canSellGo;
	private GameObject noSellGo;

	/// <summary>
	/// Last tab passed to ShowTab; the data-update listener rebuilds the grid with it.
	/// </summary>
	private string currentTabName;
	public PanelBag()
	{
		// Preloads the Icon and Role atlases because both the cells and the detail icon load
		// sprites from them.
		SetPanelPrefabPath("UI/Bag/PanelBag");
		AddPreLoadRes("Atlas/Icon", EResType.Atlas,0);
		AddPreLoadRes("Atlas/Role", EResType.Atlas,0);
		AddPreLoadRes("UI/Bag/PanelBag", EResType.UI,0);
	}
    public override void Init()
    {
        // Toggles are collected in hierarchy order; index 0 is the one OnShow turns on, and each
        // toggle's GameObject name must match a ShowTab case.
        tabBars = m_tran.Find("tabBar/content").GetComponentsInChildren<Toggle>();
        // The DataGrid is added at runtime and clones the Render child with an ItemBagCell on it;
        // onItemSelected delivers the chosen cell's data object.
        bagGrid = m_tran.Find("itemScroll/itemContent").gameObject.AddComponent<DataGrid>();
        bagGrid.SetItemRender(m_tran.Find("itemScroll/itemContent/Render").gameObject, typeof(ItemBagCell));
        bagGrid.onItemSelected += this.OnItemSelect;

        itemGo = m_tran.Find("itemGo").gameObject;
        itemName_txt = m_tran.Find("itemGo/itemName_txt").GetComponent<Text>();
        itemDes_txt = m_tran.Find("itemGo/itemDes_txt").GetComponent<Text>();
        itemNum_txt = m_tran.Find("itemGo/itemNum_txt").GetComponent<Text>();
        // The price label lives under canSellGo, not itemGo, so it hides together with the price
        // area.
        itemPrice_txt = m_tran.Find("canSellGo/itemPrice_txt").GetComponent<Text>();
        itemIcon_img = m_tran.Find("itemGo/itemIcon_img").GetComponent<Image>();
        btnSell = m_tran.Find("itemGo/btn/btnSell").gameObject;
        btnUse = m_tran.Find("itemGo/btn/btnUse").gameObject;

        this.btnSend = m_tran.Find("itemGo/btn/btnSend").gameObject;

        canSellGo = m_tran.Find("canSellGo").gameObject;
        noSellGo = m_tran.Find("noSellGo").gameObject;
    }
    public override void InitEvent()
    {
        UGUIClickHandler.Get(this.btnSell).onClick += this.SellClick;
        UGUIClickHandler.Get(this.btnUse).onClick += this.UseClick;
        // Send only opens the friend panel and passes no item.
        UGUIClickHandler.Get(this.btnSend).onClick += (target, data) => {
            UIManager.ShowPanel<PanelFriend>();
        };
        UGUIClickHandler.Get(m_tran.Find("btnBack").gameObject).onClick += this.BackClick;
        for(int i=0;i<this.tabBars.Length;i++)
        {
            // All toggles share one handler, and the tab is identified by the clicked object's
            // name.
            UGUIClickHandler.Get(this.tabBars[i]).onClick += this.TabBarClick;
        }

        // Rebuilds the open tab so the grid reflects changed items; the detail area is not
        // refreshed here.
        AddEventListener("ui_shop_item_data_update", () => {
            ShowTab(currentTabName);
        });
	}
    private void BackClick(GameObject target, PointerEventData eventData)
    {
        UIManager.ShowPanel<PanelMain2>();
    }

    /// <summary>
    /// when an item is selected
    /// </summary>
    private void OnItemSelect(object renderData)
    {
        // The cast uses "as", so data that is not a p_item becomes null and UpdateView hides the
        // detail area.
        p_item info = renderData as p_item;
        m_selectItem = info;
        ExtendFuncHelper.TrySetActive(itemGo, true);
        UpdateView(m_selectItem);
    }

    /// <summary>
    /// update the view
    /// </summary>
    private void UpdateView(p_item m_selectItem)
    {
        // With no selection, the detail area, price area and not-sellable marker are all hidden.
        if (m_selectItem == null)
        {
            ExtendFuncHelper.TrySetActive(canSellGo, false);
            ExtendFuncHelper.TrySetActive(noSellGo, false);

            ExtendFuncHelper.TrySetActive(itemGo, false);
        }
        else
        {
            // Use is re-enabled each time because the item-5031 branch below hides it.
            ExtendFuncHelper.TrySetActive(btnUse, true);
            ExtendFuncHelper.TrySetActive(itemGo, true);
            ConfigItemLine data = ItemDataManager.GetItem(m_selectItem.item_id);
            // The detail background uses the same grade-based sprite name as the cells.
            ExtendFuncHelper.SetSprite(itemGo.GetComponent<Image>(), ResourceManager.LoadSprite("Icon", "item_cell_bg_"+data.Grade));
            this.itemName_txt.text = data.DispName;
            this.itemDes_txt.text = data.Desc;
            this.itemNum_txt.text = m_selectItem.item_cnt.ToString();
            // For exp cards the icon comes from the second UseParam field: a hero portrait when
            // the first field is "1", otherwise another item's icon. A failed lookup logs a config
            // error and leaves the icon unchanged.
            if (data is ConfigItemOtherLine && data.SubType == Consts.s_item_subtype_exp)
            {
                ConfigItemOtherLine info = (data as ConfigItemOtherLine);
                string[] usePars = info.UseParam.Split(';');
                if (usePars[0] == "1")
                {
                    var c = ConfigManager.GetConfig<ConfigHero>().GetLine(int.Parse(usePars[1]));
                    if (c != null)
                    {
                        ExtendFuncHelper.SetSprite(itemIcon_img, ResourceManager.LoadSprite("Role", c.Icon));
                    }
                    else
                    {
                        Logger.Error(string.Format("体验卡UseParam 配置错误:ID={0},UseParam={1}", info.ID, info.UseParam));
                    }

                }
                else
                {
                    var c = ItemDataManager.GetItem(int.Parse(usePars[1]));
                    if (c != null)
                    {
                        ExtendFuncHelper.SetSprite(itemIcon_img, ResourceManager.LoadSprite("Icon", c.Icon));
                    }
                    else
                    {
                        Logger.Error(string.Format("体验卡UseParam 配置错误:ID={0},UseParam={1}", info.ID, info.UseParam));
                    }
                }
            }else
            {
                ExtendFuncHelper.SetSprite(itemIcon_img, ResourceManager.LoadSprite("Icon", data.Icon));
            }
            // An item is sellable when SellGet has entries, and its second element is shown as the
            // price; for example, SellGet {a, 200} shows "200".
            bool needPay = data.SellGet != null && data.SellGet.Length > 0;
            ExtendFuncHelper.TrySetActive(btnSell, needPay);
            ExtendFuncHelper.TrySetActive(canSellGo, needPay);
            ExtendFuncHelper.TrySetActive(noSellGo, !needPay);
            if (needPay)
            {
                itemPrice_txt.text = data.SellGet[1].ToString();
            }

            // For item id 5031 only Send is shown, whatever needPay decided for Sell; every other
            // item hides Send.
            if (m_selectItem.item_id == 5031)
            {
                ExtendFuncHelper.TrySetActive(this.btnSell, false);
                ExtendFuncHelper.TrySetActive(this.btnUse, false);
                ExtendFuncHelper.TrySetActive(this.btnSend, true);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(this.btnSend, false);
            }
        }
    }
    #region click

    /// <summary>
    /// function to use
    /// </summary>
    private void UseClick(GameObject target, PointerEventData eventData)
    {
        // Dispatch is checked in order: a gift subtype of s_Item_Type opens the rune view, then
        // three UseType strings each open their own panel, and anything else opens the generic use
        // panel with the selected item.
        ConfigItemLine data = ItemDataManager.GetItem(m_selectItem.item_id);
        if (data.Type == Consts.s_Item_Type && data.SubType == Consts.s_Item_Subtype_Gift)
        {
            PanelMain2.OpenRune();
        }
        else if (data.UseType == "rename_role")
        {
            UIManager.PopPanel<PanelRename>();
        }
        else if (data.UseType == "rename_corps")
        {
            // Renaming a corps requires both membership and leadership; otherwise a tip is shown
            // and nothing opens.
            if (!CorpsDataManager.IsJoinCorps() || !CorpsDataManager.IsLeader())
            {
                TipsManager.Instance.ShowTips("You are not Leader,can't use it");
                return;
            }
            UIManager.PopPanel<PanelCorpsRename>();
        }else if(data.UseType == "laba")
        {
            // The input panel is pushed onto the Tip layer.
            UIManager.PopPanel<PanelLabaInput>(null, true, null, false, LayerType.Tip);
        } else
        {
            UIManager.PopPanel<PanelItemUse>(new object[] { m_selectItem });
        }
    }

    /// <summary>
    /// the button sells
    /// </summary>
    private void SellClick(GameObject target, PointerEventData eventData)
    {
        // The sell panel receives the selected item as its only parameter.
        UIManager.PopPanel<PanelItemSell>(new object[] { m_selectItem });
    }

    /// <summary>
    /// select the view label
    /// </summary>
    private void TabBarClick(GameObject target, PointerEventData eventData)
    {
        ShowTab(target.name);
    }

    /// <summary>
    /// show Tab
    /// </summary>
    private void ShowTab(string tabName)
    {
        // The name is stored before the switch, so an unknown tab name is remembered but leaves
        // the grid unchanged.
        currentTabName = tabName;
        switch (tabName)
        {
            case "ALL":
                {
                    // "ALL" concatenates five queries in a fixed order: runes, all ITEMS, then
                    // hero, skin and weapon-skin souls.
                    var items = ItemDataManager.GetBagShowItemsByType("EQUIP", "RUNE");
                    List<p_item> dataList = new List<p_item>(items);

                    items = ItemDataManager.GetBagShowItemsByType("ITEMS", "ALL");
                    dataList.AddRange(items);

                    items = ItemDataManager.GetBagShowItemsByType("MONEY", "HERO_SOUL");
                    dataList.AddRange(items);

                    items = ItemDataManager.GetBagShowItemsByType("MONEY", "SKIN_SOUL");
                    dataList.AddRange(items);

                    items = ItemDataManager.GetBagShowItemsByType("MONEY", "WEAPON_SKIN_SOUL");
                    dataList.AddRange(items);

                    bagGrid.Data = dataList.ToArray();
                    break;
                }
            case "RecentGet":
            {
                // Builds the same five-part list as "ALL", then keeps only the newest entries.
                var items = ItemDataManager.GetBagShowItemsByType("EQUIP", "RUNE");
                List<p_item> dataList = new List<p_item>(items);

                items = ItemDataManager.GetBagShowItemsByType("ITEMS", "ALL");
                dataList.AddRange(items);

                items = ItemDataManager.GetBagShowItemsByType("MONEY", "HERO_SOUL");
                dataList.AddRange(items);

                items = ItemDataManager.GetBagShowItemsByType("MONEY", "SKIN_SOUL");
                dataList.AddRange(items);


                items = ItemDataManager.GetBagShowItemsByType("MONEY", "WEAPON_SKIN_SOUL");
                dataList.AddRange(items);

                // Sorting on the create_time difference puts larger (newer) times first.
                dataList.Sort((a, b) => (int)(b.create_time - a.create_time));

                // Caps the list at 30; for example, 45 entries become RemoveRange(30, 15), which
                // keeps the 30 newest.
                if(dataList.Count > 30)
                {
                    dataList.RemoveRange(30, dataList.Count - 30);
                }
                bagGrid.Data = dataList.ToArray();
                break;
            }
            case "Item":
                {
                    // Same as "ALL" without the rune query.
                    var items = ItemDataManager.GetBagShowItemsByType("ITEMS", "ALL");
                    List<p_item> dataList = new List<p_item>(items);

                    items = ItemDataManager.GetBagShowItemsByType("MONEY", "HERO_SOUL");
                    dataList.AddRange(items);

                    items = ItemDataManager.GetBagShowItemsByType("MONEY", "SKIN_SOUL");
                    dataList.AddRange(items);

                    items = ItemDataManager.GetBagShowItemsByType("MONEY", "WEAPON_SKIN_SOUL");
                    dataList.AddRange(items);

                    bagGrid.Data = dataList.ToArray();
                    break;
                }
            case "Gift":
                {
                    // Gift bags only, passed to the grid without copying.
                    var items = ItemDataManager.GetBagShowItemsByType("GIFTBAG", "ALL");
                    bagGrid.Data = items;
                    break;
                }
            case "Pratice":
                {
                    // Only ITEMS of the exp subtype, the same subtype that gets the practice badge
                    // in the cells.
                    var items = ItemDataManager.GetBagShowItemsByType("ITEMS", Consts.s_item_subtype_exp);
                    bagGrid.Data = items;
                    break;
                }
            case "ShowEffect":
                {
                    // Binds ItemDataManager.m_items directly, with no type filtering.
                    var items = ItemDataManager.m_items;
                    bagGrid.Data = items;
                    break;
                }
            case "Rune":
                {
                    // Runes only, using the same query that opens "ALL".
                    var items = ItemDataManager.GetBagShowItemsByType("EQUIP", "RUNE");
                    bagGrid.Data = items;
                    break;
                }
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
        // Turning the first toggle on only syncs the tab bar; the handlers are attached to clicks,
        // so the grid is filled by the explicit ShowTab call.
        tabBars[0].isOn = true;
        ShowTab("ALL");//First display all backpacks
    }
    public override void Update ()
	{
		
	}
}
