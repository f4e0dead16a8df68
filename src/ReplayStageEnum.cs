/// <summary>
/// Stage of the replay shown by ReplayManager.
/// </summary>
public enum ReplayStageEnum
{
    Stop,
    Prepare,
    Start,
    Skip,
}
