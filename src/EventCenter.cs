/// <summary>
/// Screen-wide notices through GameDispatcher: a panel's content changed (with whether it opened),
/// and the red points (bubbles) need a refresh.
/// </summary>
public class EventCenter
{
    public const string UI_PANEL_CHANGE = "ui_panel_change";

    public void NotifyPanelChange(bool open)
    {
        GameDispatcher.Dispatch<bool>(UI_PANEL_CHANGE, open);
    }

    public void NotifyTipsUpdate()
    {
        GameDispatcher.Dispatch(GameEvent.UI_BUBBLE_CHANGE);
    }
}
