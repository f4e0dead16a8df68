/// <summary>
/// State of one seven-day reward: not yet earned, earned but not taken, taken.
/// </summary>
public enum SevenDayRewardState
{
    UnCompleted,
    Uncomplete = UnCompleted,
    UnGained,
    Gained,
}
