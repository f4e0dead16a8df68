using UnityEngine;

/// <summary>
/// Short floating messages ("Not supported", "Saved" ...), shown through the mini tip for a few
/// seconds without blocking the screen.
/// </summary>
public class TipsManager
{
    private static readonly TipsManager s_instance = new TipsManager();

    public static TipsManager Instance
    {
        get { return s_instance; }
    }

    public static TipsManager GetInstance()
    {
        return s_instance;
    }

    public static TipsManager Get()
    {
        return s_instance;
    }

    /// <summary>
    /// Shows msg for duration seconds. The colour, position and scale are how the message looks,
    /// which the mini tip keeps as its prefab has them.
    /// </summary>
    public void ShowTips(string msg, Vector4 color = default(Vector4), Vector2 pos = default(Vector2), float duration = 3f, float scale = 1f)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }
        PanelMiniTip.instance.ShowMessage(msg, duration);
    }

    public void showTips(string msg, Vector4 color = default(Vector4), Vector2 pos = default(Vector2), float duration = 3f, float scale = 1f)
    {
        ShowTips(msg, color, pos, duration, scale);
    }

    public void Show(string msg, Vector4 color = default(Vector4), Vector2 pos = default(Vector2), float duration = 3f, float scale = 1f)
    {
        ShowTips(msg, color, pos, duration, scale);
    }

    public void ShowTip(string msg)
    {
        ShowTips(msg);
    }

    public void showTipsOnlyText(string msg)
    {
        ShowTips(msg);
    }

    public void ShowText(string msg, Vector2 pos)
    {
        ShowTips(msg, default(Vector4), pos);
    }
}
