/// <summary>
/// Player flags and counts the screens show as red bubbles (corps applies, task rewards ...),
/// kept by GameCore.BubbleManager under the same keys.
/// </summary>
public static class PlayerSystemInteractive
{
    /// <summary>
    /// Sets the value under key: an int is the count shown, a bool shows or hides the bubble.
    /// </summary>
    public static void UpdatePlayerData<T>(string key, T value)
    {
        object v = value;
        if (v is bool)
        {
            GameCore.BubbleManager.SetBubble(key, (bool)v);
        }
        else
        {
            GameCore.BubbleManager.SetBubble(key, System.Convert.ToInt32(v));
        }
    }

    public static bool GetPlayerBool(string key)
    {
        return GameCore.BubbleManager.HasBubble(key);
    }
}
