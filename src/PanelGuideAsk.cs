/// <summary>
/// Asks a new player whether to play the guide. Yes starts the "Guide" chapter, no marks the
/// guide as finished; either answer is saved, so the question comes once.
/// </summary>
public class PanelGuideAsk : BasePanel
{
    public PanelGuideAsk()
    {
        SetPanelPrefabPath("UI/Guide/PanelGuideAsk");
        AddPreLoadRes("UI/Guide/PanelGuideAsk", EResType.UI);
    }

    public override void Init()
    {
    }

    public override void InitEvent()
    {
        m_tran.Find("frame/btnYes").SetOnClickListener((target, eventData) => Answer("Guide"));
        m_tran.Find("frame/btnNo").SetOnClickListener((target, eventData) => Answer("Finish"));
    }

    private void Answer(string chapterName)
    {
        HidePanel();
        GlobalConfig.clientValue.guideChapterName = chapterName;
        GlobalConfig.SaveClientValue("guideChapterName");
        if (chapterName != "Finish")
        {
            GuideManager.StartChapterName(chapterName);
        }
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
