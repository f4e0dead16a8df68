/// <summary>
/// Event view of the bind-phone event inside PanelEvent (no params).
/// </summary>
public class PanelBindPhone : PanelEventView
{
}
