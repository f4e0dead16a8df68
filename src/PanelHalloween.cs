/// <summary>
/// Event view of the Halloween event inside PanelEvent (no params).
/// </summary>
public class PanelHalloween : PanelEventView
{
}
