using System.Collections.Generic;

/// <summary>
/// Weapon timings the main hero's weapons report as they read them (reload and switch time, in
/// seconds, by weapon id), kept for the battle's statistics.
/// </summary>
public static class TAnalytics
{
    public static class TChatWeaponReload
    {
        public static readonly Dictionary<int, float> times = new Dictionary<int, float>();

        public static void my(int weaponId, float reloadTime)
        {
            times[weaponId] = reloadTime;
        }
    }

    public static class TChatWeaponSwitch
    {
        public static readonly Dictionary<int, float> times = new Dictionary<int, float>();

        public static void my(int weaponId, float switchTime)
        {
            times[weaponId] = switchTime;
        }
    }
}
