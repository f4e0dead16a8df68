/// <summary>
/// Event view of the essence gun event inside PanelEvent.
/// </summary>
public class PanelEssenceGun : PanelEventTextView
{
}
