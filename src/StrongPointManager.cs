using System.Collections.Generic;

/// <summary>
/// The main hero's current skill cooldowns, by skill index, as its skills last worked them out.
/// </summary>
public static class StrongPointManager
{
    private static readonly Dictionary<int, float> s_cooldowns = new Dictionary<int, float>();

    public static void Set(int skillIndex, float cooldown)
    {
        s_cooldowns[skillIndex] = cooldown;
    }
}
