/*
 * Renders one hero entry in the shop list. Awake looks up and stores the child UI elements once,
 * and OnSetData fills them from a HeroMallData each time the item is bound. OnSetData hides every
 * price element, then shows either the two-currency or the one-currency block. It overlays
 * discounts that getTime reports as running and sets the corner tag to a discount, days-left,
 * ratio or New label. Last, it checks ownership through ItemDataManager. A permanently owned hero
 * shows "Owned" with no prices, and any other hero gets a buy button that opens PanelBuyHero with
 * the same data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ItemMallHeroRender : ItemRender
{
    Image imgHero;
    Text txtHeroName;
    Text txttips;
    GameObject objtips;
    Image imgtips;
    /// <summary>
    /// Elements of the two-currency price block: a coin and diamond icon with price text, plus one
    /// original-price label per currency.
    /// </summary>
    GameObject costobj1;
    Image imgcoin1;
    Text txtcoin1;
    Image diamond11;
    Text diamond2;
    GameObject distransform1;
    Text distxt1;
    GameObject distransform2;
    Text distxt2;
    /// <summary>
    /// Elements of the one-currency price block, used when CostGroup has at most one entry.
    /// </summary>
    GameObject costobj0;
    Image imgcoin0;
    Text txtcoin0;
    GameObject distransform0;
    Text distxt0;
    /// <summary>
    /// Reset at the start of each OnSetData call and set by the discount loops, which tells the tag
    /// step whether any discount is running.
    /// </summary>
    bool isshowdisplay;
    Text txtBuy;
    Image imgexperience;

    public override void Awake()
    {
        // Each path must exist in the item prefab. Transform.Find returns null for a missing
        // child, so the GetComponent call after it would throw.
        imgHero = transform.Find("HeroIcon").GetComponent<Image>();
        txtHeroName = transform.Find("Text").GetComponent<Text>();
        txtBuy = transform.Find("Buybtn/Text").GetComponent<Text>();
        objtips = transform.Find("tips").gameObject;
        imgtips = transform.Find("tips").GetComponent<Image>();
        txttips = transform.Find("tips/Text").GetComponent<Text>();
        costobj1 = transform.Find("cost/TwoCost").gameObject;
        imgcoin1 = transform.Find("cost/TwoCost/coin").GetComponent<Image>();
        txtcoin1 = transform.Find("cost/TwoCost/coin/Text").GetComponent<Text>();
        diamond11 = transform.Find("cost/TwoCost/diamond").GetComponent<Image>();
        diamond2 = transform.Find("cost/TwoCost/diamond/Text").GetComponent<Text>();
        distransform1 = transform.Find("cost/TwoCost/disori1").gameObject;
        distxt1 = transform.Find("cost/TwoCost/disori1").GetComponent<Text>();
        distransform2 = transform.Find("cost/TwoCost/disori2").gameObject;
        distxt2 = transform.Find("cost/TwoCost/disori2").GetComponent<Text>();
        costobj0 = transform.Find("cost/OneCost").gameObject;
        imgcoin0 = transform.Find("cost/OneCost/coin").GetComponent<Image>();
        txtcoin0 = transform.Find("cost/OneCost/coin/Text").GetComponent<Text>();
        distransform0 = transform.Find("cost/OneCost/disori").gameObject;
        distxt0 = transform.Find("cost/OneCost/disori").GetComponent<Text>();
        imgexperience = transform.Find("experice").GetComponent<Image>();
    }

    protected override void OnSetData(object data)
    {
        // Clears handlers from the previous bind first, because the owned branch below assigns no
        // new click action.
        Util.Get(transform.Find("Buybtn").gameObject).RemoveAllHandlers();
        // A data object of any other type gives null here, and the next lines would then throw on
        // mData.herodata.
        HeroMallData mData = data as HeroMallData;
        isshowdisplay = false;
        // The sprite name is built from the hero ID: ID 1005 loads "mall1005" from the "Role" set.
        ExtendFuncHelper.SetSprite(imgHero, ResourceManager.LoadSprite("Role", "mall" + mData.herodata.ID.ToString()), "");
        txtHeroName.text = mData.herodata.DispName;
        // Every price and discount element starts hidden, so the branches below only need to
        // switch on the ones they use.
        ExtendFuncHelper.TrySetActive(costobj1, false);
        ExtendFuncHelper.TrySetActive(costobj0, false);
        ExtendFuncHelper.TrySetActive(distransform0, false);
        ExtendFuncHelper.TrySetActive(distransform1, false);
        ExtendFuncHelper.TrySetActive(distransform2, false);
        if (mData.malldata == null)
        {
            ExtendFuncHelper.TrySetActive(costobj1, false);
            ExtendFuncHelper.TrySetActive(costobj0, false);
            ExtendFuncHelper.TrySetActive(distransform0, false);
            ExtendFuncHelper.TrySetActive(distransform1, false);
            ExtendFuncHelper.TrySetActive(distransform2, false);
        }
        else
        {
            // With more than one cost, only entries 0 and 1 are shown. The else branch reads entry
            // 0, so it expects CostGroup to hold at least one entry.
            if (mData.malldata.CostGroup.Length > 1)
            {
                ExtendFuncHelper.TrySetActive(costobj1, true);
                ExtendFuncHelper.SetSprite(imgcoin1, ResourceManager.LoadMoneyIcon(mData.malldata.CostGroup[0].moneytype), "");
                ExtendFuncHelper.SetSprite(diamond11, ResourceManager.LoadMoneyIcon(mData.malldata.CostGroup[1].moneytype), "");
                txtcoin1.text = mData.malldata.CostGroup[0].price.ToString();
                diamond2.text = mData.malldata.CostGroup[1].price.ToString();
            }
            else
            {
                ExtendFuncHelper.TrySetActive(costobj0, true);
                ExtendFuncHelper.SetSprite(imgcoin0, ResourceManager.LoadMoneyIcon(mData.malldata.CostGroup[0].moneytype), "");
                txtcoin0.text = mData.malldata.CostGroup[0].price.ToString();
            }
            if (mData.malldata.DiscountGroup.Length == 0)
            {
                ExtendFuncHelper.TrySetActive(distransform0, false);
                ExtendFuncHelper.TrySetActive(distransform1, false);
                ExtendFuncHelper.TrySetActive(distransform2, false);
            }
            else if (mData.malldata.CostGroup.Length > 1)
            {
                for (int i = 0; i < mData.malldata.DiscountGroup.Length; i++)
                {
                    // A discount is matched to a cost slot by money type and counts only while
                    // getTime is positive. The original price moves to the label, and the discount
                    // price replaces the shown price. If several discounts match one currency, the
                    // last one in the array is shown.
                    if (mData.malldata.DiscountGroup[i].moneytype == mData.malldata.CostGroup[0].moneytype && getTime(mData.malldata.DiscountGroup[i]) > 0)
                    {
                        ExtendFuncHelper.TrySetActive(distransform1, true);
                        distxt1.text = "Original:" + mData.malldata.CostGroup[0].price.ToString();
                        txtcoin1.text = mData.malldata.DiscountGroup[i].price.ToString();
                        isshowdisplay = true;
                    }

                    if (mData.malldata.DiscountGroup[i].moneytype == mData.malldata.CostGroup[1].moneytype && getTime(mData.malldata.DiscountGroup[i]) > 0)
                    {
                        ExtendFuncHelper.TrySetActive(distransform2, true);
                        distxt2.text = "Original:" + mData.malldata.CostGroup[1].price.ToString();
                        diamond2.text = mData.malldata.DiscountGroup[i].price.ToString();
                        isshowdisplay = true;
                    }
                }
            }
            else
            {
                for (int i = 0; i < mData.malldata.DiscountGroup.Length; i++)
                {
                    // Uses the same matching as the two-cost loop, applied to the single cost
                    // slot.
                    ExtendFuncHelper.TrySetActive(distransform0, false);
                    if (mData.malldata.DiscountGroup[i].moneytype == mData.malldata.CostGroup[0].moneytype && getTime(mData.malldata.DiscountGroup[i]) > 0)
                    {
                        ExtendFuncHelper.TrySetActive(distransform0, true);
                        distxt0.text = "Original:" + mData.malldata.CostGroup[0].price.ToString();
                        txtcoin0.text = mData.malldata.DiscountGroup[i].price.ToString();
                        isshowdisplay = true;
                    }
                }
            }
            ExtendFuncHelper.TrySetActive(objtips, false);
            if (isshowdisplay)
            {
                ExtendFuncHelper.TrySetActive(objtips, true);
                ExtendFuncHelper.SetSprite(imgtips, ResourceManager.LoadSprite("Common2", "malltab2"), "");
                txttips.text = "Discount";
                // 99 is a starting ceiling for the smallest positive days-left value found among
                // the discounts.
                int time = 99;
                if (mData.malldata.DiscountGroup.Length == 0)
                {
                    isshowdisplay = false;
                    ExtendFuncHelper.TrySetActive(objtips, false);
                }
                for (int i = 0; i < mData.malldata.DiscountGroup.Length; i++)
                {
                    int distime = getTime(mData.malldata.DiscountGroup[i]);
                    if (distime > 0 && time > distime)
                    {
                        time = distime;
                    }
                    if (distime <= 0)
                    {
                        continue;
                    }
                    // A discount with under 5 days left shows the smallest days-left value found
                    // so far. Otherwise the tag shows the price ratio for the matching currency:
                    // 80 against 100 gives 80/100*10 = 8.0, so "8.0 Off". Each later running
                    // discount overwrites the text from earlier ones.
                    if (distime < 5)
                    {
                        txttips.text = "Remaining" + time + " Days ";
                    }
                    else
                    {
                        for (int j = 0; j < mData.malldata.CostGroup.Length; j++)
                        {
                            if (mData.malldata.CostGroup[j].moneytype == mData.malldata.DiscountGroup[i].moneytype)
                            {
                                txttips.text = ((float)mData.malldata.DiscountGroup[i].price / (float)mData.malldata.CostGroup[j].price * 10).ToString("f1") + " Off";
                            }
                        }
                    }
                }
            }
            // IsNew overrides the discount tag's sprite and text, and it shows the tag even when
            // no discount is running.
            if (mData.malldata.IsNew)
            {
                ExtendFuncHelper.TrySetActive(objtips, true);
                ExtendFuncHelper.SetSprite(imgtips, ResourceManager.LoadSprite("Common2", "malltab1"), "");
                txttips.text = "New";
            }
        }

        // A non-null item means the player holds this hero, and a time_limit of 0 is treated as
        // permanent ownership.
        p_item temp = ItemDataManager.GetItemHeroByID(mData.herodata.ID);
        if (temp != null)
        {
            if (temp.time_limit == 0)
            {
                ExtendFuncHelper.TrySetActive(costobj1, false);
                ExtendFuncHelper.TrySetActive(costobj0, false);
                ExtendFuncHelper.TrySetActive(distransform0, false);
                ExtendFuncHelper.TrySetActive(distransform1, false);
                ExtendFuncHelper.TrySetActive(distransform2, false);
                ExtendFuncHelper.TrySetActive(objtips, false);
                txtBuy.text = "Owned";
            }
            else
            {
                txtBuy.text = "Buy";
                // The lambda captures the same data object that was passed in, so the popup works
                // on this entry's HeroMallData.
                Util.Get(transform.Find("Buybtn").gameObject).onClick = (e, v) => UIManager.PopPanel<PanelBuyHero>(new object[] { data }, true, null, false, LayerType.POP, true, 0.5f);
                // The trial marker shows only while the stored experience end stamp is still later
                // than the current timestamp.
                int time = ItemDataManager.GetExperienceTime(mData.herodata.ID) - TimeUtil.GetNowTimeStamp();
                if (time > 0)
                {
                    ExtendFuncHelper.TrySetActive(imgexperience.gameObject, true);
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(imgexperience.gameObject, false);
                }
            }
        }
        else
        {
            txtBuy.text = "Buy";
            // A hero the player does not hold gets the same buy action and trial check as a
            // time-limited one.
            Util.Get(transform.Find("Buybtn").gameObject).onClick = (e, v) => UIManager.PopPanel<PanelBuyHero>(new object[] { data }, true, null, false, LayerType.POP, true, 0.5f);
            int time = ItemDataManager.GetExperienceTime(mData.herodata.ID) - TimeUtil.GetNowTimeStamp();
            if (time > 0)
            {
                ExtendFuncHelper.TrySetActive(imgexperience.gameObject, true);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(imgexperience.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Returns -1 when the current time is outside the discount's start–end window. Otherwise it
    /// returns the remaining days rounded up: 36 hours left gives 1.5, which becomes 2. At the
    /// exact end moment it returns 0, which callers treat as not running because they test for a
    /// value above 0.
    /// </summary>
    private int getTime(MallDiscountData mdata)
    {
        DateTime starttime = TimeUtil.GetTime((int)mdata.startTime);
        DateTime endtime = TimeUtil.GetTime((int)mdata.endTime);
        if (TimeUtil.GetNowTime() < starttime || TimeUtil.GetNowTime() > endtime)
        {
            return -1;
        }
        else
        {
            return (int)Math.Ceiling((endtime - TimeUtil.GetNowTime()).TotalDays);
        }
    }
}
