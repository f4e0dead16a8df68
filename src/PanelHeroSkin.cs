/*
 * Shows the selected hero's skins as a card strip that snaps to one card at a time, previews the
 * chosen skin on the fight role model and fills its property and suit rows. UpdateView pads the
 * list with a null at each end and records in perdistances each real card's centred scroll
 * position. Pointer release and card selection start a snap toward one of those positions, and
 * Update steps horizonPos there, then selects and voices the card. After OnShow, Update waits for
 * the scroll to reach 0 and picks the parameter skin, the static selectData or the equipped skin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class PanelHeroSkin : BasePanel
{
    private RectTransform m_tranGroup;
    private Text m_txtCount;
    private Text m_txtDesc;
    private DataGrid m_dataGrid;
    private Text m_txtTip;
    private GameObject m_propGo;
    private Text m_txtProp;

    /// <summary>
    /// perdistances[k] is the horizonPos, from 0 to 1, that centres the card at grid index k + 1.
    /// The null padding entries have no position.
    /// </summary>
    private List<float> perdistances;

    /// <summary>
    /// cardmove, movespeed, moveTarget, rightorleft and targetIndex hold the snap state.
    /// rightorleft is +1, -1 or 0, and targetIndex is the grid index selected when the snap ends,
    /// with 0 meaning no target since OnShow.
    /// </summary>
    private bool cardmove;
    private float movespeed;
    private float moveTarget;
    private int rightorleft;
    private int targetIndex;

    private DataGrid m_skinprop;
    private Text suitProp;
    private Text suitItems;
    private GameObject suitGo;
    private GameObject m_nowEquip;
    /// <summary>
    /// Handle of the pending delayed voice-line timer, or 0 when none is scheduled.
    /// </summary>
    private int m_soundTime;
    /// <summary>
    /// This is the skin last passed to OnItemSelected. It outlives hiding, so Update reselects it
    /// on the next show, and it goes to the role preview together with PanelHeroWeapon.selectData.
    /// </summary>
    public static ConfigItemHeroSkinLine selectData;
    /// <summary>
    /// Whether the skin view shows a weapon copy; the item and weapon panels clear it when they show.
    /// </summary>
    public static bool IsCopyWeapon;
    private float target;
    private bool isMove;

    public PanelHeroSkin()
    {
        SetPanelPrefabPath("viewHeroSkin");
    }

    public override void Init()
    {
        m_tranGroup = m_tran.Find("group").GetComponent<RectTransform>();
        m_txtCount = m_tran.Find("group/txtCount").GetComponent<Text>();
        m_txtDesc = m_tran.Find("group/txtDesc").GetComponent<Text>();
        m_dataGrid = m_tran.Find("group/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("group/ScrollDataGrid/content/item"), typeof(ItemRenderShopSkin));
        m_dataGrid.useLoopItems = false;
        // autoSelectFirst is off so the first row, a null padding entry, is not selected on its
        // own.
        m_dataGrid.autoSelectFirst = false;
        m_txtTip = m_tran.Find("txtTip").GetComponent<Text>();
        m_propGo = m_tran.Find("group/propGo").gameObject;
        m_txtProp = m_tran.Find("group/propGo/Label").GetComponent<Text>();

        perdistances = new List<float>();
        m_skinprop = m_tran.Find("group/propGo/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        // The selected skin's property rows are rendered with PanelBuySkin.ItemInfo, the same row
        // type as the buy-skin panel.
        m_skinprop.SetItemRender(m_tran.Find("group/propGo/ScrollDataGrid/content/iteminfo").gameObject, typeof(PanelBuySkin.ItemInfo));
        suitProp = m_tran.Find("group/propGo/suitInfo/suitprop").GetComponent<Text>();
        suitItems = m_tran.Find("group/propGo/suitInfo/suitpart").GetComponent<Text>();
        suitGo = m_tran.Find("group/propGo/suitInfo").gameObject;
        m_nowEquip = m_tran.Find("btnNowEquip").gameObject;
    }

    public override void InitEvent()
    {
        m_dataGrid.onItemSelected += OnItemSelected;
        // After a purchase, afterBuySkin selects the bought item through SelectOne only when it is
        // a hero skin.
        AddEventListener<ConfigItemLine>("ui_weapon_buy_item", afterBuySkin);
        // Releasing the pointer over the scroll area starts a snap to the nearest card.
        m_tran.Find("group/ScrollDataGrid").gameObject.Get().onPointerUp += PanelHeroSkin_onPointerUp;
        m_nowEquip.Get().Click((go, evt) => { setNowEquip(); });
    }

    public void afterBuySkin(ConfigItemLine data)
    {
        ConfigItemHeroSkinLine skin = data as ConfigItemHeroSkinLine;
        if (skin != null)
        {
            SelectOne(skin);
        }
    }

    public void PanelHeroSkin_onPointerUp(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Finds the stored position nearest the current scroll. 999 exceeds any distance in the 0
        // to 1 range, so the first position is always taken at the start. For example, with 4
        // skins the positions are 0, 1/3, 2/3 and 1, and a release at 0.4 picks 1/3 with
        // targetIndex 2.
        float mindistance = 999;
        float judenum = 0;
        for (int i = 0; i < perdistances.Count; i++)
        {
            if (mindistance > Mathf.Abs(m_dataGrid.horizonPos - perdistances[i]))
            {
                mindistance = Mathf.Abs(m_dataGrid.horizonPos - perdistances[i]);
                judenum = perdistances[i];
                targetIndex = i + 1;
            }
        }
        // An exact hit needs no motion. Otherwise the snap covers one fifth of the gap per Update,
        // for example (1/3 - 0.4) / 5, about -0.013, and rightorleft keeps the sign of that step.
        if (mindistance != 0)
        {
            cardmove = true;
            movespeed = (judenum - m_dataGrid.horizonPos) / 5;
            moveTarget = judenum;
            rightorleft = 0;
            if (movespeed != 0)
                rightorleft = (int)(movespeed / Mathf.Abs(movespeed));
        }

    }
    /// <summary>
    /// 计算装备的属性
    /// </summary>
    public void CheckSuit(int itemId)
    {
        // Only skins that belong to a suit show the suit block, which lists every part coloured by
        // ownership together with the suit effect.
        ConfigSuitSkinLine suitData = ConfigSuitSkin.FindSuitBuyItem(itemId);
        if (suitData != null)
        {
            suitGo.TrySetActive(true);
            p_item p = ItemDataManager.GetDepotItem(itemId);
            // A timed item counts as bought until it has expired.
            bool isbought = false;
            if (p != null)
            {
                if (p.time_limit != 0)
                {
                    if (TimeUtil.GetRemainTime(p.time_limit).TotalDays < 0)
                    {
                        isbought = false;
                    }
                    else
                    {
                        isbought = true;
                    }
                }
                else
                {
                    isbought = true;
                }
            }

            //属性
            string desc = "";
            // Each propDesc entry is split on '#'. Only entries whose key is "atk" add their
            // value, and only while this skin counts as bought.
            for (int i = 0; i < suitData.propDesc.Length; i++)
            {
                if (!string.IsNullOrEmpty(desc))
                    desc += ",";
                string[] strs = suitData.propDesc[i].Split('#');
                if (strs[0] == "atk")
                {
                    if (isbought == true)
                    {
                        desc += strs[1];
                    }
                }

            }
            //包含的所有部件
            string itemdesc = "";
            int activecount = 0;
            // A part is active, shown in cyan and counted, when the depot holds it with no time
            // limit or with a limit still in the future. Missing or expired parts are silver.
            for (int i = 0; i < suitData.Items.Length; i++)
            {
                if (!string.IsNullOrEmpty(itemdesc))
                    itemdesc += ",";
                string itemname = ItemDataManager.GetItem(suitData.Items[i]).DispName;
                p_item itemdata = ItemDataManager.GetDepotItem(suitData.Items[i]);
                if (ItemDataManager.GetDepotItem(suitData.Items[i]) != null)
                {
                    if (itemdata.time_limit == 0 || itemdata.time_limit > TimeUtil.GetNowTimeStamp())
                    {
                        itemname = String.Format("<color=cyan>{0}</color>", itemname);
                        activecount++;
                    }
                    else
                    {
                        itemname = String.Format("<color=silver>{0}</color>", itemname);
                    }
                }
                else
                {
                    itemname = String.Format("<color=silver>{0}</color>", itemname);
                }
                itemdesc += itemname;
            }
            suitItems.text = String.Format("Suit Parts: {0}", itemdesc);
            // The effect is shown in normal colour only when every part is active, such as 3 of 3,
            // and greyed with 2 of 3. With no qualifying atk value the line is emptied.
            if (!string.IsNullOrEmpty(desc))
            {
                if (activecount == suitData.Items.Length)
                {
                    suitProp.text = string.Format("Suit Effect: {0}", desc);
                }
                else
                {
                    suitProp.text = string.Format("<color=silver>Suit Effect: {0}</color>", desc);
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
    /// Uses the selected skin for the current hero, and for a hero that IsHeroDefault reports it
    /// also equips the item at position 0.
    /// </summary>
    private void OnBtnUseClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        ConfigMallLine mallline = m_dataGrid.SelectedData<ConfigMallLine>();
        if (mallline == null)
            return;
        p_item p = ItemDataManager.GetDepotItem(mallline.ItemId);
        NetLayer.Send(new tos_player_use_item() { item_uid = p.uid, hero_id = PanelHero.SelectedHeroId });
        if (ItemDataManager.IsHeroDefault(PanelHero.SelectedHeroId))
            NetLayer.Send(new tos_player_equip_item() { item_uid = p.uid, equip_pos = 0 });
    }

    private void OnBtnBuyClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        ConfigMallLine mallline = m_dataGrid.SelectedData<ConfigMallLine>();
        if (mallline == null)
            return;
        UIManager.PopPanel<PanelBuyItem>(new object[] { mallline }, true, null, false, LayerType.POP);
    }

    /// <summary>
    /// Selecting a card that is not centred only starts a snap and returns. The details are applied
    /// when Update ends the snap and calls this again for the centred card.
    /// </summary>
    private void OnItemSelected(object renderData)
    {
        if (renderData == null)
        {
            return;
        }

        // index is the grid position of the selected entry, found by reference.
        int index = 0;
        for (int i = 0; i < m_dataGrid.Data.Length; i++)
        {
            if (renderData == m_dataGrid.Data[i])
                index = i;
        }

        // With targetIndex 0, as just after OnShow, the scroll is forced to the start, so the
        // first skin counts as centred and any other skin starts a snap from 0.
        if (targetIndex == 0)
        {
            m_dataGrid.horizonPos = 0;
        }
        if (index != targetIndex || targetIndex == 0)
        {
            // perdistances[index - 1] is the centred position for grid index index. This snap
            // takes one tenth of the gap per Update, so 0 to 2/3 moves 1/15 per step. The 0.00001
            // tolerance stops float rounding from starting a needless snap.
            if (m_dataGrid.horizonPos != perdistances[index - 1] && Mathf.Abs(m_dataGrid.horizonPos - perdistances[index - 1]) > 0.00001f)
            {
                cardmove = true;
                moveTarget = perdistances[index - 1];
                movespeed = (moveTarget - m_dataGrid.horizonPos) / 10;
                rightorleft = 0;
                if (movespeed != 0)
                    rightorleft = (int)(movespeed / Mathf.Abs(movespeed));
                targetIndex = index;
                return;
            }
        }

        ConfigItemHeroSkinLine mallline = renderData as ConfigItemHeroSkinLine;
        // selectData is stored first, so the preview call below and later shows use this skin.
        selectData = mallline;
        ConfigMallLine mall = ConfigManager.GetConfig<ConfigMall>().GetMallLine(mallline.ID);
        if (mallline == null)
        {
            m_txtTip.enabled = false;
            return;
        }
        // Other panels learn of the chosen skin through the "select_hero_item" event.
        GameDispatcher.Dispatch<ConfigItemLine>("select_hero_item", mallline);

        if (mall != null)
        {
            // The tip's enabled state only changes when the skin has a mall entry, but its text is
            // replaced in every case.
            bool isNonSale = mall.MoneyType == EnumMoneyType.NON_SALE;
            p_item p = ItemDataManager.GetDepotItem(mall.ItemId);
            
            
            m_txtTip.enabled = isNonSale;
        }
        m_txtTip.text = mallline.GetMethodDesc;
        // The preview combines this skin with the weapon chosen in PanelHeroWeapon, the separate
        // weapon display is hidden, and the parent switches to its first prop tab.
        Lanratix.FightRolePreview.UpdateSkin(selectData, PanelHeroWeapon.selectData);
        Lanratix.FightRolePreview.Visible = true;
        WeaponDisplay.ShowWeapon(false);
        (ParentPanel as PanelHero).SetPropVisible(false);
        (ParentPanel as PanelHero).ShowPropTab(0);
        // The properties are copied so that entries containing "atk" can be dropped for an unowned
        // skin without altering the config list. The i-- keeps the loop from skipping the entry
        // that shifts into the removed slot.
        List<string> subStringList = mallline.PropList != null ? new List<string>(mallline.PropList) : new List<string>();
        if (ItemDataManager.GetDepotItem(mallline.ID) == null)
        {
            for (int i = 0; i < subStringList.Count; i++)
            {
                if (subStringList[i].Contains("atk"))
                {
                    subStringList.RemoveAt(i);
                    i--;
                }
            }
        }


        // With nothing left to show, the property block hides and the parent's info view appears
        // instead. Otherwise the rows are filled and the suit block is rebuilt.
        if (mallline.PropList == null || subStringList.Count == 0)
        {
            m_propGo.TrySetActive(false);
            (ParentPanel as PanelHero).ShowInfoView(true);
        }
        else
        {
            m_propGo.TrySetActive(true);
            (ParentPanel as PanelHero).ShowInfoView(false);
            m_skinprop.Data = subStringList.ToArray();
            CheckSuit(mallline.ID);
        }
    }
    /// <summary>
    /// This is the last entry handed to PlaySoundFx. OnHide clears it so the same skin is voiced
    /// again on the next show.
    /// </summary>
    object m_renderData;
    /// <summary>
    /// Plays one of the skin's voice lines half a second after selection, and a newer call cancels
    /// the pending one, so fast scrolling only voices the last card. A repeat for the same entry is
    /// ignored, and PanelNewHeroSkinShare being open blocks playback both now and when the timer
    /// fires.
    /// </summary>
    private void PlaySoundFx(object renderData)
    {
        if (m_renderData == renderData) return;
        m_renderData = renderData;
        if (UIManager.IsOpen<PanelNewHeroSkinShare>()) return;
        ConfigItemHeroSkinLine skinLineData = renderData as ConfigItemHeroSkinLine;
        SoundManager.Instance.FadeStopSpeechSound();
        if (m_soundTime != 0)
        {
            TimerManager.RemoveTimeOut(m_soundTime);
        }
        m_soundTime = TimerManager.SetTimeOut(0.5f, () =>
        {
            m_soundTime = 0;
            if (UIManager.IsOpen<PanelNewHeroSkinShare>())
                return;
            if (skinLineData.SelectSoundFx != null && skinLineData.SelectSoundFx.Length > 0)
            {
                // Random.Range with ints excludes its upper bound, so any index from 0 to Length -
                // 1 can be drawn.
                SoundManager.Instance.PlaySpeechSound(skinLineData.SelectSoundFx[UnityEngine.Random.Range(0, skinLineData.SelectSoundFx.Length)], 1f, false);
            }
            else
            {
                Logger.Log("未配置音效: SelectSoundFx");
            }
        }, false);
    }
   
    public override void OnShow()
    {
        Lanratix.FightRolePreview.Visible = true;
        WeaponDisplay.ShowWeapon(false);
        m_propGo.TrySetActive(false);
        m_dataGrid.ClearSelectedData();
        UpdateView(true);
        m_dataGrid.ResetScrollPosition(0, false);
        // Resetting targetIndex and setting reset hands the first selection to Update, which waits
        // until the scroll has actually reached 0.
        targetIndex = 0;
        reset = true;
        GameDispatcher.Dispatch<string>("switch_hero_title", "skin");
        p_item equipSkin = ItemDataManager.GetDepotItem(ItemDataManager.GetHeroItemId(PanelHero.SelectedHeroId));
        // The current-equip button only shows when the hero's equipped skin item is held with no
        // time limit.
        m_nowEquip.TrySetActive(equipSkin != null && equipSkin.time_limit == 0);
    }

    private void setNowEquip()
    {
        // The weapon chosen in PanelHeroWeapon is cleared first, so the preview gets a null weapon
        // with the equipped skin.
        PanelHeroWeapon.selectData = null;
        SelectEquipIndex();

    }

    private void SelectEquipIndex()
    {
        // With no skin equipped, the first real card, grid index 1, is chosen. Otherwise the card
        // whose ID matches the equipped item id is chosen. When that index is already selected,
        // OnItemSelected is called directly so the details still refresh.
        p_item curEquip = ItemDataManager.GetHeroSkin(PanelHero.SelectedHeroId);
        if (curEquip == null)
        {
            if (m_dataGrid.SeletedIndex != 1)
            {
                m_dataGrid.Select(1);
                return;
            }
            OnItemSelected(m_dataGrid.SelectedData<object>());
        }

        else
        {
            for (int i = 0; i < m_dataGrid.Data.Length; i++)
            {
                // The padding nulls are skipped before the cast.
                if (m_dataGrid.Data[i] == null)
                    continue;
                if ((m_dataGrid.Data[i] as ConfigItemHeroSkinLine).ID == curEquip.item_id)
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
    /// Returns true only when a first panel parameter was given and it is the same object as one of
    /// the grid entries.
    /// </summary>
    public bool IsParamInData()
    {
        if (HasParams(1))
        {
            for (int i = 0; i < m_dataGrid.Data.Length; i++)
            {
                if (m_dataGrid.Data[i] == m_params[0])
                    return true;
            }
        }
        else
        {
            return false;
        }
        return false;
    }
    private void UpdateView(bool selectEquiped = false)
    {
        p_item curSkinItem = ItemDataManager.GetHeroSkin(PanelHero.SelectedHeroId);
        ConfigMallLine curr_skin = null;
        if (curSkinItem != null)
            curr_skin = ItemDataManager.GetMallItem(curSkinItem.item_id);

        List<ConfigItemHeroSkinLine> list = new List<ConfigItemHeroSkinLine>();
        // One null is added at each end, so the real skins sit at grid indices 1 to Count - 2.
        list.Add(null);
        list.AddRange(ConfigItemHeroSkin.GetHeroSkinList(PanelHero.SelectedHeroId));
        list.Add(null);
        m_dataGrid.autoSelectFirst = false;
        m_dataGrid.Data = list.ToArray();
        perdistances.Clear();
        // Real skin i, at grid index i + 1, gets position i / (Count - 3). With 3 skins Count is
        // 5, so the positions are 0, 0.5 and 1.
        for (int i = 0; i < list.Count - 2; i++)
        {
            perdistances.Add((1f / (list.Count - 3)) * i);
        }

    }

    public override void OnHide()
    {
        m_renderData = null;
        SoundManager.Instance.FadeStopSpeechSound();
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {

    }
    bool reset = false;
    public override void Update()
    {
        // The first selection runs once, only after the scroll sits at 0.
        if (reset && Mathf.Abs(m_dataGrid.horizonPos) <= 0.00001f)
        {
            if (selectData == null)
            {
                // Without a remembered skin, a parameter entry found in the grid is selected.
                // Otherwise the equipped skin is.
                if (IsParamInData() == false)
                {
                    reset = false;
                    SelectEquipIndex();
                    PlaySoundFx(m_dataGrid.SelectedData<object>());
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
                            }
                            else
                            {
                                OnItemSelected(m_dataGrid.SelectedData<object>());
                            }
                            return;
                        }
                    }
                }
            }
            else
            {
                reset = false;
                // A skin remembered from an earlier show is reselected when this hero's list holds
                // it, and otherwise the equipped skin is.
                ConfigItemHeroSkinLine tmpData = selectData;
                for (int i = 0; i < m_dataGrid.Data.Length; i++)
                {
                    if (m_dataGrid.Data[i] == (object)tmpData)
                    {
                        if (m_dataGrid.SeletedIndex != i)
                        {
                            m_dataGrid.Select(i);
                            PlaySoundFx(m_dataGrid.SelectedData<object>());
                        }
                        else
                        {
                            OnItemSelected(m_dataGrid.SelectedData<object>());
                            PlaySoundFx(m_dataGrid.SelectedData<object>());
                        }
                        return;
                    }
                }
                SelectEquipIndex();
                PlaySoundFx(m_dataGrid.SelectedData<object>());
            }

        }

        // With a single skin, Data holds just the two nulls and that skin, so index 1 is selected
        // directly while reset is still set.
        if (reset == true && m_dataGrid.Data.Length == 3)
        {
            m_dataGrid.Select(1);
            PlaySoundFx(m_dataGrid.SelectedData<object>());
        }

        // Each Update moves horizonPos by movespeed. When the next step would reach or pass
        // moveTarget, or the scroll is already within 0.00001 of it, the scroll is set to the
        // target, the snap state is cleared, and the target card is selected and voiced.
        if (cardmove == true)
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
                    // When the selection already equals targetIndex, OnItemSelected is called
                    // directly. The card is now centred, so it applies the details instead of
                    // starting another snap.
                    if (m_dataGrid.SeletedIndex != targetIndex)
                    {
                        m_dataGrid.Select(targetIndex);
                        PlaySoundFx(m_dataGrid.SelectedData<object>());
                    }
                    else
                    {
                        OnItemSelected(m_dataGrid.SelectedData<object>());
                        PlaySoundFx(m_dataGrid.SelectedData<object>());
                    }
                    return;
                }
                else
                {
                    m_dataGrid.horizonPos += movespeed;
                }
            }

            else if (rightorleft < 0)
            {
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
                        PlaySoundFx(m_dataGrid.SelectedData<object>());
                    }
                    else
                    {
                        OnItemSelected(m_dataGrid.SelectedData<object>());
                        PlaySoundFx(m_dataGrid.SelectedData<object>());
                    }
                    return;
                }
                else
                {
                    m_dataGrid.horizonPos += movespeed;
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the rows and, when the bought mall entry's item is a hero skin, selects that skin.
    /// </summary>
    private void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        m_dataGrid.UpdateView();
        ConfigMallLine mall = ConfigManager.GetConfig<ConfigMall>().GetLine(data.mall_id);
        ConfigItemLine item = ItemDataManager.GetItem(mall.ItemId);
        if (item is ConfigItemHeroSkinLine)
        {
            SelectOne(item as ConfigItemHeroSkinLine);
        }
    }

    /// <summary>
    /// Selects the card whose ID matches. The null check skips the padding entries, and a card that
    /// is already selected is refreshed through OnItemSelected.
    /// </summary>
    public void SelectOne(ConfigItemHeroSkinLine data)
    {
        for (int i = 0; i < m_dataGrid.Data.Length; i++)
        {
            if (m_dataGrid.Data[i] != null && (m_dataGrid.Data[i] as ConfigItemHeroSkinLine).ID == data.ID)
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

    /// <summary>
    /// Refreshes the rows and moves the selection to the newly equipped skin.
    /// </summary>
    private void Toc_player_equip_item(toc_player_equip_item data)
    {
        m_dataGrid.UpdateView();
        SelectEquipIndex();
    }
    private void Toc_player_use_item(toc_player_use_item data)
    {
        m_dataGrid.UpdateView();
    }
}
