/// <summary>
/// A hero's movement state, sent to the server as a byte with each move (Walk is 1).
/// </summary>
public enum MoveActionState
{
    None = 0,
    Walk = 1,
    Jump = 2,
    DoubleJump = 3,
    Fly = 4,
    Hitback = 5,
    Climb = 6,
    Drag = 7,
    Hook = 8,
    Conveye = 9,
    Idle = 10,
}
