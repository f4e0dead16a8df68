/// <summary>
/// Tuning values of the hero models.
/// </summary>
public static class SConstValue
{
    /// <summary>How fast the move blend values follow their targets, per second.</summary>
    public const float RATE_LERP = 10f;
}
