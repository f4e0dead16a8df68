/*
 * Lists rune pages through a DataGrid that clones the rune_page_item template with
 * ItemRunePageSelect as its item renderer. Each OnShow gives the grid a fresh array copy of
 * ItemDataManager.m_rune_page, and the close button hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;
using System;

public class PanelRunePageSelect : BasePanel
{
    private const int PAGE_COUNT = 20;
    private Image m_close;
    private DataGrid m_dataGrid;
    private p_rune_page[] m_runePageData;

    public PanelRunePageSelect()
    {
        SetPanelPrefabPath("UI/Rune/PanelRunePageSelect");
        AddPreLoadRes("UI/Rune/PanelRunePageSelect", EResType.UI);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Rune", EResType.Atlas);
    }

    public override void Init()
    {
        m_close = m_tran.Find("title/close").GetComponent<Image>();
        m_dataGrid = m_tran.Find("frame/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("frame/ScrollDataGrid/rune_page_item").gameObject, typeof(ItemRunePageSelect));
    }

    public override void InitEvent()
    {

        m_close.gameObject.Click(OnClickClose);
    }

    private void OnClickClose(GameObject target, PointerEventData data)
    {
        HidePanel();
    }

    private void OnClickOpenPage(GameObject target, PointerEventData data)
    {
        // Takes the slot index after the first underscore in the clicked object's name and passes
        // it on as a 1-based page number with a leading 0.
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
        // ToArray makes a new array, so pages added to or removed from m_rune_page later appear
        // only on the next show.
        m_dataGrid.Data = ItemDataManager.m_rune_page.ToArray();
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

    }
}
