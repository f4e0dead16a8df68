/// <summary>
/// Event view of the red star gun event inside PanelEvent.
/// </summary>
public class PanelRedStarGun : PanelEventTextView
{
}
