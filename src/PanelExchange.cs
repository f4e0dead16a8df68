using System.Collections.Generic;

/// <summary>
/// The exchange event view inside PanelEvent (params: event theme id): one ItemExchange row per
/// ConfigExchange offer; the server refuses an exchange that is not allowed.
/// </summary>
public class PanelExchange : BasePanel
{
    private DataGrid m_dataGrid;

    public PanelExchange()
    {
        SetPanelPrefabPath("UI/Event/PanelExchange");
        AddPreLoadRes("UI/Event/PanelExchange", EResType.UI);
    }

    public override void Init()
    {
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/item").gameObject, typeof(ItemExchange));
    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {
        ConfigExchangeLine[] lines = ConfigManager.GetConfig<ConfigExchange>().m_dataArr;
        List<ExchangeData> list = new List<ExchangeData>();
        for (int i = 0; lines != null && i < lines.Length; i++)
        {
            list.Add(new ExchangeData { Id = lines[i].Id, State = Exchange_State.ES_EXCHANGE });
        }
        m_dataGrid.Data = list.ToArray();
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
