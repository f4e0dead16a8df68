/// <summary>
/// Reports player actions that missions (the task graph) may count; each is a GameDispatcher
/// event that mission code can listen to.
/// </summary>
public static class TaskGraphHelper
{
    /// <summary>
    /// The player opened the menu of another player (to look him up).
    /// </summary>
    public static void CheckLookPlayer(long playerId)
    {
        GameDispatcher.Dispatch<long>("task_check_look_player", playerId);
    }
}
