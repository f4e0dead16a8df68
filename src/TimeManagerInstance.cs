/// <summary>
/// Stop-watch state of the current fight: IsProcessingStopWatch while a timed run goes on,
/// IsEnterStopWatch once the player has left it (the record is sent then).
/// </summary>
public static class TimeManagerInstance
{
    public static bool IsProcessingStopWatch;
    public static bool IsEnterStopWatch;
}
