/// <summary>
/// Game-wide events by name, held by one EventDispatcher. A listener is called for a dispatch that
/// carries the values its callback takes; a listener that takes no values hears every dispatch of
/// its event.
/// </summary>
public static class GameDispatcher
{
    /// <summary>
    /// One dispatcher holds every event, so listeners registered anywhere share the same names.
    /// </summary>
    private static EventDispatcher m_dispatcher = new EventDispatcher();

    public static bool HasEventListener(string eventName)
    {
        return m_dispatcher.HasEventListener(eventName);
    }

    public static void AddEventListener(string eventName, EventCallback callBack)
    {
        m_dispatcher.AddEventListener(eventName, callBack);
    }

    /// <summary>
    /// Removal needs a callback equal to the one added. A method group compares equal again; a new
    /// lambda does not.
    /// </summary>
    public static void RemoveEventListener(string eventName, EventCallback callBack)
    {
        m_dispatcher.DeleteEventListener(eventName, callBack);
    }

    /// <summary>
    /// Lets one call both register and unregister, with add choosing which.
    /// </summary>
    public static void AddOrRemoveEventListener(string eventName, EventCallback callBack, bool add)
    {
        if (add)
            AddEventListener(eventName, callBack);
        else
            RemoveEventListener(eventName, callBack);
    }

    /// <summary>
    /// Reaches only listeners that take no values.
    /// </summary>
    public static void Dispatch(string eventName)
    {
        m_dispatcher.Dispatch(eventName);
    }

    /// <summary>
    /// A typed listener hears only dispatches that carry values of these types.
    /// </summary>
    public static void AddEventListener<T>(string eventName, EventCallback<T> callBack)
    {
        m_dispatcher.AddEventListener(eventName, callBack);
    }

    public static void RemoveEventListener<T>(string eventName, EventCallback<T> callBack)
    {
        m_dispatcher.DeleteEventListener(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T>(string eventName, EventCallback<T> callBack, bool add)
    {
        if (add)
            AddEventListener(eventName, callBack);
        else
            RemoveEventListener(eventName, callBack);
    }

    /// <summary>
    /// Listeners taking one value hear this dispatch first, and then listeners taking no values
    /// hear it too.
    /// </summary>
    public static void Dispatch<T>(string eventName, T arg1)
    {
        m_dispatcher.Dispatch(eventName, arg1);
        m_dispatcher.Dispatch(eventName);
    }

    public static void AddEventListener<T1, T2>(string eventName, EventCallback<T1, T2> callBack)
    {
        m_dispatcher.AddEventListener(eventName, callBack);
    }

    public static void RemoveEventListener<T1, T2>(string eventName, EventCallback<T1, T2> callBack)
    {
        m_dispatcher.DeleteEventListener(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T1, T2>(string eventName, EventCallback<T1, T2> callBack, bool add)
    {
        if (add)
            AddEventListener(eventName, callBack);
        else
            RemoveEventListener(eventName, callBack);
    }

    /// <summary>
    /// Same order as the one-value form: listeners taking values first, then those taking none.
    /// </summary>
    public static void Dispatch<T1, T2>(string eventName, T1 arg1, T2 arg2)
    {
        m_dispatcher.Dispatch(eventName, arg1, arg2);
        m_dispatcher.Dispatch(eventName);
    }

    public static void AddEventListener<T1, T2, T3>(string eventName, EventCallback<T1, T2, T3> callBack)
    {
        m_dispatcher.AddEventListener(eventName, callBack);
    }

    public static void RemoveEventListener<T1, T2, T3>(string eventName, EventCallback<T1, T2, T3> callBack)
    {
        m_dispatcher.DeleteEventListener(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T1, T2, T3>(string eventName, EventCallback<T1, T2, T3> callBack, bool add)
    {
        if (add)
            AddEventListener(eventName, callBack);
        else
            RemoveEventListener(eventName, callBack);
    }

    /// <summary>
    /// Listeners taking values are called first, then a second dispatch with no values follows.
    /// </summary>
    public static void Dispatch<T1, T2, T3>(string eventName, T1 arg1, T2 arg2, T3 arg3)
    {
        m_dispatcher.Dispatch(eventName, arg1, arg2, arg3);
        m_dispatcher.Dispatch(eventName);
    }

    public static void AddEventListener<T1, T2, T3, T4>(string eventName, EventCallback<T1, T2, T3, T4> callBack)
    {
        m_dispatcher.AddEventListener(eventName, callBack);
    }

    public static void RemoveEventListener<T1, T2, T3, T4>(string eventName, EventCallback<T1, T2, T3, T4> callBack)
    {
        m_dispatcher.DeleteEventListener(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T1, T2, T3, T4>(string eventName, EventCallback<T1, T2, T3, T4> callBack, bool add)
    {
        if (add)
            AddEventListener(eventName, callBack);
        else
            RemoveEventListener(eventName, callBack);
    }

    /// <summary>
    /// As in the other forms, listeners taking no values hear this event after the typed ones.
    /// </summary>
    public static void Dispatch<T1, T2, T3, T4>(string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
    {
        m_dispatcher.Dispatch(eventName, arg1, arg2, arg3, arg4);
        m_dispatcher.Dispatch(eventName);
    }

    public static void AddEventListener<T1, T2, T3, T4, T5>(string eventName, EventCallback<T1, T2, T3, T4, T5> callBack)
    {
        m_dispatcher.AddEventListener(eventName, callBack);
    }

    public static void RemoveEventListener<T1, T2, T3, T4, T5>(string eventName, EventCallback<T1, T2, T3, T4, T5> callBack)
    {
        m_dispatcher.DeleteEventListener(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T1, T2, T3, T4, T5>(string eventName, EventCallback<T1, T2, T3, T4, T5> callBack, bool add)
    {
        if (add)
            AddEventListener(eventName, callBack);
        else
            RemoveEventListener(eventName, callBack);
    }

    /// <summary>
    /// Two dispatches in a row, so a listener taking no values runs once per call.
    /// </summary>
    public static void Dispatch<T1, T2, T3, T4, T5>(string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
    {
        m_dispatcher.Dispatch(eventName, arg1, arg2, arg3, arg4, arg5);
        m_dispatcher.Dispatch(eventName);
    }

    public static void AddEventListener<T1, T2, T3, T4, T5, T6>(string eventName, EventCallback<T1, T2, T3, T4, T5, T6> callBack)
    {
        m_dispatcher.AddEventListener(eventName, callBack);
    }

    public static void RemoveEventListener<T1, T2, T3, T4, T5, T6>(string eventName, EventCallback<T1, T2, T3, T4, T5, T6> callBack)
    {
        m_dispatcher.DeleteEventListener(eventName, callBack);
    }

    public static void AddOrRemoveEventListener<T1, T2, T3, T4, T5, T6>(string eventName, EventCallback<T1, T2, T3, T4, T5, T6> callBack, bool add)
    {
        if (add)
            AddEventListener(eventName, callBack);
        else
            RemoveEventListener(eventName, callBack);
    }

    /// <summary>
    /// The six-value listeners run first, then the listeners taking no values.
    /// </summary>
    public static void Dispatch<T1, T2, T3, T4, T5, T6>(string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6)
    {
        m_dispatcher.Dispatch(eventName, arg1, arg2, arg3, arg4, arg5, arg6);
        m_dispatcher.Dispatch(eventName);
    }
}
