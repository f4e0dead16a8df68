/// <summary>
/// Camp numbers of a team match; camp 0 is a solo match.
/// </summary>
public static class HeroCamp
{
    /// <summary>The first camp (camp 1); the scoreboard lists it in its own grid.</summary>
    public const int Jing = 1;
}
