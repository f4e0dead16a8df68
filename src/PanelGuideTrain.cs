/// <summary>
/// The training guide page (opened by the GuidePanelTrain step, params: [0] that step): shows the
/// step's title and content; its button completes the step, which closes the page.
/// </summary>
public class PanelGuideTrain : GuideStepPanel
{
    public PanelGuideTrain() : base("UI/Guide/PanelGuideTrain", "frame/btnOk")
    {
    }
}
