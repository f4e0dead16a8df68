using UnityEngine;

/// <summary>
/// Investment (foundation) view of PanelLoginReward: lists WelfareDataManger's foundation entries
/// and redraws them on "InvestmentUpdate"; showing it asks the server for fresh data.
/// </summary>
public class PanelInvestment : BasePanel
{
    private DataGrid m_dataGrid;

    public PanelInvestment()
    {
        SetPanelPrefabPath("UI/Welfare/PanelInvestment");
        AddPreLoadRes("UI/Welfare/PanelInvestment", EResType.UI);
    }

    public override void Init()
    {
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/item").gameObject, typeof(ItemInvestment));
    }

    public override void InitEvent()
    {
        AddEventListener("InvestmentUpdate", UpdateView);
    }

    private void UpdateView()
    {
        // Draws at once from whatever data is held, and again on each "InvestmentUpdate".
        m_dataGrid.Data = WelfareDataManger.singleton == null ? new object[0] : WelfareDataManger.singleton.InvestmentDatas;
    }

    public override void OnShow()
    {
        // The first show creates WelfareDataManger; later shows call UpdateData on the existing
        // one.
        if (WelfareDataManger.singleton == null)
        {
            new WelfareDataManger();
        }
        else
        {
            WelfareDataManger.singleton.UpdateData();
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
}
