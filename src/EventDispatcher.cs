/*
 * Maps event names to lists of delegates and calls them by name with zero to six typed arguments.
 * The typed Add and Remove overloads all funnel into RegisterEventListener and
 * DeleteEventListener, which store listeners as plain Delegate, so argument types are checked only
 * at dispatch. There each entry is cast to the callback type of that Dispatch overload and skipped
 * if the cast fails. Each listener runs in its own try block, so one listener that throws is
 * logged and the rest still run.
 */
using System;
using System.Collections.Generic;

public class EventDispatcher
{
    /// <summary>
    /// Null until the first registration, and null again after RemoveEventListeners with no type;
    /// every reader checks for null first.
    /// </summary>
    private Dictionary<string, List<Delegate>> mList;

    /// <summary>
    /// The typed overloads only add compile-time checking. A listener registered as
    /// EventCallback&lt;int&gt; is silently skipped by a Dispatch call with no argument or with a
    /// different argument type.
    /// </summary>
    public void AddEventListener(string type, EventCallback listener)
    {
        RegisterEventListener(type, listener);
    }
    public void AddEventListener<T1>(string type, EventCallback<T1> listener)
    {
        RegisterEventListener(type, listener);
    }
    public void AddEventListener<T1, T2>(string type, EventCallback<T1, T2> listener)
    {
        RegisterEventListener(type, listener);
    }
    public void AddEventListener<T1, T2, T3>(string type, EventCallback<T1, T2, T3> listener)
    {
        RegisterEventListener(type, listener);
    }
    public void AddEventListener<T1, T2, T3, T4>(string type, EventCallback<T1, T2, T3, T4> listener)
    {
        RegisterEventListener(type, listener);
    }
    public void AddEventListener<T1, T2, T3, T4, T5>(string type, EventCallback<T1, T2, T3, T4, T5> listener)
    {
        RegisterEventListener(type, listener);
    }
    public void AddEventListener<T1, T2, T3, T4, T5, T6>(string type, EventCallback<T1, T2, T3, T4, T5, T6> listener)
    {
        RegisterEventListener(type, listener);
    }
    //注册事件监听器
    public void RegisterEventListener(string type, Delegate listener)
    {
        if (this.mList == null)
        {
            this.mList = new Dictionary<string, List<Delegate>>();
        }
        // Listeners run in registration order. Duplicates are ignored: Contains uses delegate
        // equality, so the same method on the same target registered twice is still called once
        // per dispatch.
        if (!this.mList.ContainsKey(type))
        {
            this.mList[type] = new List<Delegate>();
            this.mList[type].Add(listener);
        }
        else
        {
            List<Delegate> list = this.mList[type];
            if (!list.Contains(listener))
            {
                list.Add(listener);
            }
        }
    }

    //移除所有事件监听器
    public void RemoveAllEvent()
    {
        // Empties the map but keeps it allocated, unlike RemoveEventListeners(), which drops it.
        if (this.mList != null)
        {
            this.mList.Clear();
        }
    }

    public void RemoveEventListener(string type, EventCallback listener)
    {
        DeleteEventListener(type, listener);
    }
    public void RemoveEventListener<T1>(string type, EventCallback<T1> listener)
    {
        DeleteEventListener(type, listener);
    }
    public void RemoveEventListener<T1, T2>(string type, EventCallback<T1, T2> listener)
    {
        DeleteEventListener(type, listener);
    }
    public void RemoveEventListener<T1, T2, T3>(string type, EventCallback<T1, T2, T3> listener)
    {
        DeleteEventListener(type, listener);
    }
    public void RemoveEventListener<T1, T2, T3, T4>(string type, EventCallback<T1, T2, T3, T4> listener)
    {
        DeleteEventListener(type, listener);
    }
    public void RemoveEventListener<T1, T2, T3, T4, T5>(string type, EventCallback<T1, T2, T3, T4, T5> listener)
    {
        DeleteEventListener(type, listener);
    }
    //删除某个事件监听器
    public void DeleteEventListener(string type, Delegate listener)
    {
        if (this.mList != null && this.mList.ContainsKey(type))
        {
            List<Delegate> list = this.mList[type];
            int count = list.Count;
            // Builds a new list instead of removing in place. A Dispatch already looping over the
            // old list keeps that list unchanged, so its indices stay valid and a listener removed
            // mid-dispatch still runs in that pass. Every entry equal to listener is dropped, and
            // the key stays even if the new list is empty.
            List<Delegate> remaining = new List<Delegate>();
            for (int i = 0; i < count; i++)
            {
                if (list[i] != listener)
                {
                    remaining.Add(list[i]);
                }
            }
            this.mList[type] = remaining;
        }
    }

    //移除事件
    public void RemoveEventListeners(string type = null)
    {
        // With a type, drops that one key; with null, or when the map is already null, drops the
        // whole map.
        if (type != null && this.mList != null)
        {
            this.mList.Remove(type);
        }
        else
        {
            this.mList = null;
        }
    }

