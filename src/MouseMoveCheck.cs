/// <summary>
/// The local hero's check of mouse moves: a skill that shows its cancel button sets startCheckTime
/// a little ahead, so the moves right after the press are not checked.
/// </summary>
public class MouseMoveCheck
{
    public float startCheckTime;

    public float 졈젹 { get { return startCheckTime; } set { startCheckTime = value; } }
}
