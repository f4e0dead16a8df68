/*
 * Runs the corps shop panel: it shows shop items, the corps coin balance and the paid refreshes
 * left. Opening the panel selects shop page 1 and requests its contents. The Toc_corps_shop_info
 * reply rebuilds the grid rows and the refresh counter. Refresh works out how many refreshes have
 * been used from that counter, looks up the cost of the next one and sends the paid refresh only
 * after the player confirms. Coin text follows the "mainplayer_info_change" event.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelCropsShop : BasePanel
{
    private Text m_nextAutoRefreshTime;
    private Text m_txtLeftRefreshTime;
    private Text m_corpsPoints;
    private DataGrid itemGrid;
    private GameObject m_btnRefresh;
    private GameObject m_btnShop1;
    private GameObject m_btnShop2;
    /// <summary>
    /// Page id sent with every shop request; only page 1 can be selected here.
    /// </summary>
    private int m_pageId = 1;
    /// <summary>
    /// Refreshes left today, counting down from 10. The server reply sets it, or reduces it by one.
    /// </summary>
    private int refreshTime;

    private List<ItemCropsShopIonf> shopInfoList = new List<ItemCropsShopIonf>();

    #region viewInterface
    public PanelCropsShop()
    {
        SetPanelPrefabPath("UI/Corps/PanelCropsShop");
        AddPreLoadRes("UI/Corps/PanelCropsShop", EResType.UI);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
        AddPreLoadRes("Atlas/Bag", EResType.Atlas);
    }

    public override void Init()
    {
        m_nextAutoRefreshTime = m_tran.Find("bottomObj/nextRefreshTime").GetComponent<Text>();
        m_txtLeftRefreshTime = m_tran.Find("bottomObj/leftRefreshTimes").GetComponent<Text>();
        m_corpsPoints = m_tran.Find("topTab/RuneChip/Num").GetComponent<Text>();
        m_btnRefresh = m_tran.Find("bottomObj/btnRefresh").gameObject;
        m_btnShop1 = m_tran.Find("topTab/tab/attrItem").gameObject;
        m_btnShop2 = m_tran.Find("topTab/tab/attrItem1").gameObject;
        // The grid is created at runtime and draws each row with ItemCropsShop. autoSelectFirst is
        // set before any data arrives.
        itemGrid = m_tran.Find("frame_corps_list/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        itemGrid.autoSelectFirst = true;
        itemGrid.SetItemRender(m_tran.Find("frame_corps_list/ScrollDataGrid/shopitem"), typeof(ItemCropsShop));
    }

    public override void InitEvent()
    {
        this.AddEventListener("mainplayer_info_change", UpdateCorpsPoint);
        UGUIClickHandler.Get(m_tran.Find("btnback").gameObject).onPointerClick += (go, eventData) => this.OnBack();
        UGUIClickHandler.Get(m_btnShop1).onPointerClick += SelectShop;
        UGUIClickHandler.Get(m_btnShop2).onPointerClick += SelectShop;
        UGUIClickHandler.Get(m_btnRefresh).onPointerClick += Refresh;
    }

    void UpdateCorpsPoint()
    {
        this.m_corpsPoints.text = MainPlayerInfo.roleInfo.corps_coin.ToString();
    }

    private void Refresh(GameObject target, PointerEventData data)
    {
        if (refreshTime <= 0) {
            TipsManager.Instance.ShowTips("Already ran out of the chance to refresh today");
            return;
        }
        int times = 10 - refreshTime;
        ConfigCorpsShopCost cost = ConfigManager.GetConfig<ConfigCorpsShopCost>();
        int needNum = int.Parse(cost.GetLine(times + 1).Cost[1]);
        UIManager.ShowTipPanel(string.Format("It requires {0} Corps Coins to refresh once. Continue? (Already refreshed {1} times today)", needNum, times), () =>
        {
            // The refresh request carries the number of the refresh being bought, times + 1,
            // matching the cost line that was shown.
            NetClient.Send(new tos_corps_shop_refresh { page_id = m_pageId, times = times + 1});
        }, null);
        // This info request is sent at once, not from the confirm callback, so it goes out whether
        // the player confirms or not.
        NetClient.Send(new tos_corps_shop_info { page_id = m_pageId });
    }

    /// <summary>
    /// Choosing "attrItem1" only shows a tip and leaves m_pageId unchanged. The request below still
    /// reloads the current page.
    /// </summary>
    private void SelectShop(GameObject target, PointerEventData data)
    {
        switch (target.name)
        {
            case "attrItem":
                m_pageId = 1;
                break;
            case "attrItem1":
                TipsManager.Instance.ShowTips("Stay tuned!");
                break;
            default:
                break;
        }
        NetClient.Send(new tos_corps_shop_info { page_id = m_pageId });
    }

    public override void OnBack()
    {
        UIManager.ShowPanel<PanelCorps>();
    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    /// <summary>
    /// Passing m_btnShop1 with null event data selects page 1 and requests its items every time the
    /// panel opens.
    /// </summary>
    public override void OnShow()
    {
        SelectShop(m_btnShop1, null);
        UpdateCorpsPoint();
    }

    public override void Update()
    {
    }
    #endregion

    #region NetworkInterface
    private void Toc_corps_shop_buy(toc_corps_shop_buy toc)
    {
        TipsManager.Instance.ShowTips("Successfully bought!");
    }

    private void Toc_corps_shop_info(toc_corps_shop_info toc)
    {
        this.shopInfoList.Clear();
        // A negative can_refresh_time reduces the local counter by one, for example 5 to 4. Zero
        // or more replaces the counter with the server value.
        if (toc.can_refresh_time < 0)
            this.refreshTime--;
        else if(toc.can_refresh_time >= 0)
            this.refreshTime = toc.can_refresh_time;
        m_txtLeftRefreshTime.text = this.refreshTime.ToString();
        for (int i = 0; i < toc.items.Length; i++)
        {
            // Each row gets the page, the current refresh count and its index in the server list.
            this.shopInfoList.Add(new ItemCropsShopIonf { pageId = toc.page_id,refreshTime = this.refreshTime, index = i, item = toc.items[i] });
        }
        this.itemGrid.Data = this.shopInfoList.ToArray();
    }
    #endregion
}

/// <summary>
/// Row data passed to ItemCropsShop through the DataGrid, one object for each shop item in the last
/// reply.
/// </summary>
public class ItemCropsShopIonf
{
    public int pageId;
    public int refreshTime;
    public int index;
    public p_corps_shop_item item;
}
