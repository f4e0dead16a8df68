using UnityEngine;

/// <summary>
/// Floating tips that also show in battle; shown by UIKit.TipsManager.
/// </summary>
public class FloatTipManager
{
    /// <summary>
    /// Created when the class is first used; Instance() and GetInstance() both return this same
    /// object.
    /// </summary>
    private static FloatTipManager s_instance = new FloatTipManager();

    public static FloatTipManager Instance()
    {
        return s_instance;
    }

    public static FloatTipManager GetInstance()
    {
        return s_instance;
    }

    /// <summary>
    /// The text and every setting pass unchanged to UIKit.TipsManager.ShowTips.
    /// </summary>
    public void ShowTip(string text, Vector4 position, Vector2 scale, int maxPending, float duration)
    {
        UIKit.TipsManager.Instance.ShowTips(text, position, scale, maxPending, duration);
    }

    public void ShowTips(string text, Vector4 position, Vector2 scale, int maxPending, float duration)
    {
        ShowTip(text, position, scale, maxPending, duration);
    }
}
