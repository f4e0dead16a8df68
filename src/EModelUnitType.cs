/// <summary>
/// Which model a hero shows: first-person (FV) or third-person (TV).
/// </summary>
public enum EModelUnitType
{
    FV,
    TV,
}
