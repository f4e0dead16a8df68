/// <summary>
/// Inherits all drag behaviour from DragCtrlMain unchanged.
/// </summary>
public class DragCtrlOther : DragCtrlMain
{
}
