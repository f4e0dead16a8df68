/// <summary>
/// Event view of the daily double reward buff event inside PanelEvent.
/// </summary>
public class PanelGetDailyDoubleBuffer : PanelEventTextView
{
}
