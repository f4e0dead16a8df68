/*
 * Shows a fixed grid of 20 rune page slots, each found by an indexed child name and wrapped in a
 * PageItem. OnShow takes the page array from the first parameter, and UpdateView marks one slot
 * open per page and fills in its name. Lock buttons open PanelBuyRuneSlot; edit buttons pass the
 * page to PanelRuneEquip and close this panel. Server replies for buying and renaming update
 * ItemDataManager.m_rune_page and redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;
using System;

public class PanelRunePage : BasePanel
{
    private const int PAGE_COUNT = 20;
    private Image m_close;
    private p_rune_page[] m_runePageData;
    private GameObject[] m_pageObjectGo;
    private GameObject[] m_openGo;
    private GameObject[] m_editGo;
    private PageItem[] m_pageObjectItem;
    public PanelRunePage()
    {
        SetPanelPrefabPath("UI/Rune/PanelRunePage");
        AddPreLoadRes("UI/Rune/PanelRunePage", EResType.UI);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Rune", EResType.Atlas);
    }

    public override void Init()
    {
        m_close = m_tran.Find("title/close").GetComponent<Image>();
        m_pageObjectGo = new GameObject[PAGE_COUNT];
        m_pageObjectItem = new PageItem[PAGE_COUNT];
        m_openGo = new GameObject[PAGE_COUNT];
        m_editGo = new GameObject[PAGE_COUNT];
        for (int i = 0; i < PAGE_COUNT; i++)
        {
            // Child names carry the slot index (rune_page_item_5, jiesuo_5, Edit_5), and the click
            // handlers parse it back out, so prefab names must keep this pattern.
            m_pageObjectGo[i] = m_tran.Find("frame/ScrollDataGrid/content/rune_page_item_" + i).gameObject;
            m_openGo[i] = m_tran.Find("frame/ScrollDataGrid/content/rune_page_item_" + i + "/Level/lock/jiesuo_" + i).gameObject;
            m_editGo[i] = m_tran.Find("frame/ScrollDataGrid/content/rune_page_item_" + i + "/Level/open/Edit_" + i).gameObject;
            m_pageObjectItem[i] = new PageItem();
            m_pageObjectItem[i].Set(m_pageObjectGo[i]);
        }
    }

    public override void InitEvent()
    {
        for (int i = 0; i < PAGE_COUNT; i++)
        {
            m_openGo[i].Click(OnClickOpenPage);
            m_editGo[i].Click(OnClickEditPage);
        }
        
        m_close.gameObject.Click(OnClickClose);
    }

    private void OnClickClose(GameObject target, PointerEventData data)
    {
        HidePanel();
    }

    private void OnClickOpenPage(GameObject target, PointerEventData data)
    {
        // The index is the text after the first underscore: "jiesuo_4" gives 4, which is sent as
        // page number 5 after a leading 0 argument.
        var tempStr = target.name.Split('_');
        var idx = int.Parse(tempStr[1]);
        UIManager.PopPanel<PanelBuyRuneSlot>(new object[] { 0, idx + 1 }, true, null, false, LayerType.POP, false, 0.5f);
    }

    private void OnClickEditPage(GameObject target, PointerEventData data)
    {
        var tempStr = target.name.Split('_');
        // Uses the same underscore parsing; PanelRuneEquip receives the 1-based page number before
        // this panel hides.
        UIManager.GetPanel<PanelRuneEquip>().UpdateView(int.Parse(tempStr[1]) + 1, "");
        HidePanel();
    }

    public override void OnShow()
    {
        if (HasParams(1))
        {
            m_runePageData = m_params[0] as p_rune_page[];
        }
        UpdateView();
    }

    public override void OnHide()
    {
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

    public void UpdateView()
    {
        // Slot i shows the i-th array entry, so slots follow array order rather than page_id.
        // Slots past the array's length keep whatever state they had.
        for (int i = 0; i < m_runePageData.Length; i++)
        {
            m_pageObjectItem[i].SetState(true);
            m_pageObjectItem[i].SetPageName(m_runePageData[i].page_id);
        }
    }

    /// <summary>
    /// 购买符文页回调
    /// </summary>
    private void Toc_player_buy_rune_page(toc_player_buy_rune_page data)
    {
        if (data == null)
            return;
        TipsManager.Instance.ShowTips("Successfully bought chip page", default(Vector4), default(Vector2), 3, 1f);
        // The bought slot opens at once. A page with a default name and an empty rune list is then
        // appended to the shared list, and the local array is rebuilt from that list before
        // "ui_rune_page_change" is dispatched.
        m_pageObjectItem[data.page_id - 1].SetState(true);
        ItemDataManager.m_rune_page.Add(new p_rune_page()
        {
            page_id = data.page_id,
            name = string.Format("Chip Page {0}", data.page_id),
            rune_list = new p_rune[0]
        });
        m_runePageData = ItemDataManager.m_rune_page.ToArray();
        GameDispatcher.Dispatch("ui_rune_page_change");
        //开启新符文页
        UpdateView();
    }

    /// <summary>
    /// 命名符文页回调
    /// </summary>
    private void Toc_player_name_rune_page(toc_player_name_rune_page data)
    {
        if (data == null) return;
        // Only the shared list is renamed. UpdateView still shows the new name because SetPageName
        // reads names from ItemDataManager.m_rune_page.
        ItemDataManager.m_rune_page[data.page_id - 1].name = data.name;
        UpdateView();
    }
}
