using UnityEngine.UI;

/// <summary>
/// A guide page opened by a guide step (params: [0] that step): shows the step's title and content; its
/// button completes the step, which closes the page.
/// </summary>
public abstract class GuideStepPanel : BasePanel
{
    private Text m_txtTitle;
    private Text m_txtContent;
    private GameLogic.GuideStep m_step;
    private string m_completeButton;

    protected GuideStepPanel(string prefabPath, string completeButton)
    {
        SetPanelPrefabPath(prefabPath);
        AddPreLoadRes(prefabPath, EResType.UI);
        m_completeButton = completeButton;
    }

    public override void Init()
    {
        m_txtTitle = m_tran.Find("frame/title").GetComponent<Text>();
        m_txtContent = m_tran.Find("frame/content").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        m_tran.Find(m_completeButton).SetOnClickListener((target, eventData) =>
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
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }
}
