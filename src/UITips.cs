using UnityEngine;

/// <summary>
/// Floating tips as the UI event listeners show them; shown by UIKit.TipsManager.
/// </summary>
public class UITips
{
    private static UITips s_instance = new UITips();

    public static UITips Get()
    {
        return s_instance;
    }

    public void Show(string text, Vector4 position, Vector2 scale, int maxPending, float duration)
    {
        UIKit.TipsManager.Instance.ShowTips(text, position, scale, maxPending, duration);
    }
}
