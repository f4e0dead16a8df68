/*
 * Shows the selected hero's weapon skins as a horizontally scrolled card strip and previews the
 * chosen one. UpdateView pads the rows with a null at each end and stores a normalized scroll
 * position for each real card in perdistances. A drag release or a card pick sets cardmove,
 * movespeed and targetIndex, and Update then steps horizonPos toward the target each frame before
 * selecting that card. OnItemSelected dispatches "select_hero_item" and refreshes the weapon
 * preview and the property and suit panels. OnShow sets reset so that Update, once the strip is
 * back at zero, makes the first selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;

public class PanelHeroWeapon : BasePanel
{
    private RectTransform m_tranGroup;
    private Text m_txtCount;
    private Text m_txtDesc;
    private DataGrid m_dataGrid;
    private Text m_txtTip;
    private GameObject m_propGo;
    private Text m_txtProp;
    /// <summary>
    /// Holds the normalized scroll position of each real card. Entry i belongs to grid row i+1,
    /// because row 0 is the leading null.
    /// </summary>
    private List<float> perdistances;
    /// <summary>
    /// True while Update is moving horizonPos toward moveTarget.
    /// </summary>
    private bool cardmove;
    /// <summary>
    /// The step added to horizonPos each frame. Its sign is stored in rightorleft as +1, -1 or 0.
    /// </summary>
    private float movespeed;
    private float moveTarget;
    private int rightorleft;
    /// <summary>
    /// Grid row of the card being moved to. 0 means no card has been reached since OnShow, and in
    /// that case OnItemSelected first forces horizonPos back to 0.
    /// </summary>
    private int targetIndex;
    private DataGrid m_skinprop;
    private Text suitProp;
    private Text suitItems;
    private GameObject suitGo;
    private float target;
    private bool isMove;
    public PanelHeroWeapon()
        : base()
    {
        SetPanelPrefabPath("viewHeroWeapon");
    }

    public override void Init()
    {
        m_tranGroup = m_tran.Find("group").GetComponent<RectTransform>();
        m_txtCount = m_tran.Find("group/txtCount").GetComponent<Text>();
        m_txtDesc = m_tran.Find("group/txtDesc").GetComponent<Text>();
        // Looping and automatic first selection are turned off, so rows are picked only through
        // the Select and OnItemSelected calls in this class.
        m_dataGrid = m_tran.Find("group/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("group/ScrollDataGrid/content/item"), typeof(ItemRenderShopWeapon));
        m_dataGrid.useLoopItems = false;
        m_dataGrid.autoSelectFirst = false;
        m_txtTip = m_tran.Find("txtTip").GetComponent<Text>();
        m_propGo = m_tran.Find("group/propGo").gameObject;
        m_txtProp = m_tran.Find("group/propGo/Label").GetComponent<Text>();
        perdistances = new List<float>();
        m_skinprop = m_tran.Find("group/propGo/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        // The property grid reuses PanelBuySkin.ItemInfo as its row renderer and receives the
        // weapon's property strings.
        m_skinprop.SetItemRender(m_tran.Find("group/propGo/ScrollDataGrid/content/iteminfo").gameObject, typeof(PanelBuySkin.ItemInfo));
        suitProp = m_tran.Find("group/propGo/suitInfo/suitprop").GetComponent<Text>();
        suitItems = m_tran.Find("group/propGo/suitInfo/suitpart").GetComponent<Text>();
        suitGo = m_tran.Find("group/propGo/suitInfo").gameObject;
    }

    public override void InitEvent()
    {
        m_dataGrid.onItemSelected += OnItemSelected;
        this.AddEventListener<ConfigItemLine>("ui_weapon_buy_item", afterBuyWeapon);
        // Releasing a drag over the scroll area snaps the strip to the nearest card.
        m_tran.Find("group/ScrollDataGrid").gameObject.AddComponent<UGUIClickHandler>().onPointerUp = PanelHeroSkin_onPointerUp;

    }
    /// <summary>
    /// Only weapon skin lines trigger a selection; any other bought item is ignored.
    /// </summary>
    public void afterBuyWeapon(ConfigItemLine data)
    {
        ConfigItemWeaponSkinLine weaponData = data as ConfigItemWeaponSkinLine;
        if (weaponData != null)
        {
            SelectOne(weaponData);
        }
    }

    /// <summary>
    /// Finds the card position closest to horizonPos and starts a move that covers a fifth of the
    /// gap per frame. Example with three cards at 0, 0.5 and 1: a release at 0.4 picks 0.5 and
    /// targetIndex 2, giving movespeed (0.5-0.4)/5 = 0.02 and rightorleft +1. If the strip already
    /// sits exactly on a card, no move starts.
    /// </summary>
    public void PanelHeroSkin_onPointerUp(GameObject target, PointerEventData eventData)
    {
        float mindistance = 999f;
        float target2 = 0;
        for (int i = 0; i < perdistances.Count; i++)
        {
            if (mindistance > Mathf.Abs(m_dataGrid.horizonPos - perdistances[i]))
            {
                mindistance = Mathf.Abs(m_dataGrid.horizonPos - perdistances[i]);
                target2 = perdistances[i];
                targetIndex = i + 1;
            }
        }

        if (mindistance != 0)
        {
            cardmove = true;
            movespeed = (target2 - m_dataGrid.horizonPos) / 5;
            moveTarget = target2;
            rightorleft = 0;
            if (movespeed != 0)
            {
                // Reduces movespeed to its sign, which Update uses to choose the overshoot test.
                rightorleft = (int)(movespeed / Mathf.Abs(movespeed));
            }
        }
    }

    /// <summary>
    /// Fills the suit panel for the suit that itemId belongs to, or hides the panel when the item
    /// is in no suit. flag records whether the item itself is in the depot and not expired, where a
    /// time_limit of 0 means permanent. The suit's "atk" values are listed only when flag is set.
    /// </summary>
    public void CheckSuit(int itemId)
    {
        ConfigSuitSkinLine line = ConfigSuitSkin.FindSuitBuyItem(itemId);
        if(line!=null)
        {
            suitGo.TrySetActive(true);
            p_item item = ItemDataManager.GetDepotItem(itemId);
            bool flag = false;
            if(item!=null)
            {
                if(item.time_limit!=0)
                {
                    if(TimeUtil.GetRemainTime(item.time_limit).TotalDays<0)
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                    }
                }
                else
                {
                    flag = true;
                }
            }
            string prop = "";

            for(int i=0;i<line.propDesc.Length;i++)
            {
                if(!string.IsNullOrEmpty(prop))
                {
                    prop += ",";
                }
                // Each propDesc entry is split on '#' into a key and a value, and only values
                // under the key "atk" are added.
                string[] kv = line.propDesc[i].Split('#');
                if(kv[0]== "atk")
                {
                    if (flag)
                        prop += kv[1];
                }
            }

            string partName = "";
            int offseHave = 0;
            for (int i=0;i<line.Items.Length;i++)
            {
                if (!string.IsNullOrEmpty(partName))
                {
                    partName += ",";
                }
                string cl;
                // ItemDataManager.GetItem must return a line for every part id, because DispName
                // is read directly.
                cl = ItemDataManager.GetItem(line.Items[i]).DispName;
                p_item itemgeted = ItemDataManager.GetDepotItem(line.Items[i]);
                if (ItemDataManager.GetDepotItem(line.Items[i])!=null)
                {
                    // A part counts as held when it is permanent or its time_limit is still after
                    // the current timestamp. Held parts are shown cyan, and others are shown
                    // silver.
                    if (itemgeted.time_limit==0 || itemgeted.time_limit > TimeUtil.GetNowTimeStamp())
                    {
                        cl = string.Format("<color=cyan>{0}</color>", cl);
                        offseHave++;
                    }
                    else
                    {
                        cl = string.Format("<color=silver>{0}</color>", cl);
                    }
                }
                else
                {
                    cl = string.Format("<color=silver>{0}</color>", cl);
                }
               
                partName +=cl;
            }

            suitItems.text = string.Format("Suit Parts: {0}", partName);
            if (!string.IsNullOrEmpty(prop))
            {
                // offseHave counts the held parts. The suit effect is shown in normal colour only
                // when every part is held, and greyed otherwise.
                if (offseHave == line.Items.Length)
                {
                    suitProp.text = string.Format("Suit Effect: {0}", prop);
                }
                else
                {
                    suitProp.text = string.Format("<color=silver>Suit Effect: {0}</color>", prop);
                }
                
            }
            else
            {
                suitProp.text = "";
            }
        }
        else
        {
            suitGo.TrySetActive(false);
        }
    }

    /// <summary>
    /// Equips the selected line's depot item on the hero, and also uses it directly when the hero
    /// is the default one. The item must be in the depot, because item.uid is read without a check.
    /// </summary>
    private void OnBtnUseClick(GameObject target, PointerEventData eventData)
    {
        ConfigMallLine line = m_dataGrid.SelectedData<ConfigMallLine>();
        if (line == null)
        {
            return;
        }
        p_item item = ItemDataManager.GetDepotItem(line.ItemId);
        ItemDataManager.RequestEquipUse(PanelHero.SelectedHeroId, item.uid);
        if (ItemDataManager.IsHeroDefault(PanelHero.SelectedHeroId))
        {
            ItemDataManager.RequestUse(item.uid);
        }
    }

    private void OnBtnBuyClick(GameObject target, PointerEventData eventdata)
    {
        ConfigMallLine line = m_dataGrid.SelectedData<ConfigMallLine>();
        if (line == null)
        {
            return;
        }
        // Opens PanelBuyItem with the selected mall line as its only parameter.
        UIManager.PopPanel<PanelBuyItem>(new object[] { line });
    }

    /// <summary>
    /// Holds the last line handled by OnItemSelected, which is null for a padding row. Because it
    /// is static, it outlives hiding, and Update uses it to reselect the same card on the next
    /// show.
    /// </summary>
    public static ConfigItemWeaponSkinLine selectData;
    /// <summary>
    /// Works in two passes. If the picked card is not where the strip is, it starts a scroll toward
    /// it and returns. When Update arrives and reselects the card, the second call falls through
    /// and refreshes the preview.
    /// </summary>
    private void OnItemSelected(object renderData)
    {
        if (renderData == null)
        {
            return;
        }


        // renderData must be one of the grid rows, matched by reference. Otherwise index stays 0
        // and perdistances[index - 1] is read at -1.
        int index = 0;
        for (int i = 0; i < m_dataGrid.Data.Length; i++)
        {
            if (renderData == m_dataGrid.Data[i])
            {
                index = i;
            }
        }

        if (targetIndex == 0)
        {
            m_dataGrid.horizonPos = 0;
        }

        // Scrolls only when the card differs from targetIndex, or nothing has been reached yet,
        // and the strip is more than 0.00001 away. This move covers a tenth of the gap per frame,
        // compared with a fifth after a drag.
        if (index != targetIndex || targetIndex == 0)
        {
            if (m_dataGrid.horizonPos != perdistances[index - 1])
            {
                if (Mathf.Abs(m_dataGrid.horizonPos - perdistances[index - 1]) > 0.00001f)
                {
                    cardmove = true;
                    moveTarget = perdistances[index - 1];
                    movespeed = (moveTarget - m_dataGrid.horizonPos) / 10;
                    rightorleft = 0;
                    if (movespeed != 0)
                    {
                        rightorleft = (int)(movespeed / Mathf.Abs(movespeed));
                    }
                    targetIndex = index;
                    return;
                }
            }
           
        }



        ConfigItemWeaponSkinLine line = renderData as ConfigItemWeaponSkinLine;
        selectData = line;
        // The mall lookup runs before the null check on line, so this point is only reached safely
        // with a real card.
        ConfigMallLine mallLine = ConfigManager.GetConfig<ConfigMall>().GetMallLine(line.ID, 11);
        if (line == null)
        {
            m_txtTip.enabled = false;
            return;
        }
        GameDispatcher.Dispatch<ConfigItemLine>("select_hero_item", line);

        if (mallLine != null)
        {
            // The tip is enabled only for items marked NON_SALE in the mall. Without a mall line,
            // the tip keeps its previous enabled state.
            bool isNonSale = mallLine.MoneyType == EnumMoneyType.NON_SALE;
            p_item itemm = ItemDataManager.GetDepotItem(mallLine.ItemId);
            m_txtTip.enabled = isNonSale;
        }

        m_txtTip.text = line.GetMethodDesc;

        //选择武器时，同时选择阿尔法模型的 武器外观和涂装
        ConfigItemWeaponSkinLine skinLine = line;
        // The fight preview combines the skin last chosen in PanelHeroSkin with this weapon, and
        // the hall model from WeaponModelHall is shown in preview mode.
        Lanratix.FightRolePreview.UpdateSkin(PanelHeroSkin.selectData, line, false);
        PanelHeroSkin.IsCopyWeapon = false;
        WeaponDisplay.IsPreview = true;
        WeaponDisplay.UpdateMode(ConfigManager.GetConfig<ConfigWeaponModel>().GetLine(skinLine.WeaponModelHall));

        (this.ParentPanel as PanelHero).SetPropVisible(false);
        (this.ParentPanel as PanelHero).ShowPropTab(0);

        // Copies PropList, or an empty sequence when it is null, so that removing entries below
        // leaves the config line's list unchanged.
        List<string> listProp = new List<string>(line.PropList ?? Enumerable.Empty<string>());
        p_item tInstance = ItemDataManager.GetDepotItem(line.ID);
        //换一把尚未激活的武器，删除属性
        if(tInstance == null)
        {
            // For a weapon not in the depot, every property containing "atk" is dropped. The i--
            // keeps the scan on the element that RemoveAt shifted into place.
            for(int i = 0; i<listProp.Count; i++)
            {
                if(listProp[i].Contains("atk"))
                {
                    listProp.RemoveAt(i);
                    i--;
                }
            }
        }

        // With no properties left, the parent's info view replaces this panel's property box.
        // Otherwise the property grid and the suit panel are filled.
        if (line.PropList == null || listProp.Count == 0)
        {
            m_propGo.TrySetActive(false);
            (this.ParentPanel as PanelHero).ShowInfoView(true);
        }
        else
        {
            m_propGo.TrySetActive(true);
            (this.ParentPanel as PanelHero).ShowInfoView(false);
            m_skinprop.Data = listProp.ToArray();
            CheckSuit(line.ID);
           
        }
    }

    /// <summary>
    /// Clears the selection, rebuilds the rows and scrolls to the start. It sets reset so that
    /// Update makes the first selection once horizonPos reaches zero, and tells the title panel to
    /// mark the weapon tab.
    /// </summary>
    public override void OnShow()
    {
        PanelHeroSkin.IsCopyWeapon = false;
        WeaponDisplay.IsPreview = true;
        m_dataGrid.ClearSelectedData();
        UpdateView(true);
        m_dataGrid.ResetScrollPosition(0, false);
        targetIndex = 0;
        reset = true;
        GameDispatcher.Dispatch<string>("switch_hero_title", "weapon");
        m_propGo.TrySetActive(false);
    }

    bool reset;
    /// <summary>
    /// Selects the hero's equipped weapon card, or row 1 (the first real card) when nothing is
    /// equipped. When the row is already the grid's selection, it calls OnItemSelected directly so
    /// the preview still refreshes.
    /// </summary>
    void SelectEquipIndex()
    {
        p_item items = ItemDataManager.GetHeroWeapon(PanelHero.SelectedHeroId);
        if (items == null)
        {
            if (m_dataGrid.SeletedIndex != 1)
            {
                m_dataGrid.Select(1);
            }
            else
            {
                OnItemSelected(m_dataGrid.SelectedData<object>());
            }
            return;
        }
        for (int i = 0; i < m_dataGrid.Data.Length; i++)
        {
            if (m_dataGrid.Data[i] != null)
            {
                // Padding rows are skipped by the null check, and rows are matched on the line ID
                // against the equipped item_id.
                if ((m_dataGrid.Data[i] as ConfigItemWeaponSkinLine).ID == items.item_id)
                {
                    if (m_dataGrid.SeletedIndex != i)
                    {
                        m_dataGrid.Select(i);
                    }
                    else
                    {
                        OnItemSelected(m_dataGrid.SelectedData<object>());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Uses the same select-or-refresh pattern as SelectEquipIndex, matched by ID, after a
    /// purchase.
    /// </summary>
    public void SelectOne(ConfigItemWeaponSkinLine data)
    {
        for (int i = 0; i < m_dataGrid.Data.Length; i++)
        {
            if (m_dataGrid.Data[i] != null)
            {
                if ((m_dataGrid.Data[i] as ConfigItemWeaponSkinLine).ID == data.ID)
                {
                    if (m_dataGrid.SeletedIndex != i)
                    {
                        m_dataGrid.Select(i);
                    }
                    else
                    {
                        OnItemSelected(m_dataGrid.SelectedData<object>());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Example: with four skins the rows are null, the four skins and null, six in all, and
    /// perdistances becomes 0, 1/3, 2/3 and 1 for rows 1 to 4.
    /// </summary>
    private void UpdateView(bool selectEquiped=false)
    {
        p_item item = ItemDataManager.GetHeroSkin(PanelHero.SelectedHeroId);
        List<ConfigItemWeaponSkinLine> lineList = new List<ConfigItemWeaponSkinLine>();
        // The leading and trailing null rows are padding, so real cards occupy rows 1 to Count-2.
        lineList.Add(null);
        lineList.AddRange(ConfigItemWeaponSkin.GetHeroSkinList(PanelHero.SelectedHeroId));
        lineList.Add(null);
        m_dataGrid.autoSelectFirst = false;
        m_dataGrid.Data = lineList.ToArray();
        perdistances.Clear();
        for (int i = 0; i < lineList.Count-2; i++)
        {
            perdistances.Add(1f / (lineList.Count - 3) * i);
        }
    }

    public override void OnHide()
    {
        // Turns off the weapon preview mode that OnShow and OnItemSelected set.
        WeaponDisplay.IsPreview = false;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    /// <summary>
    /// True only when a first parameter exists and is one of the grid rows by reference.
    /// </summary>
    public bool IsParamInData()
    {
        if(HasParams(1))
        {
            for (int i = 0; i < m_dataGrid.Data.Length; i++)
            {
                if (m_dataGrid.Data[i] == m_params[0])
                {
                    return true;
                }
            }
        }
        else
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// Each frame runs up to three stages: the one-time first selection after OnShow, a fallback
    /// for a single-card strip, and the scroll animation.
    /// </summary>
    public override void Update()
    {

        // Waits until horizonPos is back at zero. It then selects the static selectData from the
        // last visit if there is one, otherwise the parameter item if it is in the grid, and
        // otherwise the equipped weapon.
        if (reset && Mathf.Abs(m_dataGrid.horizonPos) <= 0.00001f)
        {
            if (selectData == null)
            {
                if (!IsParamInData())
                {
                    reset = false;
                    SelectEquipIndex();
                    return;
                }
                else
                {
                    reset = false;
                    for (int i = 0; i < m_dataGrid.Data.Length; i++)
                    {
                        if (m_dataGrid.Data[i] == m_params[0])
                        {
                            if (m_dataGrid.SeletedIndex != i)
                            {
                                m_dataGrid.Select(i);
                                return;
                            }
                            else
                            {
                                OnItemSelected(m_dataGrid.SelectedData<object>());
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                reset = false;
                ConfigItemWeaponSkinLine data = selectData;
                // If no row is the same reference as selectData, nothing is selected in this pass,
                // and reset is already cleared.
                for (int i = 0; i < m_dataGrid.Data.Length; i++)
                {
                    if (m_dataGrid.Data[i] == data)
                    {
                        if (m_dataGrid.SeletedIndex != i)
                        {
                            m_dataGrid.Select(i);
                            return;
                        }
                        else
                        {
                            OnItemSelected(m_dataGrid.SelectedData<object>());
                            return;
                        }

                    }
                }
            }
        }
        if (reset)
        {
            // With exactly one real card (three rows), row 1 is selected on every frame while
            // reset stays set.
            if (m_dataGrid.Data.Length == 3)
            {
                m_dataGrid.Select(1);
            }
        }
        // Adds movespeed to horizonPos each frame. When the next step would reach or pass
        // moveTarget, or the strip is within 0.00001 of it, the strip lands exactly on the target,
        // stops and selects targetIndex. Example: from 0.4 toward 0.5 at 0.02 per frame, it lands
        // on about the fifth frame.
        if (cardmove)
        {

            if (rightorleft > 0)
            {
                if (m_dataGrid.horizonPos + movespeed >= moveTarget || Mathf.Abs(m_dataGrid.horizonPos - moveTarget) <= 0.00001f)
                {
                    m_dataGrid.horizonPos = moveTarget;
                    movespeed = 0;
                    rightorleft = 0;
                    cardmove = false;
                    m_dataGrid.Select(targetIndex);
                    // If the row was already selected, OnItemSelected is called directly so that
                    // arriving still refreshes the preview.
                    if (m_dataGrid.SeletedIndex != targetIndex)
                    {
                        m_dataGrid.Select(targetIndex);
                    }
                    else
                    {
                        OnItemSelected(m_dataGrid.SelectedData<object>());

                    }
                    return;
                }
                m_dataGrid.horizonPos = m_dataGrid.horizonPos + movespeed;

            }
            else if (rightorleft < 0)
            {
                // This is the leftward mirror of the test above, where passing the target means
                // going at or below it.
                if (m_dataGrid.horizonPos + movespeed <= moveTarget || Mathf.Abs(m_dataGrid.horizonPos - moveTarget) <= 0.00001f)
                {
                    m_dataGrid.horizonPos = moveTarget;
                    movespeed = 0;
                    rightorleft = 0;
                    cardmove = false;
                    m_dataGrid.Select(targetIndex);
                    if (m_dataGrid.SeletedIndex != targetIndex)
                    {
                        m_dataGrid.Select(targetIndex);
                    }
                    else
                    {
                        OnItemSelected(m_dataGrid.SelectedData<object>());
                    }
                    return;
                }
                m_dataGrid.horizonPos = m_dataGrid.horizonPos + movespeed;
            }
        }
    }

    /// <summary>
    /// Refreshes the rows after a purchase and selects the bought item when it is a weapon skin.
    /// The mall id must resolve to a line.
    /// </summary>
    void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        m_dataGrid.UpdateView();
        ConfigMallLine mallLine = ConfigManager.GetConfig<ConfigMall>().GetLine(data.mall_id);
        ConfigItemLine item = ItemDataManager.GetItem(mallLine.ItemId);
        if (item is ConfigItemWeaponSkinLine)
        {
            SelectOne(item as ConfigItemWeaponSkinLine);
        }
    }

    /// <summary>
    /// After an equip, the rows are redrawn and the equipped weapon is reselected.
    /// </summary>
    void Toc_player_equip_item(toc_player_equip_item data)
    {
        m_dataGrid.UpdateView();
        SelectEquipIndex();
    }

    /// <summary>
    /// After using an item, only the rows are redrawn, and the selection is left unchanged.
    /// </summary>
    void Toc_player_use_item(toc_player_use_item data)
    {
        m_dataGrid.UpdateView();
    }
}
