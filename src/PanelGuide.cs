using UnityEngine.UI;

/// <summary>
/// An instruction page (it may open during battle). Params: [0] title, [1] text.
/// </summary>
public class PanelGuide : BasePanel
{
    private Text m_txtTitle;
    private Text m_txtContent;

    public PanelGuide()
    {
        SetPanelPrefabPath("UI/Guide/PanelGuide");
        AddPreLoadRes("UI/Guide/PanelGuide", EResType.UI);
    }

    public override void Init()
    {
        m_txtTitle = m_tran.Find("frame/title").GetComponent<Text>();
        m_txtContent = m_tran.Find("frame/content").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        m_tran.Find("frame/btnClose").SetOnClickListener((target, eventData) => HidePanel());
    }

    public override void OnShow()
    {
        m_txtTitle.text = HasParams(1) && m_params[0] != null ? m_params[0].ToString() : "";
        m_txtContent.text = HasParams(2) && m_params[1] != null ? m_params[1].ToString() : "";
    }

    public override void OnHide()
    {
    }

    public override void OnBack()
    {
        HidePanel();
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }
}
