/*
 * A shop list cell for one hero skin config that shows its icon, name, rarity badge and price, and
 * picks a status text or a single action button labelled "Buy" or "Equip". The choice depends on
 * whether the skin and its hero are owned, equipped, time-limited or week-free. OnSetData rebuilds
 * all of this on every data assignment. The button handler reads the label text back to decide
 * between opening the buy panel and requesting an equip, so both sides depend on the exact same
 * strings. Update scales the icon by its distance from the parent DataGrid's scroll position and
 * ticks a countdown for time-limited skins, re-running OnSetData when the time runs out.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemRenderShopSkin : ItemRender
{
    private Text _plank;
    private Image _equiped;
    private Image _lockLabel;
    private Text _shulan;
    private GameObject _btnBuy;
    private Text _buttonText;
    private Image _rare;
    private Image _icon;

    private GameObject _go;
    private GameObject _goCost;
    private GameObject _goDis;
    private Image _moneyType1;
    private Text _txtCost;
    private Image _moneyType2;
    private Text _txtDis;
    private Text _originalPrice;
    private GameObject _goPrice;

    /// <summary>
    /// The DataGrid on this cell's parent; its Data array and horizonPos drive the icon scaling.
    /// </summary>
    private DataGrid datagrid;

    /// <summary>
    /// selectedIndex is this cell's position in datagrid.Data, stepPosition is the scroll fraction
    /// per entry, and MovePosition is the horizonPos at which this cell gets full size.
    /// </summary>
    private int selectedIndex;
    private float stepPosition;
    private float MovePosition;
    public bool Selected
    {
        set
        {

        }
    }
    /// <summary>
    /// Cleared at the start of OnSetData and set again after the layout values are computed; Update
    /// does nothing while it is false.
    /// </summary>
    private bool isset;
    private Text _limitTime;
    private GameObject _limit;
    /// <summary>
    /// time_limit of an owned skin that still has time left; zero means there is no countdown to
    /// run.
    /// </summary>
    private uint limitTime;
    private GameObject _goTrial;
    private TweenScale tweenScale;

    /// <summary>
    /// Every child is found by a fixed hierarchy path, so renaming or moving a prefab node makes
    /// Find return null and the following GetComponent call throws; the cell must also sit directly
    /// under a DataGrid.
    /// </summary>
    public override void Awake()
    {
        _icon = m_tran.Find("go/imgIcon").GetComponent<Image>();
        _equiped = m_tran.Find("go/imgIcon/imgEquipTag").GetComponent<Image>();
        _lockLabel = m_tran.Find("go/imgIcon/imgLockTag").GetComponent<Image>();
        _plank = m_tran.Find("go/imgIcon/txtgrid/txtName").GetComponent<Text>();
        _goCost = m_tran.Find("go/imgIcon/txtgrid/price/costGo").gameObject;
        _moneyType1 = m_tran.Find("go/imgIcon/txtgrid/price/costGo/txtprice/Image").GetComponent<Image>();
        _txtCost = m_tran.Find("go/imgIcon/txtgrid/price/costGo/txtprice").GetComponent<Text>();
        _goDis = m_tran.Find("go/imgIcon/txtgrid/price/disGo").gameObject;
        _txtDis = m_tran.Find("go/imgIcon/txtgrid/price/disGo/txtprice").GetComponent<Text>();
        _moneyType2 = m_tran.Find("go/imgIcon/txtgrid/price/disGo/txtprice/Image").GetComponent<Image>();
        _originalPrice = m_tran.Find("go/imgIcon/txtgrid/price/disGo/txtOri").GetComponent<Text>();
        _shulan = m_tran.Find("go/imgIcon/status").GetComponent<Text>();
        _btnBuy = m_tran.Find("go/imgIcon/btnBuy").gameObject;
        _buttonText = m_tran.Find("go/imgIcon/btnBuy/Text").GetComponent<Text>();
        _go = m_tran.Find("go").gameObject;
        _goPrice = m_tran.Find("go/imgIcon/txtgrid/price").gameObject;
        _rare = m_tran.Find("go/imgIcon/rareType").GetComponent<Image>();
        _limit = m_tran.Find("go/imgIcon/limitGo").gameObject;
        _limitTime = m_tran.Find("go/imgIcon/limitGo/limitText").GetComponent<Text>();
        datagrid = m_tran.parent.GetComponent<DataGrid>();
        UIEventListener.Get(_btnBuy).onClick = OnButtonClick;
        _goTrial = m_tran.Find("go/imgIcon/Button").gameObject;
        UIEventListener.Get(_goTrial).onClick = OnTrialClick;
    }

    /// <summary>
    /// Uses the same GetItemExpericeByID(ID, 2) lookup that OnSetData uses to show the trial
    /// button, and consumes one card only after the tip panel is confirmed.
    /// </summary>
    private void OnTrialClick(GameObject arg1, PointerEventData arg2)
    {
        ConfigItemHeroSkinLine data = this.m_renderData as ConfigItemHeroSkinLine;
        if (null == data)
        {
            return;
        }
        p_item trialItem = ItemDataManager.GetItemExpericeByID(data.ID, 2);
        if (trialItem != null)
        {
            UIManager.ShowTipPanel("Use Trial Card?", () => ItemDataManager.UseItem(trialItem, 1));
        }
    }

    /// <summary>
    /// Acts on the current label text, so it must match the literals written in OnSetData; the Buy
    /// path uses the same mall lookup argument 11 as the price display.
    /// </summary>
    void OnButtonClick(GameObject arg1, PointerEventData arg2)
    {
        ConfigItemHeroSkinLine info = this.m_renderData as ConfigItemHeroSkinLine;
        if (_buttonText.text == "Buy")
        {
            HeroMallData temp = new HeroMallData();
            ConfigMallLine malldata = ConfigManager.GetConfig<ConfigMall>().GetMallLine(info.ID, 11);
            temp.malldata = malldata;
            temp.herodata = ConfigManager.GetConfig<ConfigHero>().GetLine(info.HeroId);
            UIManager.PopPanel<PanelBuySkin>(new System.Object[] { temp }, true);
        }
        else if (_buttonText.text == "Equip")
        {
            // OnSetData writes "Equip" only on paths where this depot item is non-null.
            p_item item = ItemDataManager.GetDepotItem(info.ID);
            ItemDataManager.RequestEquipUse(PanelHero.SelectedHeroId, item.uid);
        }
    }

    protected override void OnSetData(object data)
    {
        // Resets state from any earlier binding, because cells are reused for different skins.
        ExtendFuncHelper.TrySetActive(_limitTime.gameObject, true);
        isset = false;
        ConfigItemHeroSkinLine config = data as ConfigItemHeroSkinLine;
        if (config == null)
        {
            // With a null or non-skin object the whole content is hidden and nothing else is
            // updated.
            ExtendFuncHelper.TrySetActive(_go, false);
            return;
        }
        ExtendFuncHelper.TrySetActive(_go, true);
        // A null mall line means the skin is not sold here, which later hides the price and
        // switches to the acquisition text.
        ConfigMallLine line = ConfigManager.GetConfig<ConfigMall>().GetMallLine(config.ID, 11);
        ExtendFuncHelper.TrySetActive(_shulan.gameObject, true);
        ExtendFuncHelper.SetSprite(_icon, ResourceManager.LoadSprite("Icon", config.BigIcon));
        if (line != null)
        {
            ExtendFuncHelper.TrySetActive(_goPrice, true);
            // Only the first cost entry is shown; both texts are prefilled so the discount view
            // falls back to the base price.
            if (line.CostGroup.Length > 0)
            {
                _txtCost.text = line.CostGroup[0].price.ToString();
                _txtDis.text = line.CostGroup[0].price.ToString();
                ExtendFuncHelper.SetSprite(_moneyType1, ResourceManager.LoadMoneyIcon(line.CostGroup[0].moneytype));
                ExtendFuncHelper.SetSprite(_moneyType2, ResourceManager.LoadMoneyIcon(line.CostGroup[0].moneytype));
                ExtendFuncHelper.TrySetActive(_goDis, false);
                ExtendFuncHelper.TrySetActive(_goCost, true);
                if (line.DiscountGroup.Length > 0)
                {
                    // A discount applies only when it is in the same currency as the first cost
                    // and GetDiscountTime reports days left; if several match, the last one's
                    // price is shown.
                    for (int i = 0; i < line.DiscountGroup.Length; i++)
                    {
                        if (line.DiscountGroup[i].moneytype == line.CostGroup[0].moneytype && GetDiscountTime(line.DiscountGroup[i]) > 0)
                        {
                            ExtendFuncHelper.TrySetActive(_goDis, true);
                            ExtendFuncHelper.TrySetActive(_goCost, false);
                            _txtDis.text = line.DiscountGroup[i].price.ToString();
                            _originalPrice.text = string.Format("Original Price: {0}", line.CostGroup[0].price.ToString());
                        }
                    }
                }
            }
        }
        else
        {
            ExtendFuncHelper.TrySetActive(_goPrice, false);
        }

        //检查皮肤在装备中
        p_item item = ItemDataManager.GetDepotItem(config.ID);
        _plank.text = config.DispName;
        _equiped.enabled = ItemDataManager.IsEquiped(item, PanelHero.SelectedHeroId);
        //检查皮肤是否已锁定
        _lockLabel.enabled = ItemDataManager.IsLocked(item);

        // The button is hidden first, and each block below may turn it on or off; later blocks
        // override earlier ones, so their order decides the final state.
        ExtendFuncHelper.TrySetActive(_btnBuy, false);
        p_item itemhero = ItemDataManager.GetItemHeroByID(config.HeroId);
        // The price shows only for a skin that is not owned yet but is sold.
        ExtendFuncHelper.TrySetActive(_goPrice, (item == null && line != null));
        // Offers Equip for an owned, unequipped skin whose time_limit is zero (permanent) or not
        // yet expired, provided the hero is owned or week-free.
        if ((itemhero != null || ItemDataManager.IsWeekFree(config.HeroId)) && item != null)
        {
            if (!ItemDataManager.IsEquiped(item, PanelHero.SelectedHeroId))
            {
                TimeSpan span = TimeUtil.GetRemainTime(item.time_limit);
                if (span.TotalSeconds > 0 || item.time_limit == 0)
                {
                    ExtendFuncHelper.TrySetActive(_btnBuy, true);
                    _buttonText.text = "Equip";
                }
            }
        }
        // The hero is owned permanently but the skin is not owned: Buy if it is sold, otherwise
        // show how to obtain it.
        if (itemhero != null && item == null && itemhero.time_limit == 0)
        {
            if(line!=null)
            {
                ExtendFuncHelper.TrySetActive(_btnBuy, true);
                _buttonText.text = "Buy";
            }
            else
            {
                ExtendFuncHelper.TrySetActive(_btnBuy, false);
                _shulan.text = config.GetWay;
            }
            
        }
        // Sets the status text; this first branch catches a skin and hero that are both missing.
        if (itemhero == null && item == null)
        {
            if (!ItemDataManager.IsWeekFree(config.HeroId))
            {
                ExtendFuncHelper.TrySetActive(_btnBuy, false);
            }
            _shulan.text = "Must have hero";
        }
        else if (ItemDataManager.IsEquiped(item, PanelHero.SelectedHeroId) && item != null && item.time_limit == 0)
        {
            TimeSpan span = TimeUtil.GetRemainTime(item.time_limit);
            if (span.TotalSeconds > 0 || item.time_limit == 0)
            {
                ExtendFuncHelper.TrySetActive(_btnBuy, false);
                _shulan.text = "Equipped";
            }
        }
        else if (ItemDataManager.IsEquiped(item, PanelHero.SelectedHeroId) && item != null && item.time_limit != 0)
        {
            TimeSpan span = TimeUtil.GetRemainTime(item.time_limit);
            if (span.TotalSeconds > 0)
            {
                ExtendFuncHelper.TrySetActive(_btnBuy, false);
                _shulan.text = "On Trial";
            }
            else
            {
                ExtendFuncHelper.TrySetActive(_btnBuy, true);
            }
        }
        else if (item == null)
        {
            ExtendFuncHelper.TrySetActive(_btnBuy, true);
            _buttonText.text = "Buy";
        }
        else if (!ItemDataManager.IsEquiped(item, PanelHero.SelectedHeroId))
        {
            if (itemhero != null)
            {
                if (itemhero.time_limit == 0 || TimeUtil.GetRemainTime(itemhero.time_limit).TotalSeconds > 0)
                {
                    ExtendFuncHelper.TrySetActive(_btnBuy, item.time_limit == 0 || TimeUtil.GetRemainTime(item.time_limit).TotalSeconds > 0);
                    _buttonText.text = "Equip";
                }
                else
                {
                    if (!ItemDataManager.IsWeekFree(config.HeroId))
                    {
                        ExtendFuncHelper.TrySetActive(_btnBuy, false);
                    }
                    _shulan.text = "Must have hero";
                }
            }
            else
            {
                if (!ItemDataManager.IsWeekFree(config.HeroId))
                {
                    ExtendFuncHelper.TrySetActive(_btnBuy, false);
                }
                _shulan.text = "Must have hero";
            }
        }

        //如果没有商城信息（非商店的皮肤）显示获取方式
        if (line == null && item == null)
        {
            ExtendFuncHelper.TrySetActive(_btnBuy, false);
            if (!string.IsNullOrEmpty(config.GetWay))
                _shulan.text = config.GetWay;
        }

        //初始化
        for (int i = 0; i < datagrid.Data.Length; i++)
        {
            if (datagrid.Data[i] == data)
            {
                selectedIndex = i;
            }
        }

        // Example: 7 entries give stepPosition 0.25, and index 3 gives MovePosition 0.25 × 2 =
        // 0.5. With exactly three entries the divisor is zero, which Update sidesteps through its
        // Length == 3 branch.
        stepPosition = 1f / (datagrid.Data.Length - 3);

        MovePosition = stepPosition * (selectedIndex - 1);

        // Exact float equality only enlarges the icon right away when the grid rests exactly on
        // this cell; Update handles the scale while scrolling.
        if (datagrid.horizonPos == MovePosition)
        {
            _icon.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }

        isset = true;
        // The countdown runs only for an owned skin with time remaining; otherwise the limit badge
        // stays hidden.
        limitTime = 0;
        if (item == null)
        {
            ExtendFuncHelper.TrySetActive(_limit, false);
        }
        else
        {
            TimeSpan span = TimeUtil.GetRemainTime(item.time_limit);
            if (span.TotalSeconds > 0)
            {
                ExtendFuncHelper.TrySetActive(_limit, true);
                limitTime = item.time_limit;
            }
            else
            {
                ExtendFuncHelper.TrySetActive(_limit, false);
            }
        }
        // The badge sprite name is "rarelvl_" followed by RareType, loaded from "Common2"; a
        // missing sprite hides the badge.
        Sprite rare = ResourceManager.LoadSprite("Common2", string.Concat("rarelvl_", config.RareType));
        if (rare != null)
        {
            ExtendFuncHelper.SetSprite(_rare, rare);
            ExtendFuncHelper.TrySetActive(_rare.gameObject, true);
            _rare.SetNativeSize();
        }
        else
        {
            ExtendFuncHelper.TrySetActive(_rare.gameObject, false);
        }

        // The trial button appears when a trial card exists and the skin is either not owned or a
        // timed copy whose remaining time is below zero.
        ExtendFuncHelper.TrySetActive(_goTrial, false);
        p_item skinItem = ItemDataManager.GetItemExpericeByID(config.ID, 2);
        if (skinItem != null)
        {
            if (item == null)
            {
                ExtendFuncHelper.TrySetActive(_goTrial, true);
            }
            else
            {
                TimeSpan span = TimeUtil.GetRemainTime(item.time_limit);
                if (item.time_limit != 0 && span.TotalSeconds < 0)
                {
                    ExtendFuncHelper.TrySetActive(_goTrial, true);
                }
            }
        }
    }

    /// <summary>
    /// Returns -1 outside the start and end window, otherwise the days left rounded up; for
    /// example, 1.2 days left returns 2. At exactly the end time it returns 0, which the caller
    /// treats as inactive.
    /// </summary>
    private int GetDiscountTime(MallDiscountData data)
    {
        DateTime start = TimeUtil.GetTime((int)data.startTime);
        DateTime end = TimeUtil.GetTime((int)data.endTime);
        if (TimeUtil.GetNowTime() < start || TimeUtil.GetNowTime() > end)
        {
            return -1;
        }
        else
        {
            return (int)Math.Ceiling((end - TimeUtil.GetNowTime()).TotalDays);
        }
    }

    private void Update()
    {
        // Skips frames before the first complete OnSetData and for empty cells.
        if (m_renderData == null || !isset) return;

        if (datagrid && datagrid.Data.Length == 3)
        {
            _icon.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }
        else
        {
            // Scale drops by 0.3 per step of distance; for example, with stepPosition 0.25, a
            // distance of 0.25 gives 1.2 − 1 × 0.3 = 0.9, and a distance of 0 gives 1.2.
            float distance = Mathf.Abs(datagrid.horizonPos - MovePosition);
            float addSize = 1.2f - distance / (stepPosition) * 0.3f;
            _icon.transform.localScale = new Vector3(addSize, addSize, 1);
        }

        // Shows the remaining time as zero-padded hours:minutes:seconds, with total hours allowed
        // past 24; for example, 27h 5m 3s becomes "27:05:03".
        if (_limit.activeSelf && limitTime != 0)
        {
            TimeSpan span = TimeUtil.GetRemainTime(limitTime);
            if (span.TotalSeconds > 0)
            { 
                   string hour = ((int)span.TotalHours).ToString();
                   string minute = (span.Minutes).ToString();
                   string second =  span.Seconds.ToString();
                         
                    if ((int)span.TotalHours < 10)
                    {
                        hour = string.Format("0{0}",hour);
                    }
                    if (span.Minutes < 10)
                    {
                        minute = string.Format("0{0}",minute);
                    }
                    if (span.Seconds < 10)
                    {
                        second =string.Format("0{0}", second);
                    }
                   _limitTime.text = string.Format("{0}:{1}:{2}",hour,minute,second);
            }
            else
            {
                // On expiry the badge is hidden and OnSetData runs again, so the buttons and
                // status reflect the expired item.
                ExtendFuncHelper.TrySetActive(_limit, false);
                limitTime = 0;
                OnSetData(m_renderData);
            }
        }
    }
}
