namespace GameModules
{
    /// <summary>
    /// Shows the step's Content as a floating tip; the step ends by its Time.
    /// </summary>
    class GuideTip : GameLogic.GuideStep
    {
        protected override void OnStart()
        {
            UIKit.TipsManager.Instance.ShowTips(Line.Content);
        }

        protected override void OnEnd()
        {
        }

        protected override void Update()
        {
        }
    }
}
