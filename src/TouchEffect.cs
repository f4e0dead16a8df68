using UnityEngine;

/// <summary>
/// Marks where a finger touched the battle screen: a short UI effect at the touch point on the
/// UI root layer.
/// </summary>
public static class TouchEffect
{
    private const string EFFECT_NAME = "UI_touch";

    private const float LIVE_TIME = 0.5f;

    public static void ShowTouch(Vector2 screenPos)
    {
        if (UIManager.m_rootLayer == null)
        {
            return;
        }
        Vector2 localPos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(UIManager.m_rootLayer, screenPos, UIManager.m_uiCamera, out localPos))
        {
            UIEffect.ShowEffect(UIManager.m_rootLayer, EFFECT_NAME, LIVE_TIME, new Vector3(localPos.x, localPos.y, 0f));
        }
    }
}
