// Stand-in for the Bugly crash reporting plugin for Unity (BuglyAgent, Tencent): only the members this project calls.
// No crash report leaves this machine: the agent keeps its settings and handlers and reports nothing.
using UnityEngine;

public enum LogSeverity { Log, LogDebug, LogInfo, LogWarning, LogAssert, LogError, LogException }

public sealed class BuglyAgent
{
    public delegate void LogCallbackDelegate(string condition, string stackTrace, LogType type);

    static event LogCallbackDelegate _LogCallbackEventHandler;
    static bool _isInitialized;
    static bool _debugMode;
    static bool _autoQuitApplicationAfterReport;
    static LogSeverity _autoReportLogLevel = LogSeverity.LogError;
    static string _appId, _channel, _version, _user;
    static long _delay;

    public static bool IsInitialized { get { return _isInitialized; } }

    public static void ConfigDebugMode(bool enable) { _debugMode = enable; }
    public static void ConfigAutoQuitApplication(bool autoQuit) { _autoQuitApplicationAfterReport = autoQuit; }
    public static void ConfigAutoReportLogLevel(LogSeverity level) { _autoReportLogLevel = level; }

    public static void ConfigDefault(string channel, string version, string user, long delay)
    {
        _channel = channel; _version = version; _user = user; _delay = delay;
    }

    public static void InitWithAppId(string appId)
    {
        if (_isInitialized || string.IsNullOrEmpty(appId)) return;
        _appId = appId;
        _isInitialized = true;
    }

    public static void EnableExceptionHandler() { }

    public static void RegisterLogCallback(LogCallbackDelegate handler)
    {
        if (handler != null) _LogCallbackEventHandler += handler;
    }
}
