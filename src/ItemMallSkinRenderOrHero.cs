/*
 * Fills one mall list row for a hero or skin from a HeroMallData payload. Awake looks up every
 * child widget once by fixed path, and OnSetData then redraws the row from scratch on each call.
 * With no mall data, the row shows a hero or item with its get-way text and sends the buy button
 * to ItemDataManager.ItemGetWayGoTo. With mall data, it shows one or two prices, swaps in any
 * discount that is active now (timed by GetDotDisCountDay), tags the row as Discount or New, and
 * binds the buy button by ownership and player level. The icon is always bound last to open
 * PanelShop, and Awake must run first because every widget field is assigned only there.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row renderer whose display state lives in the widget fields below and in _todiscount; OnSetData
/// overwrites that state on every call.
/// </summary>
public class ItemMallSkinRenderOrHero : ItemRender
{

    /// <summary>
    /// Widget references resolved once in Awake and reused by every OnSetData call.
    /// </summary>
    private Image _imgHeroIcon;
    private Text _txtHeroName;
    private Text _txtBuy;
    private GameObject _objtips;
    private Image _imgtips; 
    private Text _txttips;
    /// <summary>
    /// Root of the two-price layout under cost/TwoCost: _imgCost1/_txtCost1 show CostGroup[0] and
    /// _imgCost2/_txtCost2 show CostGroup[1].
    /// </summary>
    private GameObject _objCost;
    private Image _imgCost1;
    private Text _txtCost1;
    private Image _imgCost2;
    private Text _txtCost2;
    /// <summary>
    /// The disori1 and disori2 objects are Text labels holding the original price for the two-price
    /// layout. Each one is shown only when a discount for its money type is active.
    /// </summary>
    private GameObject _objDisCount;
    private Text _txtDisCountCost1;
    private GameObject _objDisCountFather;
    private Text _txtDisCountCost2;
    /// <summary>
    /// Root of the single-price layout under cost/OneCost, used when CostGroup has one entry; its
    /// coin and disori children mirror the two-price ones.
    /// </summary>
    private GameObject _objShowCost2;
    private Image _imgCost1four;
    private Text _txtCost1four;
    private GameObject _objDisCountFour;
    private Text _txtDisCountCost1four;
    /// <summary>
    /// Becomes true once any active discount price is written into a cost label, and it decides
    /// whether the tips tag is shown as a discount. OnSetData resets it at the start of each call.
    /// </summary>
    private bool _todiscount = false;

    /// <summary>
    /// Rarity badge whose sprite name is built from the item's RareType; the badge is hidden when
    /// no such sprite loads.
    /// </summary>
    private Image _imgrare;
    /// <summary>
    /// Badge that OnSetData turns on while the hero's experience time is still ahead of the current
    /// timestamp.
    /// </summary>
    private Image imgexp;

    public override void Awake()
    {
        // All paths below are relative to this row, so each must exist in the prefab. Find returns
        // null for a missing child, and the chained call would then throw.
        var rootTrans = base.transform;
        _imgHeroIcon = base.transform.Find("HeroIcon").GetComponent<Image>();
        _txtHeroName = base.transform.Find("Text").GetComponent<Text>();
        _txtBuy = base.transform.Find("Buybtn/Text").GetComponent<Text>();
        _imgrare = rootTrans.Find("raretype").GetComponent<Image>();

        _objtips = base.transform.Find("tips").gameObject;
        _imgtips = base.transform.Find("tips").GetComponent<Image>();
        _txttips = base.transform.Find("tips/Text").GetComponent<Text>();
        _objCost = base.transform.Find("cost/TwoCost").gameObject;
        _imgCost1 = base.transform.Find("cost/TwoCost/coin").GetComponent<Image>();
        _txtCost1 = base.transform.Find("cost/TwoCost/coin/Text").GetComponent<Text>();
        _imgCost2 = rootTrans.Find("cost/TwoCost/diamond").GetComponent<Image>();
        _txtCost2 = rootTrans.Find("cost/TwoCost/diamond/Text").GetComponent<Text>();
        _objDisCount = rootTrans.Find("cost/TwoCost/disori1").gameObject;
        _txtDisCountCost1 = rootTrans.Find("cost/TwoCost/disori1").GetComponent<Text>();
        _objDisCountFather = rootTrans.Find("cost/TwoCost/disori2").gameObject;
        _txtDisCountCost2 = rootTrans.Find("cost/TwoCost/disori2").GetComponent<Text>();
        _objShowCost2 = base.transform.Find("cost/OneCost").gameObject;
        _imgCost1four = rootTrans.Find("cost/OneCost/coin").GetComponent<Image>();
        _txtCost1four = rootTrans.Find("cost/OneCost/coin/Text").GetComponent<Text>();
        _objDisCountFour = rootTrans.Find("cost/OneCost/disori").gameObject;
        _txtDisCountCost1four = rootTrans.Find("cost/OneCost/disori").GetComponent<Text>();
        imgexp = rootTrans.Find("experice").GetComponent<Image>();
    }

    protected override void OnSetData(object data)
    {
        // Both clickable objects are cleared before any branch binds a new onClick, so every call
        // starts from the same handler state.
        UIButtonGetHelper.Get(base.transform.Find("Buybtn").gameObject).ClearEvent();
        UIButtonGetHelper.Get(_imgHeroIcon.gameObject).ClearEvent();
        // Some branches below set 0.7 for a two-line label, so the default spacing is restored
        // first.
        _txtBuy.lineSpacing = 1f;

        ExtendFuncHelper.TrySetActive(_imgrare.gameObject, false);
        // data must be a HeroMallData: any other type gives null from the as-cast, and the next
        // member access throws.
        HeroMallData mydata = data as HeroMallData;
        // Every price, discount and tag object is hidden up front, and the branches below switch
        // on only what applies.
        _todiscount = false;
        ExtendFuncHelper.TrySetActive(_objCost, false);
        ExtendFuncHelper.TrySetActive(_objShowCost2, false);
        ExtendFuncHelper.TrySetActive(_objDisCountFour, false);
        ExtendFuncHelper.TrySetActive(_objDisCountFather, false);
        ExtendFuncHelper.TrySetActive(_objDisCount, false);

        // Without mall data the row only shows the entry and how to obtain it; prices and tags
        // stay hidden.
        if (mydata.malldata == null)
        {
            ExtendFuncHelper.TrySetActive(_objCost, false);
            ExtendFuncHelper.TrySetActive(_objShowCost2, false);
            ExtendFuncHelper.TrySetActive(_objDisCountFour, false);
            ExtendFuncHelper.TrySetActive(_objDisCountFather, false);
            ExtendFuncHelper.TrySetActive(_objDisCount, false);
            ExtendFuncHelper.TrySetActive(_objtips, false);
            _txtHeroName.text = mydata.herodata.DispName;
            // The icon name is derived from the hero ID; for example, ID 1005 loads sprite "mall5"
            // from the Icon atlas.
            ExtendFuncHelper.SetSprite(_imgHeroIcon, ResourceManager.LoadSprite("Icon", "mall" + (mydata.herodata.ID - 1000).ToString()));
            if (mydata.item == null)
            {
                // The get-way text from the hero's item config is the default label and is also
                // the target passed to ItemGetWayGoTo.
                var cfg = ConfigManager.GetConfig<ConfigItemHero>().GetCfgByHeroId(mydata.herodata.ID);
                _txtBuy.text = cfg.GetWay;
                var todata = ItemDataManager.GetItemHeroByID(mydata.herodata.ID);
                // A held hero entry counts as owned only when its time_limit is 0, so an entry
                // with any other time_limit still shows the get-way text.
                if (todata != null && todata.time_limit == 0)
                {
                    _txtBuy.text = "Owned";
                }
                // The button is bound only while the label is not "Owned", so an owned hero's
                // button does nothing after the earlier ClearEvent.
                if (_txtBuy.text != "Owned")
                {
                    var listenerButton = UIButtonGetHelper.Get(base.transform.Find("Buybtn").gameObject);
                    listenerButton.onClick((go, eventData) => ItemDataManager.ItemGetWayGoTo(cfg));
                }
            }
            else
            {
                // When an item is set, its get-way text and big icon replace the hero's.
                _txtBuy.text = mydata.item.GetWay;
                ExtendFuncHelper.SetSprite(_imgHeroIcon, ResourceManager.LoadSprite("Icon", mydata.item.BigIcon));
                // A skin-line item joins hero and item names with a hyphen, and any other item
                // uses a dot; for hero "A" and item "B" this gives "A-B" or "A.B" in cyan.
                if (mydata.item is ConfigItemHeroSkinLine)
                {
                    _txtHeroName.text = " <color=cyan>" + mydata.herodata.DispName + "-" + mydata.item.DispName + "</color>";
                }
                else
                {
                    _txtHeroName.text = " <color=cyan>" + mydata.herodata.DispName + "." + mydata.item.DispName + "</color>";
                }
                ExtendFuncHelper.TrySetActive(_imgrare.gameObject, false);
                // The rarity sprite name is "rarelvl_" plus the RareType, for example "rarelvl_3",
                // and the badge is hidden if the Common2 atlas has no such sprite.
                var spritestar = ResourceManager.LoadSprite("Common2", string.Concat("rarelvl_", mydata.item.RareType));
                if (spritestar != null)
                {
                    ExtendFuncHelper.TrySetActive(_imgrare.gameObject, true);
                    ExtendFuncHelper.SetSprite(_imgrare, spritestar);
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(_imgrare.gameObject, false);
                }
                var tempdata = ItemDataManager.GetItemHeroByID(mydata.herodata.ID);
                var tempdata2 = ItemDataManager.GetDepotItem(mydata.item.ID);
                // The item reads "Owned" only when the hero and this depot item are both held with
                // time_limit 0; otherwise its get-way text stays.
                if (tempdata != null && tempdata.time_limit == 0)
                {
                    if (tempdata2 != null && tempdata2.time_limit == 0)
                    {
                        _txtBuy.text = "Owned";
                    }
                }
            }
            // This check applies only when an item is set. The hero-only branch binds its own
            // handler above.
            if (mydata.item != null && _txtBuy.text != "Owned")
            {
                var listenerButton = UIButtonGetHelper.Get(base.transform.Find("Buybtn").gameObject);
                listenerButton.onClick((go, eventData) => ItemDataManager.ItemGetWayGoTo(mydata.item));
            }
        }
        else
        {
            // More than one cost entry uses the two-price layout with entries 0 and 1, and any
            // further entries are not shown. CostGroup must hold at least one entry, since the
            // single-price path reads index 0.
            if (mydata.malldata.CostGroup.Length > 1)
            {
                ExtendFuncHelper.TrySetActive(_objCost, true);
                ExtendFuncHelper.SetSprite(this._imgCost1, ResourceManager.LoadMoneyIcon(mydata.malldata.CostGroup[0].moneytype));
                ExtendFuncHelper.SetSprite(this._imgCost2, ResourceManager.LoadMoneyIcon(mydata.malldata.CostGroup[1].moneytype));
                this._txtCost1.text = mydata.malldata.CostGroup[0].price.ToString();
                this._txtCost2.text = mydata.malldata.CostGroup[1].price.ToString();
            }
            else
            {
                ExtendFuncHelper.TrySetActive(_objShowCost2, true);
                ExtendFuncHelper.SetSprite(this._imgCost1four, ResourceManager.LoadMoneyIcon(mydata.malldata.CostGroup[0].moneytype));
                this._txtCost1four.text = mydata.malldata.CostGroup[0].price.ToString();
            }

            // With no discount entries, the original-price labels stay hidden and _todiscount
            // stays false, so no discount tag appears.
            if (mydata.malldata.DiscountGroup.Length == 0)
            {
                ExtendFuncHelper.TrySetActive(_objDisCountFather, false);
                ExtendFuncHelper.TrySetActive(_objDisCount, false);
                ExtendFuncHelper.TrySetActive(_objDisCountFour, false);
            }
            else
            {
                if (mydata.malldata.CostGroup.Length > 1)
                {
                    // Each discount entry is matched to a cost slot by money type and counts only
                    // while GetDotDisCountDay is positive. A later matching entry overwrites the
                    // price an earlier one wrote, and if both cost slots share a money type, one
                    // entry updates both slots.
                    for (int i = 0; i < mydata.malldata.DiscountGroup.Length; ++i)
                    {
                        if (mydata.malldata.DiscountGroup[i].moneytype == mydata.malldata.CostGroup[0].moneytype && this.GetDotDisCountDay(mydata.malldata.DiscountGroup[i]) > 0)
                        {
                            ExtendFuncHelper.TrySetActive(_objDisCount, true);
                            this._txtDisCountCost1.text = "Original:" + mydata.malldata.CostGroup[0].price.ToString();
                            this._txtCost1.text = mydata.malldata.DiscountGroup[i].price.ToString();
                            _todiscount = true;
                        }
                        if (mydata.malldata.DiscountGroup[i].moneytype == mydata.malldata.CostGroup[1].moneytype && this.GetDotDisCountDay(mydata.malldata.DiscountGroup[i]) > 0)
                        {
                            ExtendFuncHelper.TrySetActive(_objDisCountFather, true);
                            _txtDisCountCost2.text = "Original:" + mydata.malldata.CostGroup[1].price.ToString();
                            this._txtCost2.text = mydata.malldata.DiscountGroup[i].price.ToString();
                            _todiscount = true;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < mydata.malldata.DiscountGroup.Length; ++i)
                    {

                        ExtendFuncHelper.TrySetActive(_objDisCountFour, false);
                        if (mydata.malldata.DiscountGroup[i].moneytype == mydata.malldata.CostGroup[0].moneytype && this.GetDotDisCountDay(mydata.malldata.DiscountGroup[i]) > 0)
                        {
                            ExtendFuncHelper.TrySetActive(_objDisCountFour, true);
                            _txtDisCountCost1four.text = "Original:" + mydata.malldata.CostGroup[0].price.ToString();
                            this._txtCost1four.text = mydata.malldata.DiscountGroup[i].price.ToString();
                            _todiscount = true;
                        }
                    }
                }
            }

            // The tag starts hidden, then the discount check and the IsNew check below can each
            // switch it on.
            ExtendFuncHelper.TrySetActive(_objtips, false);
            if (_todiscount)
            {
                ExtendFuncHelper.TrySetActive(_objtips, true);

                ExtendFuncHelper.SetSprite(_imgtips, ResourceManager.LoadSprite("Common2", "malltab2"));
                this._txttips.text = "Discount";
                // 99 is only a starting value for the shortest day count, which the countdown shows.
                int shorttime = 99;
                // Each active discount entry overwrites the tag text, so the last entry wins; inactive
                // ones are skipped. Fewer than 5 days left shows a countdown; anything else shows a ratio.
                for (int i = 0; i < mydata.malldata.DiscountGroup.Length; ++i)
                {
                    var dotday = this.GetDotDisCountDay(mydata.malldata.DiscountGroup[i]);
                    if (dotday > 0)
                    {
                        if (shorttime > dotday)
                            shorttime = dotday;
                    }
                    if (dotday <= 0)
                    {
                        continue;
                    }
                    if (dotday < 5)
                    {
                        // The countdown shows shorttime, the smallest positive day count seen so
                        // far, not this entry's own count. For example, entries with 2 and then 4
                        // days left write "Remaining2 Days " on the second pass, because 4 is not
                        // below 5 but the ratio path runs instead; entries with 3 and then 2 days
                        // end as "Remaining2 Days ".
                        this._txttips.text = "Remaining" + shorttime + " Days ";
                    }
                    else
                    {
                        for (int j = 0; j < mydata.malldata.CostGroup.Length; ++j)
                        {
                            if (mydata.malldata.CostGroup[j].moneytype == mydata.malldata.DiscountGroup[i].moneytype)
                            {
                                // The ratio is discount price over the matching cost price, times
                                // ten, with one decimal. For example, 80 against 100 gives 0.8 ×
                                // 10 = "8.0 Off".
                                this._txttips.text = (((float)mydata.malldata.DiscountGroup[i].price / (float)mydata.malldata.CostGroup[j].price) * 10).ToString("f1") + " Off";
                            }
                        }
                    }
                }
            }
            // This runs after the discount tag, so a new entry always shows the "New" tag and
            // sprite, even while a discount is active.
            if (mydata.malldata.IsNew)
            {
                ExtendFuncHelper.TrySetActive(_objtips, true);
                ExtendFuncHelper.SetSprite(_imgtips, ResourceManager.LoadSprite("Common2", "malltab1"));
                this._txttips.text = "New";
            }
            // ROLE and EQUIP mall items are shown as skins: they use the item's name, rarity and
            // icon, and buying goes through PanelBuySkin.
            if (ItemDataManager.GetItem(mydata.malldata.ItemId).Type == "ROLE" || ItemDataManager.GetItem(mydata.malldata.ItemId).Type == "EQUIP")
            {
                ExtendFuncHelper.TrySetActive(_imgrare.gameObject, false);
                if (ItemDataManager.GetItem(mydata.malldata.ItemId).Type == "ROLE")
                {
                    _txtHeroName.text = " <color=cyan>" + mydata.malldata.Name + "</color>";
                }
                else
                {
                    _txtHeroName.text = " <color=cyan>" + mydata.malldata.Name + "</color>";
                }
                var spritestar = ResourceManager.LoadSprite("Common2", string.Concat("rarelvl_", ItemDataManager.GetItem(mydata.malldata.ItemId).RareType));
                if (spritestar != null)
                {
                    ExtendFuncHelper.TrySetActive(_imgrare.gameObject, true);
                    ExtendFuncHelper.SetSprite(_imgrare, spritestar);
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(_imgrare.gameObject, false);
                }
                ExtendFuncHelper.SetSprite(_imgHeroIcon, ResourceManager.LoadSprite("Icon", ItemDataManager.GetItem(mydata.malldata.ItemId).BigIcon));
                // Ownership needs the hero held with time_limit 0 first; only then is the depot
                // item itself checked.
                var todata = ItemDataManager.GetItemHeroByID(mydata.herodata.ID);
                var tempdata2 = ItemDataManager.GetDepotItem(mydata.malldata.ItemId);
                if (todata != null && todata.time_limit == 0)
                {
                    if (tempdata2 != null)
                    {
                        if (tempdata2.time_limit == 0)
                        {
                            ExtendFuncHelper.TrySetActive(_objCost, false);
                            ExtendFuncHelper.TrySetActive(_objShowCost2, false);
                            ExtendFuncHelper.TrySetActive(_objDisCountFour, false);
                            ExtendFuncHelper.TrySetActive(_objDisCountFather, false);
                            ExtendFuncHelper.TrySetActive(_objDisCount, false);
                            ExtendFuncHelper.TrySetActive(_objtips, false);
                            // At level 10 or above, an owned skin can still be sent to friends.
                            // The label shows two sized lines with tighter spacing, and the button
                            // opens PanelBuySkin with the original data.
                            if (PlayerSystem.roleData.level >= 10)
                            {
                                _txtBuy.lineSpacing = .7f;
                                _txtBuy.text = _txtBuy.text = string.Format("<size=18>{0}</size>\n<size=14><color=lime>{1}</color></size>", "Send to friends", "Owned");
                                var listenerButton = UIButtonGetHelper.Get(base.transform.Find("Buybtn").gameObject);
                                listenerButton.onClick((go, eventData) => UIManager.PopPanel<PanelBuySkin>(new object[] { data }, true, null, false, LayerType.POP, true, 0.5f));
                            }
                            else
                            {
                                _txtBuy.text = "Owned";
                            }
                        }
                        else
                        {
                            // The item is held but with a nonzero time_limit, so it is still
                            // offered for purchase.
                            _txtBuy.text = "Buy";
                            var listenerButton = UIButtonGetHelper.Get(base.transform.Find("Buybtn").gameObject);
                            listenerButton.onClick((go, eventData) => UIManager.PopPanel<PanelBuySkin>(new object[] { data }, true, null, false, LayerType.POP, true, 0.5f));
                        }
                    }
                    else
                    {
                        _txtBuy.text = "Buy";
                        var listenerButton = UIButtonGetHelper.Get(base.transform.Find("Buybtn").gameObject);
                        listenerButton.onClick((go, eventData) => UIManager.PopPanel<PanelBuySkin>(new object[] { data }, true, null, false, LayerType.POP, true, 0.5f));
                    }
                    // The experience badge depends on the hero's experience time minus the current
                    // timestamp: a positive result shows it, and zero or less hides it.
                    int time = ItemDataManager.GetExperienceTime(mydata.herodata.ID) - TimeUtil.GetNowTimeStamp();
                    if (time > 0)
                    {
                        ExtendFuncHelper.TrySetActive(imgexp.gameObject, true);
                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(imgexp.gameObject, false);
                    }
                }
                else
                {
                    // The hero is not owned. Below level 10 the button opens the hero's shop page;
                    // from level 10 on it opens the gifting popup with "Must have hero" as the
                    // second line.
                    if (PlayerSystem.roleData.level < 10)
                    {
                        _txtBuy.text = "Must have hero";
                        var listenerButton = UIButtonGetHelper.Get(base.transform.Find("Buybtn").gameObject);
                        listenerButton.onClick((go, eventData) => UIManager.ShowPanel<PanelShop>(new object[] { mydata.herodata, PanelMall.nowtab }, true));
                    }
                    else
                    {

                        _txtBuy.text = string.Format("<size=18>{0}</size>\n<size=14><color=yellow>{1}</color></size>", "Send to friends", "Must have hero");
                        _txtBuy.lineSpacing = .7f;
                        var listenerButton = UIButtonGetHelper.Get(base.transform.Find("Buybtn").gameObject);
                        listenerButton.onClick((go, eventData) => UIManager.PopPanel<PanelBuySkin>(new object[] { data }, true, null, false, LayerType.POP, true, 0.5f));
                    }
                }
            }
            else
            {
                // Any other mall item type is treated as a hero purchase: the hero's display name
                // is shown and buying goes through PanelBuyHero.
                _txtHeroName.text = mydata.herodata.DispName;
                ExtendFuncHelper.SetSprite(_imgHeroIcon, ResourceManager.LoadSprite("Icon", ItemDataManager.GetItem(mydata.malldata.ItemId).BigIcon));
                var tempitem = ItemDataManager.GetItemHeroByID(mydata.herodata.ID);
                if (tempitem != null)
                {
                    // A held hero with time_limit 0 hides every price and tag and shows "Owned"
                    // with no buy handler. A nonzero time_limit is treated as not owned.
                    if (tempitem.time_limit == 0)
                    {
                        ExtendFuncHelper.TrySetActive(_objCost, false);
                        ExtendFuncHelper.TrySetActive(_objShowCost2, false);
                        ExtendFuncHelper.TrySetActive(_objDisCountFour, false);
                        ExtendFuncHelper.TrySetActive(_objDisCountFather, false);
                        ExtendFuncHelper.TrySetActive(_objDisCount, false);
                        ExtendFuncHelper.TrySetActive(_objtips, false);
                        _txtBuy.text = "Owned";
                    }
                    else
                    {
                        _txtBuy.text = "Buy";
                        var listenerButton = UIButtonGetHelper.Get(base.transform.Find("Buybtn").gameObject);
                        listenerButton.onClick((go, eventData) => UIManager.PopPanel<PanelBuyHero>(new object[] { data }, true, null, false, LayerType.POP, true, 0.5f));
                        int time = ItemDataManager.GetExperienceTime(mydata.herodata.ID) - TimeUtil.GetNowTimeStamp();
                        if (time > 0)
                        {
                            ExtendFuncHelper.TrySetActive(imgexp.gameObject, true);
                        }
                        else
                        {
                            ExtendFuncHelper.TrySetActive(imgexp.gameObject, false);
                        }
                    }
                }
                else
                {
                    _txtBuy.text = "Buy";
                    var listenerButton = UIButtonGetHelper.Get(base.transform.Find("Buybtn").gameObject);
                    listenerButton.onClick((go, eventData) => UIManager.PopPanel<PanelBuyHero>(new object[] { data }, true, null, false, LayerType.POP, true, 0.5f));

                    int time = ItemDataManager.GetExperienceTime(mydata.herodata.ID) - TimeUtil.GetNowTimeStamp();
                    if (time > 0)
                    {
                        ExtendFuncHelper.TrySetActive(imgexp.gameObject, true);
                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(imgexp.gameObject, false);
                    }
                }
            }
        }

        // The icon opens PanelShop for the current mall tab. The target is the item config for
        // ROLE or EQUIP mall items and the hero otherwise, and without mall data it is the item
        // when one is set, else the hero.
        if (mydata.malldata != null)
        {
            if (ItemDataManager.GetItem(mydata.malldata.ItemId).Type == "ROLE" || ItemDataManager.GetItem(mydata.malldata.ItemId).Type == "EQUIP")
            {
                var listenerButton = UIButtonGetHelper.Get(_imgHeroIcon.gameObject);
                listenerButton.onClick((go, eventData) => UIManager.ShowPanel<PanelShop>(new object[] { ItemDataManager.GetItem(mydata.malldata.ItemId), PanelMall.nowtab }, true));
            }
            else
            {
                var listenerButton = UIButtonGetHelper.Get(_imgHeroIcon.gameObject);
                listenerButton.onClick((go, eventData) => UIManager.ShowPanel<PanelShop>(new object[] { mydata.herodata, PanelMall.nowtab }, true));
            }
        }
        else
        {
            if (mydata.item == null)
            {
                var listenerButton = UIButtonGetHelper.Get(_imgHeroIcon.gameObject);
                listenerButton.onClick((go, eventData) => UIManager.ShowPanel<PanelShop>(new object[] { mydata.herodata, PanelMall.nowtab }, true));
            }
            else
            {
                var listenerButton = UIButtonGetHelper.Get(_imgHeroIcon.gameObject);
                listenerButton.onClick((go, eventData) => UIManager.ShowPanel<PanelShop>(new object[] { mydata.item, PanelMall.nowtab }, true));
            }
        }
    }

    /// <summary>
    /// Returns the whole days left in a discount window, rounded up, or -1 when the current time is
    /// outside it. Callers treat only positive results as an active discount.
    /// </summary>
    private int GetDotDisCountDay(MallDiscountData discountdata)
    {
        // The start and end stamps are cast to int before conversion, so only values in int range
        // convert as stored.
        var dstarttime = TimeUtil.GetTime((int)discountdata.startTime);
        var dendtime = TimeUtil.GetTime((int)discountdata.endTime);
        // Both bounds are inclusive: the current time exactly at start or end still counts as
        // inside the window.
        if (TimeUtil.GetNowTime() < dstarttime || TimeUtil.GetNowTime() > dendtime)
        {
            return -1;
        }

        // Partial days round up; for example, 1.2 days left gives 2. At exactly the end time the
        // result is 0, which callers' "> 0" checks exclude.
        return (int)Math.Ceiling((dendtime - TimeUtil.GetNowTime()).TotalDays);
    }
}
