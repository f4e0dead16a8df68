/// <summary>
/// Which corps activity a CDCorpsActive tile opens.
/// </summary>
public enum ECorpsActiveUID
{
    COOPERATE_TASK,
    GUARD_TASK,
    DRAW,
    LOTTERY,
    SHOP,
    MATCH,
}
