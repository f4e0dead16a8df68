/// <summary>
/// Red points on the hall buttons; kept by GameCore.BubbleManager under the same keys.
/// </summary>
public static class RedPointMgr
{
    public static void Update(string key, bool show)
    {
        GameCore.BubbleManager.SetBubble(key, show);
    }

    public static void Update(string key, int num)
    {
        GameCore.BubbleManager.SetBubble(key, num);
    }
}
