/// <summary>
/// Listener of a GameDispatcher event, by the number of values the event carries.
/// </summary>
public delegate void EventCallback();
public delegate void EventCallback<T>(T arg1);
public delegate void EventCallback<T1, T2>(T1 arg1, T2 arg2);
public delegate void EventCallback<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);
public delegate void EventCallback<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
public delegate void EventCallback<T1, T2, T3, T4, T5>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);
public delegate void EventCallback<T1, T2, T3, T4, T5, T6>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6);
