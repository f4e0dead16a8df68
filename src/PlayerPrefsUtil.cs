using UnityEngine;

/// <summary>
/// PlayerPrefs helpers for flags.
/// </summary>
public static class PlayerPrefsUtil
{
    /// <summary>
    /// Stores the flag as 1 or 0; save writes the prefs out at once.
    /// </summary>
    public static void SetBool(string key, bool value, bool save)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        if (save)
        {
            PlayerPrefs.Save();
        }
    }
}
