using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Time Management
/// </summary>
public static class TimerManager
{
    //One timer data
    private class T
    {
        /// <summary>
        /// Starts at 1 and increases. Zero is never given out, and RemoveFromStack uses 0 to mean
        /// "do not match by id".
        /// </summary>
        public int uid; //Every timer identification
        public float delay; //Delay trigger time
        public bool ignore; //Whether to ignore time scaling effects, such event paused or slow, the timer will be understood from unscale
        /// <summary>
        /// Read from Time.time for scaled timers, or Time.realtimeSinceStartup when ignore is set.
        /// It must use the same clock that Update compares against.
        /// </summary>
        public float start; //Start time
        public float trigger; //Trigger time
        public Action action1; //Timing processing function to be executed
        public Action<object> action2; //Timing processing function to be executed
        public object param; //Timing to perform the applicable parameter processing function
    }

    /// <summary>
    /// Every timer identification
    /// </summary>
    private static int s_uid;
    
    /// <summary>
    /// Timing tasks affected by time scaling
    /// </summary>
    private static LinkedList<T> m_timerS;
    
    /// <summary>
    /// Timing tasks that ignore time scaling
    /// </summary>
    private static LinkedList<T> m_timerR;
    
    //Obj lock value ensures thread safety when modifying the timer queue
    private static readonly object m_Lock = new object();

    /// <summary>
    /// Initialization
    /// </summary>
    public static void Init()
    {
        s_uid = 0;
        // Must run before any other member is used. The lists are null until then.
        m_timerS = new LinkedList<T>();
        m_timerR = new LinkedList<T>();
    }

    /// <summary>
    /// Registration time management function
    /// </summary>
    /// <param name="delay">Delay time (seconds) Fractional</param>
    /// <param name="action">Timing processing function to be executed.</param>
    /// <param name="ignoreTimeScale">Ignore time scaling effects</param>
    /// <returns>Returns the timer identification</returns>
    public static int SetTimeOut(float delay, Action action, bool ignoreTimeScale = false)
    {
        return PushToStack(action, null, null, delay, ignoreTimeScale);
    }

    /// <summary>
    /// Registration time management function
    /// </summary>
    /// <param name="delay">Delay time (seconds) Fractional</param>
    /// <param name="action">Timing processing function to be executed.</param>
    /// <param name="param">Timing to perform the relevant parameters of the processing function.</param>
    /// <param name="ignoreTimeScale">Ignore time scaling effects</param>
    /// <returns>Returns the timer identification</returns>
    public static int SetTimeOut(float delay, Action<object> action, object param, bool ignoreTimeScale = false)
    {
        return PushToStack(null, action, param, delay, ignoreTimeScale);
    }

    /// <summary>
    /// Remove a timer by an identification number
    /// </summary>
    /// <param name="uid">Identification number</param>
    public static void RemoveTimeOut(int uid)
    {
        // Only one list holds a given uid, so trying both is harmless.
        RemoveFromStack(m_timerS, null, null, uid);
        RemoveFromStack(m_timerR, null, null, uid);
    }

    /// <summary>
    /// Remove a timer by Action function pointer
    /// </summary>
    /// <param name="action">Action function pointer</param>
    public static void RemoveTimeOut(Action action)
    {
        // Removes every timer that uses this delegate, not just the first one.
        RemoveFromStack(m_timerS, action, null, 0);
        RemoveFromStack(m_timerR, action, null, 0);
    }

    /// <summary>
    /// By Action <object> function pointer to remove a timer by Action <object> function pointer
    /// </summary>
    /// <param name="action">Action <object> function pointer</param>
    public static void RemoveTimeOut(Action<object> action)
    {
        RemoveFromStack(m_timerS, null, action, 0);
        RemoveFromStack(m_timerR, null, action, 0);
    }
    
