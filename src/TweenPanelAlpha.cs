using UnityEngine;

/// <summary>
/// Tweens the opacity (BasePanel.Alpha) of a panel from from to to; it sits on the panel's object.
/// </summary>
public class TweenPanelAlpha : UITweener
{
    public BasePanel panel;
    public float from;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (panel != null)
        {
            panel.Alpha = Mathf.Lerp(from, to, factor);
        }
    }

    public static TweenPanelAlpha Begin(GameObject go, BasePanel panel, float duration, float alpha = 1f)
    {
        TweenPanelAlpha tween = Begin<TweenPanelAlpha>(go, duration);
        tween.panel = panel;
        tween.from = panel.Alpha;
        tween.to = alpha;
        tween.ResetToBeginning();
        return tween;
    }
}
