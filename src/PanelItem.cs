/*
 * Shows the shop's "OTHER" mall items in a looping grid, with a detail area and use and buy
 * buttons for the chosen entry. Init looks up child objects under the panel's transform and must
 * run before InitEvent, which attaches handlers to them. OnShow slides and fades the group in,
 * clears the selection and refills the grid, and the "ui_shop_item_data_update" event refills it
 * again. Choosing an entry fills in the name, description and icon, and shows each button only
 * when ItemDataManager allows that action for the item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelItem : BasePanel
{
    private RectTransform m_tranGroup;
    private DataGrid m_dataGrid;
    private Text m_txtName;
    private Text m_txtDesc;
    private Image m_imgItem;
    private Button m_btnUse;
    private Button m_btnBuy;

    public PanelItem()
        : base()
    {
        SetPanelPrefabPath("viewItem");
    }

    public override void Init()
    {
        m_tranGroup = m_tran.Find("group").GetComponent<RectTransform>();
        // The grid is added at runtime to the content node, and the "item" child under it is given
        // as the template for ItemRenderShopItem renders.
        m_dataGrid = m_tran.Find("group/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("group/ScrollDataGrid/content/item"), typeof(ItemRenderShopItem));
        m_dataGrid.useLoopItems = true;
        m_txtName = m_tran.Find("groupItem/txtName").GetComponent<Text>();
        m_txtDesc = m_tran.Find("groupItem/txtDesc").GetComponent<Text>();
        m_imgItem = m_tran.Find("groupItem/imgItem").GetComponent<Image>();
        m_btnUse = m_tran.Find("btns/btnUse").GetComponent<Button>();
        m_btnBuy = m_tran.Find("btns/btnBuy").GetComponent<Button>();
    }

    public override void InitEvent()
    {
        m_btnUse.gameObject.AddComponent<UGUIClickHandler>().onPointerClick = OnBtnUseClick;
        m_btnBuy.gameObject.AddComponent<UGUIClickHandler>().onPointerClick = OnBtnBuyClick;
        m_dataGrid.onItemSelected += OnItemSelected;
        AddEventListener("ui_shop_item_data_update", UpdateView);
        m_tran.Find("btnBack").gameObject.AddComponent<UGUIClickHandler>().onPointerClick = delegate(GameObject target, PointerEventData eventData) 
            { 
                UIManager.ShowPanel<PanelMain2>();
            };
    }

    private void OnBtnUseClick(GameObject target, PointerEventData eventData)
    {
        // With no selection this returns null, so a click then does nothing.
        ConfigMallLine line = m_dataGrid.SelectedData<ConfigMallLine>();
        if (line == null)
        {
            return;
        }
        p_item item = ItemDataManager.GetDepotItem(line.ItemId);
        ItemDataManager.UseItem(item);
    }

    private void OnBtnBuyClick(GameObject target, PointerEventData eventdata)
    {
        ConfigMallLine line = m_dataGrid.SelectedData<ConfigMallLine>();
        if (line == null)
        {
            return;
        }
        // The selected mall line is passed to the buy popup as its only argument.
        UIManager.PopPanel<PanelBuyItem>(new object[] { line });
    }

    private void OnItemSelected(object renderData)
    {
        ConfigMallLine line = renderData as ConfigMallLine;
        ConfigItemLine itemLine = line == null ? null : ItemDataManager.GetItem(line.ItemId);
        // A cleared selection, data that is not a ConfigMallLine, or an ItemId missing from the
        // item config all blank the details and hide both buttons.
        if (line == null || itemLine==null)
        {
            m_txtName.text = "";
            m_txtDesc.text = "";
            m_imgItem.enabled = false;
            ExtendFuncHelper.TrySetActive(m_btnUse.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_btnBuy.gameObject, false);
            return;
        }
            m_txtName.text = line.Name;
            m_txtDesc.text = itemLine.Desc;
            ExtendFuncHelper.SetSprite(m_imgItem, ResourceManager.LoadIcon(itemLine.Icon));
            m_imgItem.enabled = true;
            p_item item = ItemDataManager.GetDepotItem(line.ItemId);
            // Whether the use button shows depends on the hero currently selected in PanelHero.
            ExtendFuncHelper.TrySetActive(m_btnUse.gameObject, ItemDataManager.CanUse(item, PanelHero.SelectedHeroId));
            ExtendFuncHelper.TrySetActive(m_btnBuy.gameObject, ItemDataManager.CanBuy(item, itemLine, line));
    }

    public override void OnShow()
    {
        UIManager.GetPanel<PanelShop>().SetMoneyVisible(false);
        PanelHeroSkin.IsCopyWeapon = false;
        // The group starts 150 units to the left and fully transparent, then both tweens bring it
        // to the origin and to alpha 1 over 0.2 seconds.
        m_tranGroup.anchoredPosition = new Vector2(-150, -0);
        Alpha = 0;
        TweenAnchoredPosition.Begin(m_tranGroup.gameObject, 0.2f, Vector2.zero);
        TweenPanelAlpha.Begin(m_go, this, 0.2f, 1);
        // Clearing the selection before UpdateView means the refilled grid starts with nothing
        // chosen.
        m_dataGrid.ClearSelectedData();
        UpdateView();
        m_dataGrid.ResetScrollPosition(0, false);
    }

    private void UpdateView()
    {
        List<ConfigMallLine> heros = ItemDataManager.GetMallItemsByType("OTHER", "ALL");
        // The list is sorted with OnEquipSort before being copied into the grid as an array.
        heros.Sort(ItemDataManager.OnEquipSort);
        m_dataGrid.UpdateData = heros.ToArray();
    }

    public override void OnHide()
    {
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }
}
