using UnityEngine.UI;

/// <summary>
/// An event view inside PanelEvent whose prefab (UI/Event/ and the class name) holds all it shows.
/// </summary>
public class PanelEventView : BasePanel
{
    public PanelEventView()
    {
        SetPanelPrefabPath("UI/Event/" + GetType().Name);
        AddPreLoadRes("UI/Event/" + GetType().Name, EResType.UI);
    }

    public override void Init()
    {
    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {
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

/// <summary>
/// An event view inside PanelEvent (params: its title render, ConfigEvent id) showing the event's
/// title and description lines (ConfigEventLine.Params).
/// </summary>
public class PanelEventTextView : PanelEventView
{
    private Text m_txtTitle;
    private Text m_txtDesc;

    public override void Init()
    {
        m_txtTitle = m_tran.Find("title").GetComponent<Text>();
        m_txtDesc = m_tran.Find("desc").GetComponent<Text>();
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
}
