/// <summary>
/// The player's last kind of input, recorded for the idle kick check (UnOnlineCheck).
/// </summary>
public enum ActionType
{
    NONE,
    TOUCH,
    MOVE_MOUSE,
    INPUT_KEY,
}
