/*
 * Shows one weapon skin as a cell in a shop grid, with its icon, name, price and any live
 * discount, a rarity badge, a trial-card button and a buy/equip button. The label and visibility
 * of that button depend on whether the player owns the skin and its hero. Awake must run first: it
 * resolves the child objects by path and hooks the two click handlers. OnSetData then fills the
 * cell from the bound data, and OnBuyClick acts on the label that OnSetData wrote. Update scales
 * the icon by the grid's scroll position and ticks a countdown for time-limited skins, rebuilding
 * the cell when the countdown ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using 졶;

public class ItemRenderShopWeapon : ItemRender
{
    Text txtName;
    Image hero_Image;
    Image imgEquipTag;
    Image imgLockTag;
    Text status;
    GameObject go_Buy;
    Text txt_BuyName;
    GameObject go;
    GameObject costGo;
    Image priceIcon;
    Text price_Text;
    GameObject disGo;
    Text priceDis_Text;
    Image priceIconDis;
    Text priceOri_Text;
    GameObject priceGo;
    DataGrid dataGrid;
    /// <summary>
    /// Slot of the bound data within dataGrid.Data, found in OnSetData and used to place this
    /// cell's scroll centre.
    /// </summary>
    int index;
    /// <summary>
    /// Scroll fraction for one grid step, 1/(entry count - 3); it also scales the icon shrink in
    /// Update.
    /// </summary>
    float average;
    /// <summary>
    /// Value of dataGrid.horizonPos at which this cell sits centred and its icon reaches full
    /// scale.
    /// </summary>
    float curMiddle;
    /// <summary>
    /// Lets Update run only after OnSetData has bound a skin and worked out average and curMiddle.
    /// </summary>
    bool isAdd = false; 
    Image imgRareType;
    Text limitText;
    GameObject limitGo;
    /// <summary>
    /// End time of the owned skin's time limit, driving the countdown; 0 means no countdown is
    /// running.
    /// </summary>
    uint limitTimestamp;
	GameObject button;
    TweenScale tweenScale;
    public override void Awake()
    {
        // Every path below is fixed: if a child is missing, Find returns null and the chained
        // GetComponent throws, so the prefab layout must match.
        hero_Image = m_tran.Find("go/imgIcon").GetComponent<Image>();
        imgEquipTag = m_tran.Find("go/imgIcon/imgEquipTag").GetComponent<Image>();
        imgLockTag = m_tran.Find("go/imgIcon/imgLockTag").GetComponent<Image>();
        txtName = m_tran.Find("go/imgIcon/txtgrid/txtName").GetComponent<Text>();
        costGo = m_tran.Find("go/imgIcon/txtgrid/price/costGo").gameObject;
        priceIcon = m_tran.Find("go/imgIcon/txtgrid/price/costGo/txtprice/Image").GetComponent<Image>();
        price_Text = m_tran.Find("go/imgIcon/txtgrid/price/costGo/txtprice").GetComponent<Text>();
        disGo = m_tran.Find("go/imgIcon/txtgrid/price/disGo").gameObject;
        priceDis_Text = m_tran.Find("go/imgIcon/txtgrid/price/disGo/txtprice").GetComponent<Text>();
        priceIconDis = m_tran.Find("go/imgIcon/txtgrid/price/disGo/txtprice/Image").GetComponent<Image>();
        priceOri_Text = m_tran.Find("go/imgIcon/txtgrid/price/disGo/txtOri").GetComponent<Text>();
        status = m_tran.Find("go/imgIcon/status").GetComponent<Text>();
        go_Buy = m_tran.Find("go/imgIcon/btnBuy").gameObject;
        txt_BuyName = m_tran.Find("go/imgIcon/btnBuy/Text").GetComponent<Text>();
        go = m_tran.Find("go").gameObject;
        priceGo = m_tran.Find("go/imgIcon/txtgrid/price").gameObject;
        imgRareType = m_tran.Find("go/imgIcon/rareType").GetComponent<Image>();
        limitGo = m_tran.Find("go/imgIcon/limitGo").gameObject;
        limitText = m_tran.Find("go/imgIcon/limitGo/limitText").GetComponent<Text>();
        // The parent grid supplies the data array and scroll position that OnSetData and Update
        // read.
        dataGrid = m_tran.parent.GetComponent<DataGrid>();
		UIClickListener.Get(go_Buy).onClick += OnBuyClick;
		button = m_tran.Find("go/imgIcon/Button").gameObject;
		UIEventListener.Get(button).onClick += OnClick;




    }
    void OnClick(GameObject go, PointerEventData eventdata)
    {
        var heroDate = m_renderData as ConfigItemWeaponSkinLine;
        if (heroDate == null) return;
        // Looks up a trial-card item for this skin with type 3; without one the click does
        // nothing.
        var item = ItemDataManager.GetItemExpericeByID(heroDate.ID, 3);
        if (item != null)
        {
            var msg = "Use Trial Card?";
            // UseItem is passed as the tip panel's callback rather than called here, so the card
            // is used only through the panel.
            UIManager.ShowTipPanel(msg,()=> { ItemDataManager.UseItem(item); });
        }
    }
    void OnBuyClick(GameObject go, PointerEventData eventdata)
    {
        var heroDate = m_renderData as ConfigItemWeaponSkinLine;
        // Branches on the label text set in OnSetData, so those strings must match exactly; any
        // other label makes the click do nothing.
        if (txt_BuyName.text == "Buy")
        {
            HeroMallData gemData = new HeroMallData();
            var mallItem = ConfigManager.GetConfig<ConfigMall>();
            // The buy panel gets both the mall entry and the hero config line, wrapped in a
            // HeroMallData.
            var mallLine = mallItem.GetMallLine(heroDate.ID, GoodsType.WEAPONG_SKIN);
            gemData.malldata = mallLine;
            gemData.herodata = ConfigManager.GetConfig<ConfigHero>().GetLine(heroDate.HeroID);
             UIManager.PopPanel<PanelBuySkin>(new object[] { gemData }, true);
        }
        else if(txt_BuyName.text == "Equip")
        {
            var item = ItemDataManager.GetDepotItem(heroDate.ID);
            // Equips the owned depot copy on the hero currently selected in PanelHero.
            ItemDataManager.RequestEquipUse(PanelHero.SelectedHeroId, item.uid);
        }
    }
    protected override void OnSetData(object data)
    {
        ExtendFuncHelper.TrySetActive(limitText.gameObject, true);
        // Cleared first so that an early return on non-skin data leaves Update idle.
        isAdd = false;
        var skinLine = data as ConfigItemWeaponSkinLine;
        if (skinLine == null)
        {
            ExtendFuncHelper.TrySetActive(go, false);
            return;
        }
        ExtendFuncHelper.TrySetActive(go, true);
        var config_mallData = ConfigManager.GetConfig<ConfigMall>();
        var mallItemLine = config_mallData.GetMallLine(skinLine.ID, GoodsType.WEAPONG_SKIN);
        ExtendFuncHelper.TrySetActive(status.gameObject, true);
        status.text = "";
        ExtendFuncHelper.SetSprite(hero_Image, ResourceManager.LoadSprite("Icon", skinLine.BigIcon), "");
        if (mallItemLine != null)
        {
            ExtendFuncHelper.TrySetActive(priceGo, true);
            // Pricing uses only the first cost entry; both texts start at that price with the
            // plain cost view shown.
            if(mallItemLine.CostGroup.Length > 0)
            {
                price_Text.text = mallItemLine.CostGroup[0].price.ToString();
                priceDis_Text.text = mallItemLine.CostGroup[0].price.ToString();
                ExtendFuncHelper.SetSprite(priceIcon, ResourceManager.LoadMoneyIcon(mallItemLine.CostGroup[0].moneytype), "");
                ExtendFuncHelper.SetSprite(priceIconDis, ResourceManager.LoadMoneyIcon(mallItemLine.CostGroup[0].moneytype), "");
                ExtendFuncHelper.TrySetActive(disGo, false);
                ExtendFuncHelper.TrySetActive(costGo, true);
                if (mallItemLine.DiscountGroup.Length > 0)
                {
                    // Each discount in the same currency that is active now swaps to the discount
                    // view; if several match, the last one's price stays.
                    for (int i = 0; i < mallItemLine.DiscountGroup.Length; i++)
                    {
                        if (mallItemLine.DiscountGroup[i].moneytype == mallItemLine.CostGroup[0].moneytype)
                        {
                            // GetDiscount is -1 outside the window and the whole days left inside
                            // it, so one ending in exactly zero days is not shown.
                            if (GetDiscount(mallItemLine.DiscountGroup[i]) > 0)
                            {
                                ExtendFuncHelper.TrySetActive(disGo, true);
                                ExtendFuncHelper.TrySetActive(costGo, false);
                                priceDis_Text.text = mallItemLine.DiscountGroup[i].price.ToString();
                                priceOri_Text.text = string.Format("Original Price: {0}", mallItemLine.CostGroup[0].price.ToString());
                            }
                        }
                    }
                }
            }

        }
        else
        {
            ExtendFuncHelper.TrySetActive(priceGo, false);
        }
        var item = ItemDataManager.GetDepotItem(skinLine.ID);
        txtName.text = skinLine.DispName;
        imgEquipTag.enabled = ItemDataManager.IsEquiped(item, PanelHero.SelectedHeroId);
        imgLockTag.enabled = ItemDataManager.IsLocked(item);
        ExtendFuncHelper.TrySetActive(go_Buy, false);
        var mallheroitem = ItemDataManager.GetItemHeroByID(skinLine.HeroID);
        ExtendFuncHelper.TrySetActive(priceGo, (item == null && mallItemLine != null));
        // Equip case: hero owned or free this week, skin owned but not on the selected hero, and
        // either permanent or not yet expired.
        if (mallheroitem != null || ItemDataManager.IsWeekFree(skinLine.HeroID))
        {
            if (item != null && !ItemDataManager.IsEquiped(item, PanelHero.SelectedHeroId))
            {
                var cd = TimeUtil.GetRemainTime(item.time_limit);
                if (cd.TotalSeconds > 0 || item.time_limit == 0)
                {
                    ExtendFuncHelper.TrySetActive(go_Buy, true);
                    txt_BuyName.text = "Equip";
                }
            }
        } 
        // Buy case: the hero is owned permanently and the skin is not owned; if the mall does not
        // sell it, its acquisition text shows instead.
        if (mallheroitem != null && item == null && mallheroitem.time_limit == 0)
        {
            if (mallItemLine != null)
            {
                ExtendFuncHelper.TrySetActive(go_Buy, true);
                txt_BuyName.text = "Buy";
            }
            else
            {
                ExtendFuncHelper.TrySetActive(go_Buy, false);
                status.text = skinLine.GetWay;
            }
        }
        // The chain below runs after the two cases above and can override the button and status
        // they set.
        if (mallheroitem == null && item == null)
        {
            if (!ItemDataManager.IsWeekFree(skinLine.HeroID)) {
                ExtendFuncHelper.TrySetActive(go_Buy, false);
            }   
            status.text = "Must have hero";

        }
        else if (ItemDataManager.IsEquiped(item, PanelHero.SelectedHeroId) && item != null && item.time_limit == 0)
        {
            var cd = TimeUtil.GetRemainTime(item.time_limit);
            if (cd.TotalSeconds > 0 || item.time_limit == 0)
            {
                ExtendFuncHelper.TrySetActive(go_Buy, false);
                status.text = "Equipped";
            }
        }
        else if (ItemDataManager.IsEquiped(item, PanelHero.SelectedHeroId) && item != null && item.time_limit != 0)
        {
            var cd = TimeUtil.GetRemainTime(item.time_limit);
            if (cd.TotalSeconds > 0)
            {
                ExtendFuncHelper.TrySetActive(go_Buy, false);
                status.text = "On Trial";
            }
            else
            {
                ExtendFuncHelper.TrySetActive(go_Buy, true);
            }
        }
        else if (!ItemDataManager.IsEquiped(item, PanelHero.SelectedHeroId))
        {
            if (mallheroitem != null)
            {
                // A hero owned permanently or still within its limit allows the button when the
                // skin is unowned, permanent or unexpired; the label becomes "Buy" only when
                // unowned.
                if (mallheroitem.time_limit == 0 || TimeUtil.GetRemainTime(mallheroitem.time_limit).TotalSeconds > 0)
                {
                    ExtendFuncHelper.TrySetActive(go_Buy, item == null || item.time_limit == 0 || TimeUtil.GetRemainTime(item.time_limit).TotalSeconds > 0);
                    if (item == null)
                    {
                        txt_BuyName.text = "Buy";
                    }
                }
                else
                {
                    if (!ItemDataManager.IsWeekFree(skinLine.HeroID)) {
                        ExtendFuncHelper.TrySetActive(go_Buy, false);
                    }                       
                    status.text = "Must have hero";
                }
            }
            else
            {
                if (!ItemDataManager.IsWeekFree(skinLine.HeroID)) {
                    ExtendFuncHelper.TrySetActive(go_Buy, false);
                }                   
                status.text = "Must have hero";
            }
        }
        // A skin neither sold nor owned never shows the button, and falls back to its acquisition
        // text when there is one.
        if(mallItemLine == null && item == null)
        {
            
            ExtendFuncHelper.TrySetActive(go_Buy, false);
            if(!string.IsNullOrEmpty(skinLine.GetWay))
            {
                status.text = skinLine.GetWay;
            }
        }

        // Finds this cell's slot by reference; if the data is not in the array, index keeps its
        // earlier value.
        for (int i = 0; i < dataGrid.Data.Length; i++)
        {
            if (dataGrid.Data[i] == data)
            {
                index = i;
            }
        }
        // Example: 7 entries give average 0.25, and index 3 gives curMiddle 0.5. Update treats a
        // grid of exactly 3 entries separately.
        average = 1f / (dataGrid.Data.Length - 3);
        curMiddle = average * (index - 1);
        // Exact float compare; it only pre-sets full scale when the grid already rests on this
        // cell, and Update recomputes the scale each frame anyway.
        if (dataGrid.horizonPos == curMiddle)
        {
            hero_Image.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
        isAdd = true;
        limitTimestamp = 0;
        // The countdown shows only for an owned skin whose limit is still running; limitTimestamp
        // is kept for Update.
        if (item == null)
        {
            ExtendFuncHelper.TrySetActive(limitGo, false);
        }
        else
        {
            var time = TimeUtil.GetRemainTime(item.time_limit);
            if(time.TotalSeconds > 0)
            {
                ExtendFuncHelper.TrySetActive(limitGo, true);
                limitTimestamp = item.time_limit;
            }
            else
            {
                ExtendFuncHelper.TrySetActive(limitGo, false);
            }
        }
        // Rarity badge sprite is looked up by name from RareType; the badge hides when no sprite
        // is found.
        var sprite = ResourceManager.LoadSprite("Common2","rarelvl_"+skinLine.RareType);
        if (sprite != null)
        {
            ExtendFuncHelper.SetSprite(imgRareType, sprite);
            ExtendFuncHelper.TrySetActive(imgRareType.gameObject, true);
            imgRareType.SetNativeSize();
        }
        else
        {
            ExtendFuncHelper.TrySetActive(imgRareType.gameObject, false);
        }
		ExtendFuncHelper.TrySetActive(button.gameObject, false);
		// Trial button: shown when a trial card exists and the skin is either unowned or owned
		// with an expired time limit.
		var mallExpericeData = ItemDataManager.GetItemExpericeByID(skinLine.ID,3);
		if(mallExpericeData != null)
		{
            if (item == null)
            {
                ExtendFuncHelper.TrySetActive(button.gameObject, true);
            }
            else
            {
                var cd = TimeUtil.GetRemainTime(item.time_limit);
                if (item.time_limit != 0 && cd.TotalSeconds < 0)
                {
                    ExtendFuncHelper.TrySetActive(button.gameObject, true);
                }
            }
        }
    }
    public bool Selected
    {
        set
        {
        }
    }
    int GetDiscount(MallDiscountData discountData)
    {
        // Start and end are cast to int before conversion, then compared with now; the result is
        // the remaining days rounded up, e.g. 2.3 days gives 3.
        var sTime = TimeUtil.GetTime((int)discountData.startTime);
        var eTime = TimeUtil.GetTime((int)discountData.endTime);
        if (TimeUtil.GetNowTime() < sTime || TimeUtil.GetNowTime() > eTime)
        {
            return -1;
        }
        else
        {
            return (int)Math.Ceiling((eTime - TimeUtil.GetNowTime()).TotalDays);
        }
    }
    void Update()
    {
        if (m_renderData == null || !isAdd) return;
        // With exactly three entries the icon stays at 1.2, which also avoids using the average
        // computed from a zero divisor.
        if (dataGrid != null && dataGrid.Data.Length == 3)
        {
            hero_Image.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
        else
        {
            var curshowpos = Mathf.Abs(dataGrid.horizonPos - curMiddle);
            // Linear shrink: 1.2 at centre and 0.9 one step away, e.g. distance 0.125 with average
            // 0.25 gives 1.05; there is no clamp, so two steps give 0.6.
            var scale = 1.2f - (curshowpos / average) * (1.2f - 0.9f);
            hero_Image.transform.localScale = new Vector3(scale, scale, 1f);
        }
        if(limitGo.activeSelf && limitTimestamp != 0)
        {
            var time = TimeUtil.GetRemainTime(limitTimestamp);
            if(time.TotalSeconds > 0)
            {
                // Hours come from TotalHours, so spans over a day keep counting up, e.g. 27:05:09;
                // each part is zero-padded to two digits.
                string hour = ((int)(time.TotalHours)).ToString();
                string minute = ((time.Minutes)).ToString();
                string second = (time.Seconds).ToString();
                if ((int)time.TotalHours < 10)
                {
                    hour = string.Format("0{0}", hour);
                }
                if (time.Minutes < 10)
                {
                    minute = string.Format("0{0}", minute);
                }
                if (time.Seconds < 10)
                {
                    second = string.Format("0{0}", second);
                }
                limitText.text = string.Format("{0}:{1}:{2}", hour, minute, second);
            }
            else
            {
                // On expiry the countdown hides and the cell is rebuilt, so the buttons and status
                // switch to the expired state.
                ExtendFuncHelper.TrySetActive(limitGo, false);
                limitTimestamp = 0;
                OnSetData(m_renderData);
            }
        }
    }
}
