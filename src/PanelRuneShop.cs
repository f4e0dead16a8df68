/*
 * Rune chip shop that lists chips filtered by an attribute tab and a level tab, with buttons for
 * batch selling and the lottery. Init clones one tab per TAB_NAME entry from a template and binds
 * the five level tabs. Each tab click stores the index parsed from the clicked object's name and
 * reloads the grid through GetRuneByTypeAndLevel with both current filters. OnShow refreshes the
 * lottery bubble and resets both filters to their first tabs. OnHide clears m_params, which the
 * lottery button passes on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TheAnswer.UI;


public class PanelRuneShop : BasePanel
{
    GameObject m_btnSell;               //出售
    GameObject m_btnGet;                //抽取
    DataGrid runeGrid;
    ToggleGroup tgGroup;

    int m_selectLevel = 1;
    int m_selectType = 0;

    /// <summary>
    /// The tab index becomes m_selectType, so "All" is type 0, "Attack" 1, "HP" 2 and "Function" 3.
    /// </summary>
    readonly static string[] TAB_NAME = new string[] { "All", "Attack", "HP", "Function" };
    List<GameObject> tabList;

    List<GameObject> levelList;

    public PanelRuneShop()
    {
        SetPanelPrefabPath("UI/Rune/PanelRuneShop");
        AddPreLoadRes("UI/Rune/PanelRuneShop", EResType.UI);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/Rune", EResType.Atlas);
    }

    public override void Init()
    {
        m_btnSell = m_tran.Find("bottomObj/btnSell").gameObject;
        m_btnGet = m_tran.Find("bottomObj/btnchouqu").gameObject;

        runeGrid = m_tran.Find("frame_corps_list/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        runeGrid.autoSelectFirst = true;
        runeGrid.SetItemRender(m_tran.Find("frame_corps_list/ScrollDataGrid/runeitem"), typeof(ItemShopRune));

        GameObject attrItem = m_tran.Find("topTab/tab/attrItem").gameObject;
        Transform attrTab = m_tran.Find("topTab/tab");
        tabList = new List<GameObject>();
        for(int i = 0; i < TAB_NAME.Length; i++)
        {
            GameObject go = GameObject.Instantiate<GameObject>(attrItem);
            // OnClickTab reads the index back out of this name, so the name must stay "attrItem"
            // followed by the index.
            go.name = string.Format("attrItem{0}", i);
            go.transform.SetParent(attrTab);
            go.transform.localScale = Vector3.one;
            ExtendFuncHelper.TrySetActive(go, true);
            go.transform.Find("text").GetComponent<Text>().text = TAB_NAME[i];
            go.Get().Add(OnClickTab);
            tabList.Add(go);
        }

        levelList = new List<GameObject>();
        for (int i = 1; i < 6; i++)
        {
            var tran = m_tran.Find("bottomObj/levelTab/levelItem" + i).gameObject;
            tran.Get().Add(OnClickLevel);
            levelList.Add(tran);
        }
        OnClickLevel(levelList[0], null);
    }

    private void OnClickTab(GameObject target, PointerEventData eventData)
    {
        target.gameObject.GetComponent<Toggle>().isOn = true;
        // "attrItem" is eight characters, so "attrItem2" gives type 2.
        m_selectType = int.Parse(target.name.Substring(8, target.name.Length - 8));

        runeGrid.Data = RuneDataManager.GetRuneByTypeAndLevel(m_selectType, m_selectLevel);
    }

    private void OnClickLevel(GameObject target, PointerEventData eventData)
    {
        target.gameObject.GetComponent<Toggle>().isOn = true;
        // "levelItem" is nine characters, so "levelItem4" gives level 4.
        m_selectLevel = int.Parse(target.name.Substring(9, target.name.Length - 9));
        runeGrid.Data = RuneDataManager.GetRuneByTypeAndLevel(m_selectType, m_selectLevel);
    }

    public override void InitEvent()
    {
        AddEventListener("ui_shop_item_data_update", () =>
        {
            UpdateView();
        });
        m_btnSell.Get().Add((go, eventData) =>
        {
            UIManager.PopPanel<PanelRuneBatchSell>(null, true);
        });
        m_btnGet.Get().Add((go, eventData) =>
        {
            // Forwards this panel's own parameters, which OnHide sets to null.
            UIManager.ShowPanel<PanelRuneLottery>(m_params, true);
        });

        AddEventListener("ui_bubble_change", UpdateBubble);
    }

    void UpdateBubble()
    {
        // Called on show and on every "ui_bubble_change", so the lottery button's bubble follows
        // the "RuneLotteryForFree" state.
        GameCore.BubbleManager.ShowBubble("RuneLotteryForFree", m_btnGet.transform);
    }

    public override void OnShow()
    {
        UpdateBubble();
        // The tab click first reloads with the current level; the level click then resets the
        // level to 1 and reloads again.
        OnClickTab(tabList[0], null);
        OnClickLevel(levelList[0], null);
    }

    public void UpdateView()
    {
        runeGrid.Data = RuneDataManager.GetRuneByTypeAndLevel(m_selectType, m_selectLevel);
    }
    public override void OnHide()
    {
        m_params = null;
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

    void Toc_player_sell_rune(toc_player_sell_rune data)
    {
        var temp = new List<CDItemData>();
        int coin = 0;
        // The amounts are summed into one count, so money_amount of {20, 30} gives item_cnt 50.
        foreach (var pp in data.money_amount)
            coin = coin + pp;
        CDItemData item = new CDItemData(5008);
        item.sdata.item_cnt = coin;
        item.extend = 5008;
        ConfigItemLine itemld = ItemDataManager.GetItem(5008);
        if (itemld.Type == EItemType.DEBRIS || itemld.Type == EItemType.NoConsumed || itemld.Type == EItemType.GIFT)
            item.overrideName = itemld.DispName;
        temp.Add(item);
        //获得物品提示  
        _timer = TimerManager.SetTimeOut(0.5f, () =>
        {
            // Runs 0.5 seconds after the reply; back and end are empty callbacks handed to the
            // popup.
            Action back = () =>
            {
            };
            Action end = () =>
            {
            };
            UIManager.PopPanel<PanelGetItemSimple>(new object[] { temp.ToArray(), back, end, -1, ItemDataManager.item_added_temp_record.value.ToArray(), 0 }, true, this);
            // This 60-second timeout's handle replaces the 0.5-second one in _timer.
            _timer = TimerManager.SetTimeOut(60f, () =>
            {
            }, false);
        }, false);
    }

        /// <summary>
        /// Holds the latest handle from TimerManager.SetTimeOut in Toc_player_sell_rune.
        /// </summary>
        int _timer;
}
