using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide events by name. A listener is called for a dispatch that carries the values its
/// callback takes; a listener that takes no values hears every dispatch of its event.
/// </summary>
public static class GameDispatcher
{
    private static Dictionary<string, List<Delegate>> m_listeners = new Dictionary<string, List<Delegate>>();

    private static void Add(string eventName, Delegate callBack)
    {
        if (callBack == null)
        {
            return;
        }
        List<Delegate> list;
        if (!m_listeners.TryGetValue(eventName, out list))
        {
            list = new List<Delegate>();
            m_listeners.Add(eventName, list);
        }
        // One registration per callback, so adding twice does not call it twice.
        if (!list.Contains(callBack))
        {
            list.Add(callBack);
        }
    }

    private static void Remove(string eventName, Delegate callBack)
    {
        List<Delegate> list;
        if (callBack != null && m_listeners.TryGetValue(eventName, out list))
        {
            list.Remove(callBack);
        }
    }

    /// <summary>
    /// A copy of the listeners, so a listener may add or remove listeners while it runs.
    /// </summary>
    private static Delegate[] GetListeners(string eventName)
    {
        List<Delegate> list;
        if (!m_listeners.TryGetValue(eventName, out list) || list.Count == 0)
        {
            return null;
        }
        return list.ToArray();
    }

    public static bool HasEventListener(string eventName)
    {
        List<Delegate> list;
        return m_listeners.TryGetValue(eventName, out list) && list.Count > 0;
    }

    public static void AddEventListener(string eventName, EventCallback callBack)
    {
        Add(eventName, callBack);
    }

    public static void RemoveEventListener(string eventName, EventCallback callBack)
    {
        Remove(eventName, callBack);
    }

    public static void AddOrRemoveEventListener(string eventName, EventCallback callBack, bool add)
    {
        if (add)
            Add(eventName, callBack);
        else
            Remove(eventName, callBack);
    }

    public static void Dispatch(string eventName)
    {
        Delegate[] listeners = GetListeners(eventName);
        if (listeners == null)
            return;
        for (int i = 0; i < listeners.Length; i++)
        {
            try
            {
                EventCallback callBack = listeners[i] as EventCallback;
                if (callBack != null)
                    callBack();
            }
            catch (Exception e)
            {
                // one listener's fault is logged; the others still hear the event
                UnityEngine.Debug.LogException(e);
            }
        }
    }

    public static void AddEventListener<T>(string eventName, EventCallback<T> callBack)
    {
        Add(eventName, callBack);
    }

