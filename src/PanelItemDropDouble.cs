/// <summary>
/// Event view of the double item drop event inside PanelEvent.
/// </summary>
public class PanelItemDropDouble : PanelEventTextView
{
}
