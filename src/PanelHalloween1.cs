/// <summary>
/// Event view of the second Halloween event inside PanelEvent (no params).
/// </summary>
public class PanelHalloween1 : PanelEventView
{
}
