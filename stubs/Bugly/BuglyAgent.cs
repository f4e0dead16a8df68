// Stand-in for the Bugly crash reporting plugin for Unity (BuglyAgent, Tencent): only the members this project calls.
// No crash service is reachable here: the agent takes its settings and handlers, reports nothing and calls no handler.
using UnityEngine;

public enum LogSeverity { Log, LogDebug, LogInfo, LogWarning, LogAssert, LogError, LogException }

public sealed class BuglyAgent
{
    public delegate void LogCallbackDelegate(string condition, string stackTrace, LogType type);

    static bool _isInitialized;

    public static bool IsInitialized { get { return _isInitialized; } }

    public static void ConfigDebugMode(bool enable) { }
    public static void ConfigAutoQuitApplication(bool autoQuit) { }
    public static void ConfigAutoReportLogLevel(LogSeverity level) { }
    public static void ConfigDefault(string channel, string version, string user, long delay) { }

    // As the plugin: the first call with an app id initializes the agent.
    public static void InitWithAppId(string appId)
    {
        if (_isInitialized || string.IsNullOrEmpty(appId)) return;
        _isInitialized = true;
    }

    public static void EnableExceptionHandler() { }
    public static void RegisterLogCallback(LogCallbackDelegate handler) { }
}