    /// <summary>
    /// Enter the timer stack.
    /// </summary>
    /// <returns>The timer stack.</returns>
    /// <param name="action1">Processing function Action.</param>
    /// <param name="action2">Processing function Action <Object>.</param>
    /// <param name="param">Parameters.</param>
    /// <param name="delay">Delay.</param>
    /// <param name="ignore">If set to <c>true</c> ignore.</param>
    private static int PushToStack(Action action1, Action<object> action2, object param, float delay, bool ignore = false)
    {
        // A positive delay with at least one callback gets queued. A zero delay runs the callbacks
        // at once. A negative delay, or a positive one with no callback, throws.
        if (delay > 0 && (action1 != null || action2 != null))
        {
            s_uid++;
            var list = ignore ? m_timerR : m_timerS;
            var temp = new T();
            temp.uid = s_uid;
            temp.action1 = action1;
            temp.action2 = action2;
            temp.param = param;
            temp.delay = delay;
            temp.ignore = ignore;
            temp.start = ignore ? Time.realtimeSinceStartup : Time.time;
            temp.trigger = temp.start + temp.delay;

            //Find this time the trigger point in the linked list and insert it
            var node = list.First;
            while (node != null)
            {
                // Strict less-than places a new timer after others with the same trigger, so
                // timers due together fire in the order they were registered.
                if (temp.trigger < node.Value.trigger)
                {
                    lock (m_Lock)
                    {
                        list.AddBefore(node, temp);
                    }

                    break;
                }

                node = node.Next;
            }

            //If it does not insert the list under trigger means that is the last
            if (node == null)
            {
                lock (m_Lock)
                {
                    list.AddLast(temp);
                }
            }
        }
        else if (delay == 0)
        {
            if (action1 != null)
            {
                action1();
            }

            if (action2 != null)
            {
                action2(param);
            }

            return 0;
        }
        else
        {
            throw new Exception("Registration time management function parameter error!");
        }

        // Only a queued timer reaches here. An immediate run returns 0, which matches no timer.
        return s_uid;
    }

    /// <summary>
    /// Remove a timer from the timer stack.
    /// </summary>
    /// <param name="list">List of timer stacks.</param>
    /// <param name="action1">Processing function Action.</param>
    /// <param name="action2">Processing function Action <Object>.</param>
    /// <param name="uid">Uid.</param>
    private static void RemoveFromStack(LinkedList<T> list, Action action1, Action<object> action2, int uid)
    {
        var node = list.First;
        while (node != null)
        {
            if ((uid != 0 && node.Value.uid == uid) || (action1 != null && node.Value.action1 == action1) || (action2 != null && node.Value.action2 == action2))
            {
                //Forward delete
                var temp = node;
                node = node.Next;
                // Clears the callbacks before unlinking. A reference held elsewhere to this timer
                // then fires nothing.
                temp.Value.action1 = null;
                temp.Value.action2 = null;
                temp.Value.param = null;
                lock (m_Lock)
                {
                    if (list.Contains(temp.Value))
                    {
                        list.Remove(temp);
                    }
                }
            }
            else
            {
                node = node.Next;
            }
        }
    }

    /// <summary>
    /// Update
    /// </summary>
    public static void Update()
    {
        PopFromStack(m_timerS, Time.time);
        PopFromStack(m_timerR, Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Out of timer stack.
    /// </summary>
    /// <param name="list">List.</param>
    /// <param name="now">Now.</param>
    private static void PopFromStack(LinkedList<T> list, float now)
    {
        var node = list.First;
        while (node != null)
        {
            // The list is sorted by trigger, so the first timer not yet due means none after it
            // are due either.
            if (now < node.Value.trigger)
            {
                return; //Not met, go back
            }

            var temp = node;
            // Moves on before the callback runs. The next node is already captured, so a callback
            // that adds or removes timers may change what this pass reaches.
            node = node.Next;
            lock (m_Lock)
            {
                if (list.Contains(temp.Value))
                {
                    //Forward delete
                    list.Remove(temp);
                }
            }

            if (temp.Value.action1 != null)
            {
                temp.Value.action1();
            }

            if (temp.Value.action2 != null)
            {
                temp.Value.action2(temp.Value.param);
            }

            temp.Value.action1 = null;
            temp.Value.action2 = null;
            temp.Value.param = null;
        }
    }

    /// <summary>
    /// Clear the timer
    /// </summary>
    public static void Clear()
    {
        m_timerS.Clear();
        m_timerR.Clear();
    }
}
