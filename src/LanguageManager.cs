using System.Collections.Generic;

/// <summary>
/// Texts by key in the client's language (Localizer.Language). No word table ships with this
/// client, so a key with no text shows as the key itself.
/// </summary>
public static class LanguageManager
{
    private static Dictionary<string, string> s_words = new Dictionary<string, string>();

    public static string GetWord(string key)
    {
        string word;
        if (key != null && s_words.TryGetValue(key, out word))
        {
            return word;
        }
        return key;
    }
}
