using System.Collections.Generic;
using UnityEngine;

public class JoystickViewInterpolation
{
    private const float SmoothingDuration = 0.1f;
    /// <summary>
    /// Also the pool size; once all 15 are in use the oldest sample is recycled.
    /// </summary>
    private const int PeakRetainCount = 15; // maximum size of per-frame values to keep around for interpolation

    // Pooled so that no memory is allocated per frame
    private class JoystickValue
    {
        public Vector2 Value;
        // Amount of seconds since last frame
        // Use float and not double for implementation simplicity. Times are only 0.03 seconds anyway.
        public float DeltaTime;
    }

    private Queue<JoystickValue> unusedValueCaches = new Queue<JoystickValue>();
    private List<JoystickValue> joystickValues = new List<JoystickValue>();

    public JoystickViewInterpolation()
    {
        joystickValues.Capacity = PeakRetainCount;
        for (int i = 0; i < PeakRetainCount; ++i)
        {
            unusedValueCaches.Enqueue(new JoystickValue());
        }
    }

    /// <summary>
    /// Weights newer samples more: each gets its frame time times the remaining window. Example
    /// with 0.03 s frames: 0.1, 0.07, 0.04, 0.01 of window, for weights 0.003, 0.0021, 0.0012,
    /// 0.0003.
    /// </summary>
    public Vector2 ActualSmoothedTouch()
    {
        Vector2 sum = Vector2.zero;
        float effectLeft = SmoothingDuration;
        float effectSum = 0.0f;
        float weightSum = 0.0f;

        // running through backwards to go from most important value in history to less important
        for (int i = joystickValues.Count - 1; i >= 0; --i)
        {
            float dt = joystickValues[i].DeltaTime;
            float weight = effectLeft * dt;
            sum += joystickValues[i].Value * weight;
            weightSum += weight;

            effectLeft -= dt;
            effectSum += dt;
            // Stops once 0.1 s of history is covered, or when the window left is under 1 ms.
            if (effectSum >= SmoothingDuration || effectLeft < 0.001f)
            {
                break;
            }
        }

        // No history or only zero-time frames give zero instead of a division by zero.
        if (weightSum <= float.Epsilon)
        {
            return Vector2.zero;
        }
        return sum / weightSum;
    }

    public void NoTouch()
    {
        TouchChange(Vector2.zero);
    }

    public void TouchChange(Vector2 delta)
    {
        // Consecutive zero deltas stretch the last zero sample's time instead of adding entries,
        // so a rest still fills the window.
        if (delta.sqrMagnitude <= float.Epsilon && joystickValues.Count > 0 && joystickValues[joystickValues.Count - 1].Value.sqrMagnitude <= float.Epsilon)
        {
            var value = joystickValues[joystickValues.Count - 1];
            value.DeltaTime += Time.deltaTime;
            return;
        }

        if (unusedValueCaches.Count == 0)
        {
            // Pool empty means the list is full; recycles the oldest sample so nothing is
            // allocated.
            unusedValueCaches.Enqueue(joystickValues[0]);
            joystickValues.RemoveAt(0);
        }

        var unusedElement = unusedValueCaches.Dequeue();
        unusedElement.Value = delta;
        unusedElement.DeltaTime = Time.deltaTime;
        joystickValues.Add(unusedElement);
    }
}
