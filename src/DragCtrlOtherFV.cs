/// <summary>
/// Reuses DragCtrlMain's drag behaviour with nothing added.
/// </summary>
public class DragCtrlOtherFV : DragCtrlMain
{
}