    //派遣不带参数发送事件
    public void Dispatch(string type)
    {
        // An unknown type or a null map makes this a no-op.
        if (this.mList != null && this.mList.ContainsKey(type))
        {
            List<Delegate> list = ((this.mList != null) ? this.mList[type] : null);
            // The count is taken once. Listeners added during this dispatch go on the end of the
            // same list, past count, so they first run on the next dispatch.
            int count = ((list != null) ? list.Count : 0);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        // The as cast yields null for an entry registered with another signature,
                        // so that entry is skipped without error.
                        EventCallback val = list[i] as EventCallback;
                        if (val != null)
                        {
                            val();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("执行函数报错" + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Follows the same rules as the parameterless Dispatch. T1 is inferred at the call site, so
    /// Dispatch("x", 5) reaches only listeners stored as EventCallback&lt;int&gt;, and
    /// Dispatch("x", 5L) reaches none of them.
    /// </summary>
    public void Dispatch<T1>(string type, T1 t1)
    {
        if (this.mList != null && this.mList.ContainsKey(type))
        {
            List<Delegate> list = ((this.mList != null) ? this.mList[type] : null);
            int count = ((list != null) ? list.Count : 0);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        EventCallback<T1> val = list[i] as EventCallback<T1>;
                        if (val != null)
                        {
                            val(t1);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("执行函数报错" + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Both type arguments and their order must match the registration, so an EventCallback&lt;int,
    /// string&gt; is not called by Dispatch&lt;string, int&gt;.
    /// </summary>
    public void Dispatch<T1, T2>(string type, T1 t1, T2 t2)
    {
        if (this.mList != null && this.mList.ContainsKey(type))
        {
            List<Delegate> list = ((this.mList != null) ? this.mList[type] : null);
            int count = ((list != null) ? list.Count : 0);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        EventCallback<T1, T2> val = list[i] as EventCallback<T1, T2>;
                        if (val != null)
                        {
                            val(t1, t2);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("执行函数报错" + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
        }
    }
    public void Dispatch<T1, T2, T3>(string type, T1 t1, T2 t2, T3 t3)
    {
        if (this.mList != null && this.mList.ContainsKey(type))
        {
            List<Delegate> list = ((this.mList != null) ? this.mList[type] : null);
            int count = ((list != null) ? list.Count : 0);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        EventCallback<T1, T2, T3> val = list[i] as EventCallback<T1, T2, T3>;
                        if (val != null)
                        {
                            val(t1, t2, t3);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("执行函数报错" + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
        }
    }
    public void Dispatch<T1, T2, T3, T4>(string type, T1 t1, T2 t2, T3 t3, T4 t4)
    {
        if (this.mList != null && this.mList.ContainsKey(type))
        {
            List<Delegate> list = ((this.mList != null) ? this.mList[type] : null);
            int count = ((list != null) ? list.Count : 0);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        EventCallback<T1, T2, T3, T4> val = list[i] as EventCallback<T1, T2, T3, T4>;
                        if (val != null)
                        {
                            val(t1, t2, t3, t4);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("执行函数报错" + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
        }
    }
    public void Dispatch<T1, T2, T3, T4, T5>(string type, T1 t1, T2 t2, T3 t3, T4 t4, T5 t5)
    {
        if (this.mList != null && this.mList.ContainsKey(type))
        {
            List<Delegate> list = ((this.mList != null) ? this.mList[type] : null);
            int count = ((list != null) ? list.Count : 0);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        EventCallback<T1, T2, T3, T4, T5> val = list[i] as EventCallback<T1, T2, T3, T4, T5>;
                        if (val != null)
                        {
                            val(t1, t2, t3, t4, t5);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("执行函数报错" + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
        }
    }
    public void Dispatch<T1, T2, T3, T4, T5, T6>(string type, T1 t1, T2 t2, T3 t3, T4 t4, T5 t5, T6 t6)
    {
        if (this.mList != null && this.mList.ContainsKey(type))
        {
            List<Delegate> list = ((this.mList != null) ? this.mList[type] : null);
            int count = ((list != null) ? list.Count : 0);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        EventCallback<T1, T2, T3, T4, T5, T6> val = list[i] as EventCallback<T1, T2, T3, T4, T5, T6>;
                        if (val != null)
                        {
                            val(t1, t2, t3, t4, t5, t6);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("执行函数报错" + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
        }
    }
    //是否存在事件
    public bool HasEventListener(string type)
    {
        // Returns false for a null map, an unknown type, or a key whose list DeleteEventListener
        // has emptied. It does not check argument types.
        List<Delegate> list = null;
        if (this.mList != null)
        {
            this.mList.TryGetValue(type, out list);
        }
        return list != null && list.Count != 0;
    }
}
