using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The seven-day event view inside PanelEvent (params: its title render, ConfigEvent id of day
/// 1): one Item7HappyDay row per day, from the first welfare of the seven consecutive event ids.
/// </summary>
public class Panel7HappyDay : BasePanel
{
    private Text m_txtTitle;
    private DataGrid m_dataGrid;

    public Panel7HappyDay()
    {
        SetPanelPrefabPath("UI/Event/Panel7HappyDay");
        AddPreLoadRes("UI/Event/Panel7HappyDay", EResType.UI);
    }

    public override void Init()
    {
        m_txtTitle = m_tran.Find("title").GetComponent<Text>();
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/item").gameObject, typeof(Item7HappyDay));
    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {
        // m_params[0] is the title render and m_params[1] the day-1 id. With fewer params, the
        // view keeps its last content.
        if (!HasParams(2))
        {
            return;
        }
        int firstId = (int)m_params[1];
        ConfigEvent config = ConfigManager.GetConfig<ConfigEvent>();
        ConfigEventLine first = config.GetLine(firstId);
        m_txtTitle.text = first != null ? first.Title : "";
        List<SevenHappyDayData> days = new List<SevenHappyDayData>();
        // Days with no line or no welfare are skipped, so there can be fewer than seven rows. Day
        // keeps its offset, for example firstId + 3 is day 4.
        for (int i = 0; i < 7; i++)
        {
            ConfigEventLine line = config.GetLine(firstId + i);
            if (line != null && line.Welfare != null && line.Welfare.Length != 0)
            {
                // Only the first welfare of each day is shown.
                days.Add(new SevenHappyDayData { id = line.Id, welId = line.Welfare[0], day = i + 1 });
            }
        }
        m_dataGrid.Data = days.ToArray();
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
