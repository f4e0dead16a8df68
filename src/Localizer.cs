using UnityEngine;

/// <summary>
/// The client's language. Init reads the language chosen on this device (English by default);
/// the shipped texts are in that language, so the frame update has nothing to switch.
/// </summary>
public static class Localizer
{
    private const string KEY_LANGUAGE = "language";

    public static string Language = "en";

    public static void Init()
    {
        Language = PlayerPrefs.GetString(KEY_LANGUAGE, Language);
    }

    public static void Update()
    {
    }
}
