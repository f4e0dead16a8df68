/// <summary>
/// State of one exchange offer: can be exchanged, already exchanged (or not allowed), or the
/// reward is already owned forever.
/// </summary>
public enum Exchange_State
{
    ES_EXCHANGE,
    ES_GOT,
    ES_HAS_FOREVER,
}
