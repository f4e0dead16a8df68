/// <summary>
/// The message box the hall shows as it opens: the anti-addiction notice, once, after the
/// server reported the day's game time used up (UISystem.bShowAntiGameTip).
/// </summary>
public static class ShowHallMessageBox
{
    public static void TryShowHallMessageBox()
    {
        if (!UISystem.bShowAntiGameTip)
        {
            return;
        }
        UISystem.bShowAntiGameTip = false;
        UIManager.ShowTipPanel("You have played for a long time today. Please take a rest.");
    }
}
