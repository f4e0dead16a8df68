/// <summary>
/// Result of asking a weapon unit whether it may fire now.
/// </summary>
public enum EWeaponCheck
{
    CanFire,
    NeedCD,
    NoAmmo,
    NoFire,
    CannotStart,
    CannotBreakNonParallelActions,
}
