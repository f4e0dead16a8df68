/// <summary>
/// The equipped-item tooltip (PanelToolTipEquiped) as other screens reach it: a screen that takes
/// its place hides it, and it can be shown again over its parent.
/// </summary>
public static class EquipDialogManager
{
    public static void DoShowEquipDialog(bool show)
    {
        PanelToolTipEquiped panel = UIManager.GetPanel<PanelToolTipEquiped>();
        if (panel == null || panel.IsOpen() == show)
        {
            return;
        }
        if (show)
        {
            panel.ShowPanel();
        }
        else
        {
            panel.HidePanel();
        }
    }
}
