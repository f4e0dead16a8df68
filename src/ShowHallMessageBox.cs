/// <summary>
/// The message box the hall shows as it opens: the anti-addiction check, once, after the server
/// reported the account over its game time without a real-name check (UISystem.bShowAntiGameTip).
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
        UIManager.PopPanel<PanelAntiAddiction>(null, true, null, false, LayerType.AnitAddiction);
    }
}
