using UnityEngine;

/// <summary>
/// Tweens the anchored position of its RectTransform from from to to.
/// </summary>
public class TweenAnchoredPosition : UITweener
{
    public Vector2 from;
    public Vector2 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        RectTransform rect = transform as RectTransform;
        if (rect != null)
        {
            // Vector2.Lerp clamps factor to 0..1. From (0,0) to (100,0) at 0.25 gives (25,0).
            rect.anchoredPosition = Vector2.Lerp(from, to, factor);
        }
    }

    public static TweenAnchoredPosition Begin(GameObject go, float duration, Vector2 pos)
    {
        TweenAnchoredPosition tween = Begin<TweenAnchoredPosition>(go, duration);
        RectTransform rect = go.transform as RectTransform;
        // Starts from where the object is now. Without a RectTransform, from is zero and OnUpdate
        // moves nothing.
        tween.from = rect != null ? rect.anchoredPosition : Vector2.zero;
        tween.to = pos;
        tween.ResetToBeginning();
        return tween;
    }
}
