/*
 * Static logging front end over UnityEngine.Debug, gated by public flags: IsShowLog gates all
 * console output and IsShowFunCostTime gates timing. Init starts file saving through WriteLog only
 * when IsShowLog and IsSaveLog are both set at its first call. Timing works in pairs: RecordTime
 * stores a start under a name, PrintTime logs seconds elapsed since then, and LogCostTime wraps
 * both around one delegate call.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using Object = UnityEngine.Object;

public class Logger {

    public static bool IsSaveLog = false;//保存日志文本
    public static bool IsShowLog = false;//是否显示日志
    public static bool IsShowFunCostTime = false;//函数执行耗时

    private static bool s_isInit = false;

    /// <summary>
    /// Runs once; flag changes after the first call do not start or stop file saving.
    /// </summary>
    public static void Init()
    {
        if(s_isInit)
        {
            return;
        }
        s_isInit = true;

        if (IsShowLog && IsSaveLog)
        {
            WriteLog.Init();
        }
    }

	public static void Log(string strMsg, params object[] args)
	{
		if (!IsShowLog)
		{
			return;
		}

        // Formats only when args are given, so a message holding braces but no args prints as is.
        if(args.Length > 0)
        {
            strMsg = string.Format(strMsg, args);
        }

        UnityEngine.Debug.Log(strMsg);
	}

    public static void Log(string strMsg, UnityEngine.Object context = null, params object[] args)
    {
        if (!IsShowLog)
        {
            return;
        }
        if (args.Length > 0)
        {
            strMsg = string.Format(strMsg, args);
        }
        if (context != null)
        {
            UnityEngine.Debug.Log(strMsg, context);
        }
        else
        {
            UnityEngine.Debug.Log(strMsg);
        }
    }

    public static void Warning(string strMsg, Object context = null)
	{
		if (!IsShowLog)
		{
			return;
		}

		if(context != null)
		{
			UnityEngine.Debug.LogWarning(strMsg, context);
		}
		else
		{
			UnityEngine.Debug.LogWarning(strMsg);
        }
    }

    /// <summary>
    /// When logging is hidden, errors still go to the driver's performance log instead of the
    /// console.
    /// </summary>
    public static void Error(string strMsg, Object context = null)
    {
        if (!IsShowLog)
        {
            if (Driver.singleton != null && Driver.singleton.PerfLogger != null)
            {
                Driver.singleton.PerfLogger.Log(strMsg, "", UnityEngine.LogType.Error);
            }
            return;
        }

        if (context != null)
        {
            UnityEngine.Debug.LogError(strMsg, context);
        }
        else
        {
            UnityEngine.Debug.LogError(strMsg);
        }
    }

	/// <summary>
	/// Skipped entirely while IsShowLog is off; a failed check logs as an error prefixed with
	/// 【Assert】.
	/// </summary>
	public static void Assert(bool condition, string message)
	{
        if (!IsShowLog)
        {
            return;
        }

		if(false == condition)
		{
			UnityEngine.Debug.LogError("【Assert】" + message);
		}
	}

    private static Dictionary<string, DateTime> s_recordNameTimeDic = new Dictionary<string, DateTime>();

    public static void RecordTime(string name)
    {
        if (!IsShowFunCostTime)
        {
            return;
        }

        if (!s_recordNameTimeDic.ContainsKey(name))
        {
            s_recordNameTimeDic.Add(name, DateTime.Now);
        }
        else
        {
            s_recordNameTimeDic[name] = DateTime.Now;

        }
    }

    /// <summary>
    /// Output goes through Log, so it needs IsShowLog as well as IsShowFunCostTime.
    /// </summary>
    public static void PrintTime(string name, string msg = "")
    {
        if(!IsShowFunCostTime)
        {
            return;
        }

        DateTime now;
        s_recordNameTimeDic.TryGetValue(name, out now);

        Log("【" + name + "】 花费时间(s):" + (DateTime.Now - now).TotalSeconds + " " + msg);
    }

    /// <summary>
    /// The delegate's method name is the timing key, so nested timed calls of one method overwrite
    /// each other's start. fun runs whether or not timing is on.
    /// </summary>
    public static void LogCostTime(Action fun)
    {
        if (fun != null)
        {
            if (IsShowFunCostTime)
            {
                Logger.RecordTime(fun.Method.Name);
            }

            fun();

            if (IsShowFunCostTime)
            {
                Logger.PrintTime(fun.Method.Name);
            }
        }
    }
}
