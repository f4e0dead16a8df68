using UnityEngine;

/// <summary>
/// Easing for the tip animations: value at time t of a change from start over duration, eased
/// out with an overshoot (0 gives a plain cubic ease-out).
/// </summary>
public static class EaseHelper
{
    public static float Ease(float t, float duration, float change, float start, float overshoot = 0f)
    {
        if (duration <= 0f)
        {
            return start + change;
        }
        float p = Mathf.Clamp01(t / duration) - 1f;
        return change * (p * p * ((overshoot + 1f) * p + overshoot) + 1f) + start;
    }
}
