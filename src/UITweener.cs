using System;
using UnityEngine;

/// <summary>
/// Base of the tweens that move one value of their object over duration seconds after delay,
/// once, looping or ping-ponging, with an easing method; a finished "once" tween disables itself
/// and calls its finished callback.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;

    private float m_time;
    private bool m_started;
    private Action m_onFinished;

    public void SetOnFinished(Action callBack)
    {
        m_onFinished = callBack;
    }

    public void ResetToBeginning()
    {
        m_started = false;
        enabled = true;
        Sample(0f);
    }

    protected virtual void Update()
    {
        // The delay is read on the first frame, so it may be set after Begin.
        if (!m_started)
        {
            m_started = true;
            m_time = -delay;
        }
        m_time += Time.deltaTime;
        if (m_time < 0f)
        {
            return;
        }
        float factor = duration > 0f ? m_time / duration : 1f;
        bool finished = false;
        if (style == Style.Once)
        {
            if (factor >= 1f)
            {
                factor = 1f;
                finished = true;
            }
        }
        else if (style == Style.Loop)
        {
            factor = factor - Mathf.Floor(factor);
        }
        else
        {
            factor = factor % 2f;
            if (factor > 1f)
            {
                factor = 2f - factor;
            }
        }
        Sample(Ease(factor));
        if (finished)
        {
            enabled = false;
            if (m_onFinished != null)
            {
                m_onFinished();
            }
        }
    }

    private float Ease(float t)
    {
        switch (method)
        {
            case Method.EaseIn:
                return t * t;
            case Method.EaseOut:
                return 1f - (1f - t) * (1f - t);
            case Method.EaseInOut:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            default:
                return t;
        }
    }

    /// <summary>
    /// Sets the tweened value for factor (0 at the start, 1 at the end).
    /// </summary>
    protected abstract void Sample(float factor);

    /// <summary>
    /// The tween of type T on go (added if missing), restarted for duration seconds.
    /// </summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.AddMissingComponent<T>();
        tween.duration = duration;
        tween.style = Style.Once;
        tween.method = Method.Linear;
        tween.delay = 0f;
        tween.m_onFinished = null;
        return tween;
    }
}
