/// <summary>
/// An instruction page (it may open during battle), opened by the GuidePanel step (params: [0]
/// that step): shows the step's title and content; closing it completes the step.
/// </summary>
public class PanelGuide : GuideStepPanel
{
    public PanelGuide() : base("UI/Guide/PanelGuide", "frame/btnClose")
    {
    }

    public override void OnBack()
    {
        HidePanel();
    }
}
