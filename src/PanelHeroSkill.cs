/*
 * Lists the selected hero's skills as mall entries in a scrolling grid, shows the chosen entry's
 * name, description and icon, and lets the player use or buy it. OnShow slides the group in while
 * fading the panel, clears the selection and calls UpdateView with selectEquiped set, so the skill
 * equipped on PanelHero.SelectedHeroId gets selected. Selecting a row runs OnItemSelected, which
 * shows the use and buy buttons according to the depot item's state. Use sends tos_player_use_item
 * and buy opens PanelBuyItem. The ui_shop_item_data_update event rebuilds the list without
 * reselecting.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelHeroSkill : BasePanel {
    
    private RectTransform m_tranGroup;
    private DataGrid m_dataGrid;
    private Button m_btnUse;
    private Button m_btnBuy;
    private Button m_btnBack;
    private Text m_txtTip;
    private Text m_txtCount;
    private Text m_txtDesc;
    private Text m_txtName;
    private Text m_txtItemDesc;
    private Image m_imgItem;
    
    public PanelHeroSkill() {
        SetPanelPrefabPath("count/viewHeroSkill");
    }

    public override void Init() {
        m_tranGroup = m_tran.Find("group").GetComponent<RectTransform>();
        m_txtCount = m_tran.Find("group/txtCount").GetComponent<Text>();
        m_txtDesc = m_tran.Find("group/txtDesc").GetComponent<Text>();
        // The DataGrid is added at runtime to the content node, and its child "item" is the
        // template rendered with ItemRenderShopItem for each row.
        m_dataGrid = m_tran.Find("group/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("group/ScrollDataGrid/content/item"), typeof(ItemRenderShopItem));
        m_dataGrid.useLoopItems = true;
        // With autoSelectFirst off, no row is chosen until UpdateView finds an equipped skill or
        // the player picks one.
        m_dataGrid.autoSelectFirst = false;
        m_btnUse = m_tran.Find("btns/btnUse").GetComponent<Button>();
        m_btnBuy = m_tran.Find("btns/btnBuy").GetComponent<Button>();
        m_btnBack = m_tran.Find("btnBack").GetComponent<Button>();
        m_txtTip = m_tran.Find("txtTip").GetComponent<Text>();

        m_txtName = m_tran.Find("groupItem/txtName").GetComponent<Text>();
        m_txtItemDesc = m_tran.Find("groupItem/txtDesc").GetComponent<Text>();
        m_imgItem = m_tran.Find("groupItem/imgItem").GetComponent<Image>();
    }

    public override void InitEvent() {
        m_dataGrid.onItemSelected += OnItemSelected;
        m_btnUse.Get().Click(OnBtnUseClick);
        m_btnBuy.Get().Click(OnBtnBuyClick);
        m_btnBack.Get().Click(OnBackBtnClick);
        AddEventListener("ui_shop_item_data_update", () => { UpdateView(); });

    }

    private void OnBtnUseClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData) {
        ConfigMallLine mallline = m_dataGrid.SelectedData<ConfigMallLine>();
        if (mallline == null)
            return;
        p_item p = ItemDataManager.GetDepotItem(mallline.ItemId);
        // The request carries the depot item's uid rather than the config item id, and targets the
        // hero selected in PanelHero.
        NetLayer.Send(new tos_player_use_item() { item_uid = p.uid, hero_id = PanelHero.SelectedHeroId });
    }

    private void OnBtnBuyClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata) {
        ConfigMallLine mallline = m_dataGrid.SelectedData<ConfigMallLine>();
        if (mallline == null)
            return;
        UIManager.PopPanel<PanelBuyItem>(new object[] { mallline }, true, null, false, LayerType.POP);
    }

    private void OnBackBtnClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData) {
        this.ShowGroupView<PanelHero>();
    }

    private void OnItemSelected(object renderData) {
        ConfigMallLine mallline = renderData as ConfigMallLine;
        ConfigItemLine item = mallline == null ? null : ItemDataManager.GetItem(mallline.ItemId);
        // A null row, or an item id with no item config, hides both buttons and the tip and blanks
        // the detail area, so details from an earlier row do not stay visible.
        if (mallline == null || item == null) {
            m_btnUse.gameObject.TrySetActive(false);
            m_btnBuy.gameObject.TrySetActive(false);
            m_txtTip.enabled = false;

            m_txtName.text = "";
            m_txtItemDesc.text = "";
            m_imgItem.enabled = false;
            return;
        }
        // The tip is only enabled for entries whose money type is NON_SALE, while its text always
        // comes from the item's GetMethodDesc.
        bool isNonSale32 = mallline.MoneyType == EnumMoneyType.NON_SALE;
        p_item p = ItemDataManager.GetDepotItem(mallline.ItemId);
        // p is passed to CanUse and CanBuy as returned, including null when the depot holds no
        // such item.
        m_btnUse.gameObject.TrySetActive(ItemDataManager.CanUse(p, PanelHero.SelectedHeroId));
        m_btnBuy.gameObject.TrySetActive(ItemDataManager.CanBuy(p, item, mallline));
        m_txtTip.enabled = isNonSale32;
        m_txtTip.text = item.GetMethodDesc;

        m_txtName.text = mallline.Name;
        m_txtItemDesc.text = item.Desc;

        m_imgItem.SetSprite(ResourceManager.LoadIcon(item.Icon));
        m_imgItem.enabled = true;
    }

    public override void OnShow() {
        // The group starts 188 units left of its resting x of 38 and tweens there over 0.2 s while
        // the panel alpha rises from 0, so every show replays the slide-in.
        m_tranGroup.anchoredPosition = new Vector2(-150, -63);
        Alpha = 0f;
        TweenAnchoredPosition.Begin(m_tranGroup.gameObject, 0.2f, new Vector3(38, -63, 0));
        TweenPanelAlpha.Begin(m_go, this, 0.2f);
        // The selection is cleared before UpdateView so the equipped-skill search selects afresh,
        // and the scroll is reset afterwards to start at the first row.
        m_dataGrid.ClearSelectedData();
        UpdateView(true);
        m_dataGrid.ResetScrollPosition(0, false);
    }

    private void UpdateView(bool selectEquiped = false) {
        // Skills holds the hero config's skill item ids. GetMallItemsByItemIdArr maps them to mall
        // entries and reports through activeCount how many are active, for the count label.
        int[] skills = ConfigManager.GetConfig<ConfigHero>().GetLine(PanelHero.SelectedHeroId).Skills;
        int activeCount;
        List<ConfigMallLine> skill = ItemDataManager.GetMallItemsByItemIdArr(skills, out activeCount);
        // The list is sorted before the grid receives it, so the selection loop below walks the
        // rows in display order.
        skill.Sort(ItemDataManager.OnEquipSort);
        m_dataGrid.UpdateData = skill.ToArray();
        // Only the first skill found equipped on the selected hero is selected. If none is
        // equipped, the grid stays without a selection.
        if (selectEquiped == true) {
            for (int i = 0; i < skill.Count; i++) {
                p_item item = ItemDataManager.GetDepotItem(skill[i].ItemId);
                if (ItemDataManager.IsEquiped(item, PanelHero.SelectedHeroId)) {
                    m_dataGrid.Select(skill[i]);
                    break;
                }
            }
        }
        // For example, 2 active out of 5 listed shows "2/5".
        m_txtCount.text = string.Format("{0}/{1}", activeCount, skill.Count);
        // txtDesc shows the mall name of the hero's current skill item, or is emptied when the
        // hero has none.
        p_item p = ItemDataManager.GetHeroSkill(PanelHero.SelectedHeroId);
        if (p != null) {
            ConfigMallLine mall = ItemDataManager.GetMallItem(p.item_id);
            m_txtDesc.text = mall.Name;
        } else {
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
