/// <summary>
/// State of a player event as ActivityFrameDataManager.getEventSatus reports it.
/// </summary>
public enum ActivityStatus
{
    INVALID = -1,
    VALID = 0,
    COMPLETED = 1,
    REWARDED = 2,
}
