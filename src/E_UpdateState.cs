/// <summary>
/// Whether a motion runs its step in FixedUpdate or not at all.
/// </summary>
public enum E_UpdateState
{
    None,
    FixedUpdate,
}
