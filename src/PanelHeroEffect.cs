/*
 * Lists the effect items open to the selected hero as mall entries, with details for the selected
 * entry and Use and Buy buttons. UpdateView builds the list from the hero's configured effect ids
 * and shows the equip count and the active effect. OnItemSelected fills the detail area and
 * decides which buttons appear. Use equips the depot copy of the selected item on the hero, and
 * Buy opens the purchase popup for it. The list reloads on shop item data updates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelHeroEffect : BasePanel
{
    private RectTransform m_tranGroup;
    private DataGrid m_dataGrid;
    private Button m_btnUse;
    private Button m_btnBuy;
    private Text m_txtTip;
    private Text m_txtCount;
    private Text m_txtDesc;
    private Text m_txtName;
    private Text m_txtItemDesc;
    private Image m_imgItem;

    public PanelHeroEffect()
    {
        SetPanelPrefabPath("viewHeroEffect");
    }

    public override void Init()
    {
        m_tranGroup = m_tran.Find("group").GetComponent<RectTransform>();
        m_txtCount = m_tran.Find("group/txtCount").GetComponent<Text>();
        m_txtDesc = m_tran.Find("group/txtDesc").GetComponent<Text>();
        m_dataGrid = m_tran.Find("group/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("group/ScrollDataGrid/content/item"), typeof(ItemRenderShopItem));
        m_dataGrid.useLoopItems = true;
        m_dataGrid.autoSelectFirst = false;

        m_btnUse = m_tran.Find("btns/btnUse").GetComponent<Button>();
        m_btnBuy = m_tran.Find("btns/btnBuy").GetComponent<Button>();
        m_txtTip = m_tran.Find("txtTip").GetComponent<Text>();
        m_txtName = m_tran.Find("groupItem/txtName").GetComponent<Text>();
        m_txtItemDesc = m_tran.Find("groupItem/txtDesc").GetComponent<Text>();
        m_imgItem = m_tran.Find("groupItem/imgItem").GetComponent<Image>();
    }

    public override void InitEvent()
    {
        m_dataGrid.onItemSelected += OnItemSelected;
        UGUIClickHandler.Get(m_btnUse.gameObject).onPointerClick = OnBtnUseClick;
        UGUIClickHandler.Get(m_btnBuy.gameObject).onPointerClick = OnBtnBuyClick;

        AddEventListener("ui_shop_item_data_update", delegate { UpdateView(); });
    }

    /// <summary>
    /// Does nothing without a selection; otherwise equips the depot item that has the selected mall
    /// entry's item id on PanelHero.SelectedHeroId.
    /// </summary>
    void OnBtnUseClick(GameObject target, PointerEventData eventData)
    {
        ConfigMallLine mallCfg = m_dataGrid.SelectedData<ConfigMallLine>();
        if (mallCfg == null)
        {
            return;
        }

        p_item pitem = ItemDataManager.GetDepotItem(mallCfg.ItemId);
        Game.PlayerProxy.EquipItem(PanelHero.SelectedHeroId, pitem.uid);
    }

    void OnBtnBuyClick(GameObject target, PointerEventData eventdata)
    {
        ConfigMallLine mallCfg = m_dataGrid.SelectedData<ConfigMallLine>();
        if (mallCfg == null)
        {
            return;
        }

        // Opens PanelBuyItem as a popup with the selected mall entry as its only parameter.
        UIManager.PopPanel<PanelBuyItem>(new object[] { mallCfg }, true, null, false, LayerType.POP, true, 0.5f);
    }

    void OnItemSelected(object renderData)
    {
        ConfigMallLine itemConfig = renderData as ConfigMallLine;
        ConfigItemLine eiConfig = itemConfig == null ? null : ItemDataManager.GetItem(itemConfig.ItemId);
        // An empty selection, or an item id with no item config, clears the detail area and hides
        // both buttons.
        if (itemConfig == null || eiConfig == null)
        {
            ExtendFuncHelper.TrySetActive(m_btnUse.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_btnBuy.gameObject, false);
            m_txtTip.enabled = false;
            m_txtName.text = "";
            m_txtItemDesc.text = "";
            m_imgItem.enabled = false;
            return;
        }

        // The tip text, the item's description of how to get it, is only shown for items that are
        // not on sale.
        bool isNProduct = itemConfig.MoneyType == EnumMoneyType.NON_SALE;

        p_item pitem = ItemDataManager.GetDepotItem(itemConfig.ItemId);

        // Each button's visibility comes from ItemDataManager checks on the depot item for this
        // hero.
        ExtendFuncHelper.TrySetActive(m_btnUse.gameObject, ItemDataManager.CanUse(pitem, PanelHero.SelectedHeroId));
        ExtendFuncHelper.TrySetActive(m_btnBuy.gameObject, ItemDataManager.CanBuy(pitem, eiConfig, itemConfig));

        m_txtTip.enabled = isNProduct;
        m_txtTip.text = eiConfig.GetMethodDesc;
        m_txtName.text = itemConfig.Name;
        m_txtItemDesc.text = eiConfig.Desc;
        ExtendFuncHelper.SetSprite(m_imgItem, ResourceManager.LoadIcon(eiConfig.Icon));
        m_imgItem.enabled = true;
    }

    public override void OnShow()
    {
        m_tranGroup.anchoredPosition = new Vector2(-150, 0);
        Alpha = 0;
        TweenAnchoredPosition.Begin(m_tranGroup.gameObject, 0.2f, Vector2.zero);
        TweenPanelAlpha.Begin(m_go, this, 0.2f, 1);
        NewRecordHelper.SetNewRecordRedPoint(false);

        m_dataGrid.ClearSelectedData();
        // Passing true selects the entry already equipped on the hero once the list is built.
        UpdateView(true);
        m_dataGrid.ResetScrollPosition(0);

        (ParentPanel as PanelHero).SetPropVisible(false);
    }

    void UpdateView(bool selectEquiped = false)
    {
        int equipCount;
        // GetMallItemsByItemIdArr fills equipCount alongside the list of mall entries for the
        // hero's effect ids.
        int[] effects = ConfigManager.GetConfig<ConfigHeroAttr>().GetLine(PanelHero.SelectedHeroId).Effects;
        List<ConfigMallLine> mallConfigs = ItemDataManager.GetMallItemsByItemIdArr(effects, out equipCount);
        mallConfigs.Sort(ItemDataManager.OnEquipSort);
        m_dataGrid.UpdateData = mallConfigs.ToArray();
        if (selectEquiped)
        {
            // Only the first equipped entry in sorted order is selected.
            for (int i = 0; i < mallConfigs.Count; i++)
            {
                p_item pitem = ItemDataManager.GetDepotItem(mallConfigs[i].ItemId);
                if (ItemDataManager.IsEquiped(pitem, PanelHero.SelectedHeroId))
                {
                    m_dataGrid.Select(mallConfigs[i]);
                    break;
                }
            }
        }
        // Shows equipCount against the number of listed entries, so 2 of five entries gives "2/5".
        m_txtCount.text = equipCount + "/" + mallConfigs.Count;
        // The description line names the hero's current effect, or stays blank when the hero has
        // none.
        p_item pitemEffect = ItemDataManager.GetHeroEffect(PanelHero.SelectedHeroId);
        if (pitemEffect != null)
        {
            ConfigMallLine mallCongfig = ItemDataManager.GetMallItem(pitemEffect.item_id);
            m_txtDesc.text = mallCongfig.Name;
        }
        else
        {
            m_txtDesc.text = "";            
        }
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
