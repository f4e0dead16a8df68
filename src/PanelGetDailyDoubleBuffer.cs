using UnityEngine.UI;

/// <summary>
/// Event view of the daily double reward buff event inside PanelEvent (params: its title render, ConfigEvent id): the
/// event's title and description lines (ConfigEventLine.Params).
/// </summary>
public class PanelGetDailyDoubleBuffer : BasePanel
{
    private Text m_txtTitle;
    private Text m_txtDesc;

    public PanelGetDailyDoubleBuffer()
    {
        SetPanelPrefabPath("UI/Event/PanelGetDailyDoubleBuffer");
        AddPreLoadRes("UI/Event/PanelGetDailyDoubleBuffer", EResType.UI);
    }

    public override void Init()
    {
        m_txtTitle = m_tran.Find("title").GetComponent<Text>();
        m_txtDesc = m_tran.Find("desc").GetComponent<Text>();
    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {
        if (!HasParams(2))
        {
            return;
        }
        ConfigEventLine line = ConfigManager.GetConfig<ConfigEvent>().GetLine((int)m_params[1]);
        m_txtTitle.text = line != null ? line.Title : "";
        m_txtDesc.text = line != null && line.Params != null ? string.Join("\n", line.Params) : "";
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
