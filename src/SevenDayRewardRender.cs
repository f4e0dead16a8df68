/*
 * Renders one day of a seven-day sign-in reward: a day label, the reward items and a state marker.
 * Day 1 uses text labels and puts every item into the grid. Other days show the first item as a
 * large icon and put the remaining items into the grid. Clicking the claimable marker sends a
 * sign-in request, and the icon's tip shows the first item's config.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SevenDayRewardRender : ItemRender
{
    public SevenDayRewardVO cache;
    private Text            m_txtreward;
    private Item            m_imgrewardItem;
    private GameObject      m_goUncomplete;
    private GameObject      m_goUngained;
    private GameObject      m_goGained;
    private DataGrid        m_dataGrid;
    private Text            m_txtreward2;
    private Text            m_txtreward3;
    private Text            m_txtRewardName;
    private Text            m_signDate;
    private Image           m_imgreward;
    /// <summary>
    /// Config of the first reward item. OnGetMiniTipsData reads it when a tip is requested.
    /// </summary>
    private ConfigItemLine m_itemCfg;


    public override void Awake()
    {
        m_txtRewardName = transform.Find("rewardName").GetComponent<Text>();
        m_txtreward = transform.Find("rewardItem").GetComponent<Text>();
        m_txtreward2 = transform.Find("rewardItem2").GetComponent<Text>();
        m_txtreward3 = transform.Find("rewardItem3").GetComponent<Text>();
        m_signDate = transform.Find("redbar/signdate").GetComponent<Text>();
        m_imgrewardItem = transform.Find("rewardIcon").gameObject.AddComponent<Item>();
        m_imgreward = transform.Find("rewardBg").GetComponent<Image>();
        m_goUncomplete = transform.Find("uncomplete").gameObject;
        m_goUngained = transform.Find("ungained").gameObject;
        m_goGained = transform.Find("gained").gameObject;
        Transform modelItem1 = transform.Find("rewardlist/item1");
        // The template is hidden. The DataGrid clones it with an ItemReward renderer for each
        // entry.
        ExtendFuncHelper.TrySetActive(modelItem1.gameObject, false);
        m_dataGrid = transform.Find("rewardlist").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(modelItem1.gameObject, typeof(ItemReward));

        UGUIClickHandler bh = UGUIClickHandler.Get(m_goUngained);
        bh.onClick = OnClickGain;
        MiniTipsManager.get(m_imgrewardItem.gameObject).miniTipsDataFunc = OnGetMiniTipsData;
    }

    void OnClickGain(GameObject go, PointerEventData eventData)
    {
        // Sends type 3. The request carries none of this row's data.
        NetClient.Send(new tos_player_sign_in() { type = 3 });
    }

    protected override void OnSetData(object data)
    {
        cache = data as SevenDayRewardVO;
        if (cache == null)
        {
            return;
        }

        // For example, day 4 produces "The4 Days ".
        m_signDate.text = "The" + cache.day + " Days ";

        if (cache.day != 1)
        {
            ExtendFuncHelper.TrySetActive(m_imgrewardItem.gameObject, true);
            m_dataGrid.transform.localPosition = new Vector3(45f, 0.0f, 0.0f);
            if (cache.itemInfo != null)
            {
                ConfigItemLine itemLine = ItemDataManager.GetItem(cache.itemInfo[0].ID);
                // Returning here also skips updateState, so the state markers keep whatever the
                // previous data set.
                if (itemLine == null)
                    return;
                m_itemCfg = itemLine;
                m_txtreward.text = itemLine.DispName;
                m_txtRewardName.text = itemLine.DispName;
                ExtendFuncHelper.TrySetActive(m_imgrewardItem.gameObject, true);
                ExtendFuncHelper.TrySetActive(m_txtreward.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_txtreward2.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_txtreward3.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_imgreward.gameObject, true);
                ExtendFuncHelper.TrySetActive(m_txtRewardName.gameObject, true);
                m_imgrewardItem.SetItemId(cache.itemInfo[0].ID);
                // The first item is shown in the large icon, so the grid starts at index 1. For
                // example, three items leave two grid entries.
                List<ItemInfo> list = new List<ItemInfo>();
                for (int i = 1; i < cache.itemInfo.Length; i++)
                {
                    list.Add(cache.itemInfo[i]);
                }
                m_dataGrid.Data = list.ToArray();
            }

        }
        else
        {
            // Day 1 moves the grid left with 75 spacing and puts the whole itemInfo array in it,
            // including the first item. The label code below reads itemInfo[1], so at least two
            // entries are needed.
            ExtendFuncHelper.TrySetActive(m_imgreward.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_txtRewardName.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_imgrewardItem.gameObject, true);
            m_dataGrid.transform.localPosition = new Vector3(-160f, 0.0f, 0.0f);
            m_dataGrid.GetComponent<GridLayoutGroup>().spacing = new Vector2(75f, 0.0f);
            if (cache.itemInfo != null)
            {
                ConfigItemLine item = ItemDataManager.GetItem(cache.itemInfo[0].ID);
                if (item == null)
                    return;
                m_itemCfg = item;
                m_txtreward.text = item.DispName;
                // The icon shown above is hidden again whenever itemInfo is present. It stays
                // visible only when itemInfo is null.
                ExtendFuncHelper.TrySetActive(m_imgrewardItem.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_txtreward.gameObject, true);
                ExtendFuncHelper.TrySetActive(m_txtreward2.gameObject, true);
                m_txtreward2.text = ItemDataManager.GetItem(cache.itemInfo[1].ID).DispName;
                m_dataGrid.Data = cache.itemInfo;
            }

        }
        updateState(cache.state);
        
    }

    /// <summary>
    /// Hides all three markers before showing one. Any state other than the three listed leaves all
    /// of them hidden.
    /// </summary>
    private void updateState(SevenDayRewardState state)
    {
        ExtendFuncHelper.TrySetActive(m_goGained, false);
        ExtendFuncHelper.TrySetActive(m_goUncomplete, false);
        ExtendFuncHelper.TrySetActive(m_goUngained, false);
        if (state == SevenDayRewardState.Gained)
        {
            ExtendFuncHelper.TrySetActive(m_goGained, true);
        }
        else if (state == SevenDayRewardState.Uncomplete)
        {
            ExtendFuncHelper.TrySetActive(m_goUncomplete, true);
        }
        else if (state == SevenDayRewardState.UnGained)
        {
            ExtendFuncHelper.TrySetActive(m_goUngained, true);
        }
    }

    private MiniTipsData OnGetMiniTipsData(GameObject go)
    {
        if (m_itemCfg == null)
        {
            return null;
        }
        MiniTipsData data = new MiniTipsData();
        data.name = m_itemCfg.DispName;
        data.dec = m_itemCfg.Desc;
        return data;
    }
}
