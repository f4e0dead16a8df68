/// <summary>
/// Event view of the arsenal famous gun event inside PanelEvent (no params).
/// </summary>
public class PanelArsenalFamousGun : PanelEventView
{
}
