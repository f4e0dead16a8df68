using System.Collections.Generic;

/// <summary>
/// Texts by key in the client's language (Localizer.Language), from the word table Text/Language:
/// one "key TAB text" a line. A key with no text shows as the key itself.
/// </summary>
public static class LanguageManager
{
    private static Dictionary<string, string> s_words;

    public static string GetWord(string key)
    {
        if (s_words == null)
        {
            s_words = new Dictionary<string, string>();
            foreach (string line in ResourceManager.LoadText("Text/Language").Split('\r', '\n'))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                {
                    s_words[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
        }
        string word;
        if (key != null && s_words.TryGetValue(key, out word))
        {
            return word;
        }
        return key;
    }
}
