/// <summary>
/// How a unit is seen: FV is the first-person view model, TV the third-person model; the others
/// name the same third-person cases at their callers.
/// </summary>
public enum EUnitViewMode
{
    FV = 1,
    TV = 2,
    TPS,
    FPV,
    OP,
    REVIVE,
}
