/// <summary>
/// Hero ids (ConfigHeroLine.ID) with fixed roles in battle code.
/// </summary>
public static class HeroConfig
{
    /// <summary>
    /// Heroes whose sense shows allies' weapons outlined to the local player; the hero table of
    /// this build has none of them.
    /// </summary>
    public static readonly int[] BlessOfSixSenses = new int[0];
}
