/// <summary>
/// Spectator view: third person, first person, or free camera.
/// </summary>
public enum EWatchViewMode
{
    TV,
    FV,
    FREE,
}
