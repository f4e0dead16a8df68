/*
 * Shows the depot chips a hero can equip in a scrolling grid, filtered either by chip type or by
 * slot position, beside the hero's six equipped chip slots. Init builds the tab bars and slot
 * items, and InitEvent wires them up. Each filter change writes m_filterChipType or
 * m_filterChipPos, and then UpdateView reloads the grid and the slots. Picking a depot chip or a
 * slot opens a tooltip for it and for whatever is equipped in the matching slot. A multi-select
 * mode lets several chips be picked, priced in crystals and disassembled after the player
 * confirms.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelHeroChip : BasePanel
{
    private RectTransform m_tranGroup;
    private DataGrid m_dataGrid;
    private Tabbar m_tabbar;
    private Tabbar m_tabbarChipType;
    private Tabbar m_tabbarChipPos;
    private Tabbar m_tabbarChip;
    private Item[] m_itemChips;
    private Image m_imgSuit;
    private Text m_txtSuit;
    private Text m_txtMoney;
    /// <summary>
    /// Chip type filter taken from the type tab's name; set to 0 when the position tab group is
    /// made active.
    /// </summary>
    private int m_filterChipType;
    /// <summary>
    /// Slot filter from 1 to 6, or 0 for no slot filter.
    /// </summary>
    private int m_filterChipPos;
    private GameObject m_goMultiSelectMask;
    private Button m_btnMultiSelect;
    private Button m_btnExitMulti;
    private Button m_btnMultiResolve;
    private PanelToolTip m_panelToolTip;
    private PanelToolTipEquiped m_panelToolTipEquiped;

    public PanelHeroChip()
    {
        SetPanelPrefabPath("viewHeroChip");
        AddPreLoadPanel<PanelToolTip>();
        AddPreLoadPanel<PanelToolTipEquiped>();
    }

    public override void Init()
    {
        m_tranGroup = m_tran.Find("group").GetComponent<RectTransform>();
        m_dataGrid = m_tran.Find("group/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("group/ScrollDataGrid/content/item"), typeof(ItemRenderShopChip));
        m_dataGrid.useLoopItems = true;
        m_dataGrid.autoSelectFirst = false;

        m_tabbarChipType = m_tran.Find("group/tabbarChipType").gameObject.AddComponent<Tabbar>();
        // The tabs are named item0 to item3, so parsing the character at index 4 gives type values
        // 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            m_tabbarChipType.AddTab("item" + i);
        }
        m_tabbarChipPos = m_tran.Find("group/tabbarChipPos").gameObject.AddComponent<Tabbar>();
        // The position tabs are named item1 to item6, matching the slot numbers 1 to 6 used by
        // slots/slotN.
        for (int i = 0; i < 6; i++)
        {
            m_tabbarChipPos.AddTab("item" + (i + 1));
        }
        m_tabbar = m_tran.Find("group/tabbar").gameObject.AddComponent<Tabbar>();
        // The outer tab bar switches between the two filter groups by showing the tab bar object
        // tied to each tab.
        m_tabbar.AddTab("chipType", m_tabbarChipType.gameObject);
        m_tabbar.AddTab("chipPos", m_tabbarChipPos.gameObject);

        m_tabbarChip = m_tran.Find("slots").gameObject.AddComponent<Tabbar>();
        // Index i holds slots/slot(i+1); UpdateView fills the slots in order from the hero's
        // CHIP01 to CHIP06 equips.
        m_itemChips = new Item[6];
        for (int i = 0; i < m_itemChips.Length; i++)
        {
            Item item = m_tran.Find("slots/slot" + (i + 1)).gameObject.AddComponent<Item>();
            Image imgBg = item.GetComponent<Image>();
            Image imgIcon = item.transform.Find("Image").GetComponent<Image>();
            item.InitChip(imgBg, imgIcon);
            m_itemChips[i] = item;

            m_tabbarChip.AddTab("slot" + (i + 1));
        }

        m_imgSuit = m_tran.Find("suit/Image").GetComponent<Image>();
        m_txtSuit = m_tran.Find("suit/Text").GetComponent<Text>();

        m_txtMoney = m_tran.Find("money/Text").GetComponent<Text>();

        m_goMultiSelectMask = m_tran.Find("group/imgMultiSelectMask").gameObject;
        m_btnMultiSelect = m_tran.Find("btnMultiSelect").GetComponent<Button>();
        m_btnExitMulti = m_tran.Find("btnExitMulti").GetComponent<Button>();
        m_btnMultiResolve = m_tran.Find("btnMultiResolve").GetComponent<Button>();

        // Both tooltips start hidden and are only shown once a chip or a filled slot is chosen.
        m_panelToolTipEquiped = AddView<PanelToolTipEquiped>();
        m_panelToolTipEquiped.HidePanel();

        m_panelToolTip = AddView<PanelToolTip>();
        m_panelToolTip.HidePanel();
    }

    public override void InitEvent()
    {
        m_dataGrid.onItemSelected += OnItemSelected;
        AddEventListener("ui_shop_item_data_update", UpdateView);
        m_tabbar.onTabChange += OnTabChange;
        m_tabbarChipType.onTabChange += OnTabChipTypeChange;
        m_tabbarChipPos.onTabChange += OnTabChipPosChange;
        m_tabbarChip.onTabClick += OnTabChipClick;
        UGUIClickHandler.Get(m_btnMultiSelect).onPointerClick = delegate
        {
            // Entering multi-select mode shows the mask and swaps the enter button for the exit
            // and disassemble buttons; the exit handler below undoes each of these steps.
            m_dataGrid.multiSelectMode = true;
            ExtendFuncHelper.TrySetActive(m_goMultiSelectMask, true);
            ExtendFuncHelper.TrySetActive(m_btnMultiSelect.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_btnExitMulti.gameObject, true);
            ExtendFuncHelper.TrySetActive(m_btnMultiResolve.gameObject, true); 
        };
        UGUIClickHandler.Get(m_btnExitMulti).onPointerClick = delegate
        {
            m_dataGrid.multiSelectMode = false;
            ExtendFuncHelper.TrySetActive(m_goMultiSelectMask, false);
            ExtendFuncHelper.TrySetActive(m_btnMultiSelect.gameObject, true);
            ExtendFuncHelper.TrySetActive(m_btnExitMulti.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_btnMultiResolve.gameObject, false);
        };
        UGUIClickHandler.Get(m_btnMultiResolve).onPointerClick = delegate
        {
            // Sums the crystal yield over every selected chip, using its star rating and the level
            // and color of its first chip data entry.
            List<object> selectedItems = m_dataGrid.SelectedDatas();
            int totalIceCrystal = 0;
            if(selectedItems != null)
            {
                for(int i=0;i<selectedItems.Count;i++)
                {
                    p_item item = selectedItems[i] as p_item;
                    p_chip_data chipData = item.chip[0];
                    ConfigItemChipLine config = ItemDataManager.GetItem(item.item_id) as ConfigItemChipLine;
                    totalIceCrystal += ConfigManager.GetConfig<ConfigChipCrystal>().GetCrystal(config.Star, chipData.level, chipData.color);
                }
            }
            // No prompt appears when no crystals would be gained; otherwise one resolve request
            // per selected chip is sent after the player confirms.
            if (totalIceCrystal != 0 && selectedItems != null)
            {
                UIManager.ShowTipPanel("Disassemble to get"+totalIceCrystal+"crystals. Continue?",
                    () => 
                    {
                        // The lambda reads selectedItems when the confirmation fires and sends a
                        // tos_player_resolve_chip with each item's uid.
                        for (int i = 0; i < selectedItems.Count; i++)
                        {
                            var tos = new tos_player_resolve_chip();
                            tos.uid = (selectedItems[i] as p_item).uid;
                            NetClient.Send(tos);
                        }
                    });
            }
        };
    }

    /// <summary>
    /// Handles a click on an equipped slot named slotN; the click both drives the filter and shows
    /// the tooltip for what sits in that slot.
    /// </summary>
    void OnTabChipClick(string s)
    {      
        var content = m_tran.Find("slots/" + s);
        Toggle toggle = content.GetComponent<Toggle>();
        // Takes the digit after "slot", so "slot3" gives 3.
        int pos = int.Parse(s.Substring(4, 1));

        if (m_tabbar.CurTab.index == 0)
        {
            // In the type group the slot toggle acts as an extra slot filter, and turning it off
            // sets the filter back to 0.
            m_filterChipPos = toggle.isOn ? pos : 0;
        }
        else if(m_tabbar.CurTab.index == 1)
        {
            // In the position group the click selects the matching position tab at index pos - 1,
            // so "slot3" picks tab item3.
            m_tabbarChipPos.ShowTab(pos - 1);
        }

        Item item = m_tran.Find("slots/slot" + pos).GetComponent<Item>();
        if (item.HasContent)
        {
            ShowView(m_panelToolTipEquiped, new object[] { item.Pitem }, true);
        }
        else
        {
            m_panelToolTipEquiped.HidePanel();
        }

        UpdateView();
    }

    /// <summary>
    /// Switching the filter group resets the other group's filter, so a stale value from the hidden
    /// group is never combined with the new one.
    /// </summary>
    void OnTabChange(string s)
    {
        if (m_tabbar.CurTab.index == 0)
        {
            m_filterChipPos = 0;
            // The type group allows every slot toggle to be off, while the position group forbids
            // switching a slot off, so one slot stays selected.
            m_tabbarChip.SetAllTogglesOff();
            m_tabbarChipType.ShowTab(0, null, true);
        }
        else if(m_tabbar.CurTab.index == 1)
        {
            m_filterChipType = 0;
            m_tabbarChip.AllowSwitchOff(false);
            m_tabbarChipPos.ShowTab(0, null, true);
        }
    }

    void OnTabChipTypeChange(string s)
    {
        // "item2" gives type 2.
        m_filterChipType = int.Parse(s.Substring(4, 1));
        UpdateView();
    }

    void OnTabChipPosChange(string s)
    {
        m_filterChipPos = int.Parse(s.Substring(4, 1));
        // Keeps the slot toggles in step with the position tab: item4 selects slot tab index 3.
        m_tabbarChip.ShowTab(m_filterChipPos - 1);
        UpdateView();
    }

    /// <summary>
    /// Shows the tooltip for the chosen depot chip and, beside it, the tooltip for the chip
    /// equipped in the slot its config names, so the two can be compared.
    /// </summary>
    private void OnItemSelected(object renderData)
    {
        p_item pitem = renderData as p_item;
        if(pitem == null)
        {
            m_panelToolTip.HidePanel();
            return;
        }
        ShowView(m_panelToolTip, new object[] { pitem }, true);
        ConfigItemChipLine config = ItemDataManager.GetItem(pitem.item_id) as ConfigItemChipLine;
        if (config != null)
        {
            // Characters 4 and 5 of SubType form the slot number used to find slots/slotN.
            int pos = int.Parse(config.SubType.Substring(4, 2));
            Item item = m_tran.Find("slots/slot" + pos).GetComponent<Item>();
            if (item.HasContent)
            {
                ShowView(m_panelToolTipEquiped, new object[] { item.Pitem }, true);
            }
            else
            {
                m_panelToolTipEquiped.HidePanel();
            }
        }
    }

    public override void OnShow()
    {
        // Slides the group in from 150 units to the left and fades the panel in, both over 0.2
        // seconds.
        m_tranGroup.anchoredPosition = new Vector2(-150, 0);
        Alpha = 0;
        TweenAnchoredPosition.Begin(m_tranGroup.gameObject, 0.2f, Vector2.zero);
        TweenPanelAlpha.Begin(m_go, this, 0.2f, 1);
        m_tran.Find("slots").GetComponent<Animation>().Play(PlayMode.StopAll);
        NewRecordHelper.SetNewRecordRedPoint(false);

        // Each showing starts in the type filter group with no slot toggled and no equipped
        // tooltip open.
        m_tabbar.ShowTab(0);
        m_tabbarChip.SetAllTogglesOff();
        m_panelToolTipEquiped.HidePanel();

        m_dataGrid.ClearSelectedData();
        UpdateView();
        m_dataGrid.ResetScrollPosition(0);

        // The parent prop view is only adjusted when this panel sits under PanelHero.
        PanelHero panelHero = ParentPanel as PanelHero;
        if(panelHero != null)
        {
            panelHero.SetPropVisible(false);
            panelHero.ShowPropTab(1);
        }      
    }

    /// <summary>
    /// Rebuilds the grid from the depot chips that match both filters, then refreshes the equipped
    /// tooltip and the six slots.
    /// </summary>
    void UpdateView()
    {
        List<p_item> chipItems = ItemDataManager.GetDepotChipItemsByChipTypeAndPos(m_filterChipType, m_filterChipPos);
        // Walks backward so that RemoveAt does not shift entries not yet checked; chips the bag
        // already holds are dropped.
        for(int i= chipItems.Count - 1; i >= 0; i--)
        {
            if (ItemDataManager.IsBagHas(chipItems[i].uid))
            {
                chipItems.RemoveAt(i);
            }
        }
        m_dataGrid.UpdateData = chipItems.ToArray();

        // An open equipped tooltip is pointed at whatever now sits in its slot, or hidden if that
        // slot has emptied.
        if (m_panelToolTipEquiped.IsOpen() && m_panelToolTipEquiped.Item.HasContent)
        {
            int pos = int.Parse(m_panelToolTipEquiped.Item.ItemConfig.SubType.Substring(4, 2));
            Item item = m_tran.Find("slots/slot" + pos).GetComponent<Item>();
            if (item.HasContent)
            {
                ShowView(m_panelToolTipEquiped, new object[] { item.Pitem }, true);
            }
            else
            {
                m_panelToolTipEquiped.HidePanel();
            }
        }

        p_group_equip_list equips = ItemDataManager.GetHeroEquips(PanelHero.SelectedHeroId);
        // The slot items take their chips by uid from the selected hero's equip list.
        m_itemChips[0].SetUid(equips.CHIP01);
        m_itemChips[1].SetUid(equips.CHIP02);
        m_itemChips[2].SetUid(equips.CHIP03);
        m_itemChips[3].SetUid(equips.CHIP04);
        m_itemChips[4].SetUid(equips.CHIP05);
        m_itemChips[5].SetUid(equips.CHIP06);
    }

    public void DepotChipsTogglesOff()
    {
        // Passing null clears the grid selection.
        m_dataGrid.Select(null);
    }

    public override void OnHide()
    {
        // Leaving the panel empties the new-chip list and turns off the NewChips bubble.
        if(ItemDataManager.m_newChipList.Count > 0)
        {
            ItemDataManager.m_newChipList.Clear();
        }
        GameCore.BubbleManager.SetBubble("NewChips", false, false);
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
