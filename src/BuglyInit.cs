using UnityEngine;

public class BuglyInit : MonoBehaviour
{
    const string c_BuglyAppId = "YOUR APP ID GOES HERE";

    /// <summary>
    /// Every Config call must run before InitWithAppId for its settings to apply.
    /// </summary>
    void Awake()
    {
        // Configs for debug, like configs for release, should be called before BuglyAgent.InitWithAppId().    
        // Disable the debug mode output log of sdk.
        BuglyAgent.ConfigDebugMode(false);
        // Init with custom parameters. It is recommended to invoke it before BuglyAgent.InitWithAppId().
        BuglyAgent.ConfigDefault(null, null, null, 0);
        // Report automatically when an error is logged.
        BuglyAgent.ConfigAutoReportLogLevel(LogSeverity.LogError);
        // Do not quit the application after an uncaught exception.
        BuglyAgent.ConfigAutoQuitApplication(false);
        // Unregister the log call back.
        BuglyAgent.RegisterLogCallback(null);
        // Init the Bugly SDK with private appid.
        BuglyAgent.InitWithAppId(c_BuglyAppId); 
        // Removes only this component once setup is done; the GameObject stays.
        Destroy(this);
    }
}
