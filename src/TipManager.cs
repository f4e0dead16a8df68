using UnityEngine;

/// <summary>
/// Short floating tips in the hall; shown by UIKit.TipsManager.
/// </summary>
public class TipManager
{
    private static TipManager s_instance = new TipManager();

    /// <summary>
    /// Instance() and GetInstance() return the same object.
    /// </summary>
    public static TipManager Instance()
    {
        return s_instance;
    }

    public static TipManager GetInstance()
    {
        return s_instance;
    }

    /// <summary>
    /// Position and scale default to zero vectors and are passed on as they are. maxPending
    /// defaults to 3 and duration to 1.
    /// </summary>
    public void ShowTip(string text, Vector4 position = default(Vector4), Vector2 scale = default(Vector2), int maxPending = 3, float duration = 1f)
    {
        UIKit.TipsManager.Instance.ShowTips(text, position, scale, maxPending, duration);
    }

    public void AddTip(string text)
    {
        ShowTip(text);
    }
}
