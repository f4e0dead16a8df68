using UnityEngine.UI;

/// <summary>
/// An instruction page (it may open during battle), opened by the GuidePanel step (params: [0]
/// that step): shows the step's title and content; closing it completes the step.
/// </summary>
public class PanelGuide : BasePanel
{
    private Text m_txtTitle;
    private Text m_txtContent;
    private GameLogic.GuideStep m_step;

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
        m_tran.Find("frame/btnClose").SetOnClickListener((target, eventData) =>
        {
            if (m_step != null)
            {
                m_step.Complete();
            }
        });
    }

    public override void OnShow()
    {
        m_step = HasParams() ? m_params[0] as GameLogic.GuideStep : null;
        ConfigGuideLine line = m_step != null ? m_step.Line : null;
        m_txtTitle.text = line != null ? line.Title : "";
        m_txtContent.text = line != null ? line.Content : "";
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