    public static void RemoveEventListener<T>(string eventName, EventCallback<T> callBack)
    {
        Remove(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T>(string eventName, EventCallback<T> callBack, bool add)
    {
        if (add)
            Add(eventName, callBack);
        else
            Remove(eventName, callBack);
    }

    public static void Dispatch<T>(string eventName, T arg1)
    {
        Delegate[] listeners = GetListeners(eventName);
        if (listeners == null)
            return;
        for (int i = 0; i < listeners.Length; i++)
        {
            try
            {
                EventCallback<T> callBack = listeners[i] as EventCallback<T>;
                if (callBack != null)
                    callBack(arg1);
                else if (listeners[i] is EventCallback)
                    ((EventCallback)listeners[i])();
            }
            catch (Exception e)
            {
                // one listener's fault is logged; the others still hear the event
                UnityEngine.Debug.LogException(e);
            }
        }
    }

    public static void AddEventListener<T1, T2>(string eventName, EventCallback<T1, T2> callBack)
    {
        Add(eventName, callBack);
    }

    public static void RemoveEventListener<T1, T2>(string eventName, EventCallback<T1, T2> callBack)
    {
        Remove(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T1, T2>(string eventName, EventCallback<T1, T2> callBack, bool add)
    {
        if (add)
            Add(eventName, callBack);
        else
            Remove(eventName, callBack);
    }

    public static void Dispatch<T1, T2>(string eventName, T1 arg1, T2 arg2)
    {
        Delegate[] listeners = GetListeners(eventName);
        if (listeners == null)
            return;
        for (int i = 0; i < listeners.Length; i++)
        {
            try
            {
                EventCallback<T1, T2> callBack = listeners[i] as EventCallback<T1, T2>;
                if (callBack != null)
                    callBack(arg1, arg2);
                else if (listeners[i] is EventCallback)
                    ((EventCallback)listeners[i])();
            }
            catch (Exception e)
            {
                // one listener's fault is logged; the others still hear the event
                UnityEngine.Debug.LogException(e);
            }
        }
    }

    public static void AddEventListener<T1, T2, T3>(string eventName, EventCallback<T1, T2, T3> callBack)
    {
        Add(eventName, callBack);
    }

    public static void RemoveEventListener<T1, T2, T3>(string eventName, EventCallback<T1, T2, T3> callBack)
    {
        Remove(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T1, T2, T3>(string eventName, EventCallback<T1, T2, T3> callBack, bool add)
    {
        if (add)
            Add(eventName, callBack);
        else
            Remove(eventName, callBack);
    }

    public static void Dispatch<T1, T2, T3>(string eventName, T1 arg1, T2 arg2, T3 arg3)
    {
        Delegate[] listeners = GetListeners(eventName);
        if (listeners == null)
            return;
        for (int i = 0; i < listeners.Length; i++)
        {
            try
            {
                EventCallback<T1, T2, T3> callBack = listeners[i] as EventCallback<T1, T2, T3>;
                if (callBack != null)
                    callBack(arg1, arg2, arg3);
                else if (listeners[i] is EventCallback)
                    ((EventCallback)listeners[i])();
            }
            catch (Exception e)
            {
                // one listener's fault is logged; the others still hear the event
                UnityEngine.Debug.LogException(e);
            }
        }
    }

    public static void AddEventListener<T1, T2, T3, T4>(string eventName, EventCallback<T1, T2, T3, T4> callBack)
    {
        Add(eventName, callBack);
    }

    public static void RemoveEventListener<T1, T2, T3, T4>(string eventName, EventCallback<T1, T2, T3, T4> callBack)
    {
        Remove(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T1, T2, T3, T4>(string eventName, EventCallback<T1, T2, T3, T4> callBack, bool add)
    {
        if (add)
            Add(eventName, callBack);
        else
            Remove(eventName, callBack);
    }

    public static void Dispatch<T1, T2, T3, T4>(string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
    {
        Delegate[] listeners = GetListeners(eventName);
        if (listeners == null)
            return;
        for (int i = 0; i < listeners.Length; i++)
        {
            try
            {
                EventCallback<T1, T2, T3, T4> callBack = listeners[i] as EventCallback<T1, T2, T3, T4>;
                if (callBack != null)
                    callBack(arg1, arg2, arg3, arg4);
                else if (listeners[i] is EventCallback)
                    ((EventCallback)listeners[i])();
            }
            catch (Exception e)
            {
                // one listener's fault is logged; the others still hear the event
                UnityEngine.Debug.LogException(e);
            }
        }
    }

    public static void AddEventListener<T1, T2, T3, T4, T5>(string eventName, EventCallback<T1, T2, T3, T4, T5> callBack)
    {
        Add(eventName, callBack);
    }

    public static void RemoveEventListener<T1, T2, T3, T4, T5>(string eventName, EventCallback<T1, T2, T3, T4, T5> callBack)
    {
        Remove(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T1, T2, T3, T4, T5>(string eventName, EventCallback<T1, T2, T3, T4, T5> callBack, bool add)
    {
        if (add)
            Add(eventName, callBack);
        else
            Remove(eventName, callBack);
    }

    public static void Dispatch<T1, T2, T3, T4, T5>(string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
    {
        Delegate[] listeners = GetListeners(eventName);
        if (listeners == null)
            return;
        for (int i = 0; i < listeners.Length; i++)
        {
            try
            {
                EventCallback<T1, T2, T3, T4, T5> callBack = listeners[i] as EventCallback<T1, T2, T3, T4, T5>;
                if (callBack != null)
                    callBack(arg1, arg2, arg3, arg4, arg5);
                else if (listeners[i] is EventCallback)
                    ((EventCallback)listeners[i])();
            }
            catch (Exception e)
            {
                // one listener's fault is logged; the others still hear the event
                UnityEngine.Debug.LogException(e);
            }
        }
    }

    public static void AddEventListener<T1, T2, T3, T4, T5, T6>(string eventName, EventCallback<T1, T2, T3, T4, T5, T6> callBack)
    {
        Add(eventName, callBack);
    }

    public static void RemoveEventListener<T1, T2, T3, T4, T5, T6>(string eventName, EventCallback<T1, T2, T3, T4, T5, T6> callBack)
    {
        Remove(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T1, T2, T3, T4, T5, T6>(string eventName, EventCallback<T1, T2, T3, T4, T5, T6> callBack, bool add)
    {
        if (add)
            Add(eventName, callBack);
        else
            Remove(eventName, callBack);
    }

    public static void Dispatch<T1, T2, T3, T4, T5, T6>(string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6)
    {
        Delegate[] listeners = GetListeners(eventName);
        if (listeners == null)
            return;
        for (int i = 0; i < listeners.Length; i++)
        {
            try
            {
                EventCallback<T1, T2, T3, T4, T5, T6> callBack = listeners[i] as EventCallback<T1, T2, T3, T4, T5, T6>;
                if (callBack != null)
                    callBack(arg1, arg2, arg3, arg4, arg5, arg6);
                else if (listeners[i] is EventCallback)
                    ((EventCallback)listeners[i])();
            }
            catch (Exception e)
            {
                // one listener's fault is logged; the others still hear the event
                UnityEngine.Debug.LogException(e);
            }
        }
    }
}
