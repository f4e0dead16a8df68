/// <summary>
/// Event view of the carnival event inside PanelEvent.
/// </summary>
public class PanelCarnival : PanelEventTextView
{
}
