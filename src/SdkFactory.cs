/*
 * Maps an SDK name string to a component type, attaches that component to the given GameObject
 * through ExtendFuncHelper.AddMissingComponent and returns it as SdkBase.
 */
using UnityEngine;
public class SdkFactory
{
    /// <summary>
    /// Matching is exact and case-sensitive: "FnSdk" yields AndroidSdkBase, but "fnsdk" falls to
    /// default and returns null, so callers must handle null for unknown names.
    /// </summary>
    public SdkBase CreateSdk(GameObject gameObject,string sdkName)
    {
        // Android and iOS variants are separate cases, so the caller selects the platform through
        // the name, for example "HkSDK" versus "4399iosHkSdk".
        switch (sdkName)
        {
            case "FnSdk":
                return ExtendFuncHelper.AddMissingComponent<AndroidSdkBase>(gameObject);
            case "4399iossdk":
                return ExtendFuncHelper.AddMissingComponent<IosSdkBase>(gameObject);
                
            case "4399HkSDK":
                return ExtendFuncHelper.AddMissingComponent<PcHkSdk>(gameObject);
                
            case "RusSDK":
                return ExtendFuncHelper.AddMissingComponent<AndroidRusSdk>(gameObject);
                
            case "EnSDK":
                return ExtendFuncHelper.AddMissingComponent<AndroidEnSdk>(gameObject);
                
            case "4399iosRuSdk":
                return ExtendFuncHelper.AddMissingComponent<IosRuSdk>(gameObject);
                
            case "4399iosEnSdk":
                return ExtendFuncHelper.AddMissingComponent<IosEnSdk>(gameObject);
                
            case "4399iosHkSdk":
                return ExtendFuncHelper.AddMissingComponent<IosHkSdk>(gameObject);
                
            case "HkSDK":
                return ExtendFuncHelper.AddMissingComponent<AndroidHkSdk>(gameObject);
                
            default:
                return null;
        }
    }
}
