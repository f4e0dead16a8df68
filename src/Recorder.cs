using System.Collections.Generic;

/// <summary>
/// The main hero's current weapon cooldowns (in ms), by weapon id and fire mode, as its weapon
/// units last worked them out.
/// </summary>
public static class Recorder
{
    private static readonly Dictionary<long, float> s_weaponCooldowns = new Dictionary<long, float>();

    public static void RecordWeapon(int weaponId, int weaponIndex, float cooldown)
    {
        s_weaponCooldowns[((long)weaponId << 32) | (uint)weaponIndex] = cooldown;
    }
}
