/// <summary>
/// State of a rune page slot.
/// </summary>
public enum RuneState
{
    NONE,
    EMPTY,
    EQUIP,
    LOCK,
    NEED_BUY,
}
