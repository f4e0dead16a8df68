/*
 * Wraps calls into the Android activity through Unity's AndroidJavaObject. Each wrapper returns a
 * fallback value (nothing, null, -1, false or default) when not on Android. On first use it
 * fetches the current UnityPlayer activity into the shared jo field, then calls a Java method or
 * sets a field on it. Any exception is logged and swallowed, and the same fallback is returned.
 * ParseParams separately fills the SdkManager login fields from a dictionary, or clears them and
 * logs an error.
 */
using UnityEngine;
using System;

public static class PlatformAPI {

    public const int TP2_ENTRYID_OTHERS = 99;
    public const int TP2_ENTRYID_QQ = 1;

    /// <summary>
    /// Single-bit flags that can be OR-ed together; ALL is 127, the OR of bits 0 through 6
    /// (1+2+4+8+16+32+64).
    /// </summary>
    public const int SUSPICIOUS_PROCESS = (1 << 0);
    public const int SUSPICIOUS_MODULE = (1 << 1);
    public const int ILLEGAL_CERTIFICATE = (1 << 2);
    public const int TAMPERED_INSTRUCTION = (1 << 3);
    public const int MUTABLE_SPEED = (1 << 4);
    public const int TAMPERED_HOST = (1 << 5);
    public const int UNWELCOME_APPS = (1 << 6);
    public const int ALL = 127;

    /// <summary>
    /// Cached activity shared by every wrapper; it is filled on the first Android call and never
    /// reset in this class.
    /// </summary>
    static AndroidJavaObject jo = null;

    /// <summary>
    /// Use this form for Java methods whose result is ignored; param is forwarded as the Java
    /// argument list.
    /// </summary>
    public static void Call(string funcName, params object[] param)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        if (null == jo)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        try
        {
            jo.Call(funcName, param);
        }
        catch (System.Exception e)
        {
            Logger.Error(e.Message + "\n" + e.StackTrace);
        }

    }

    public static void FixRechargeBug()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        if (null == jo)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        try
        {
            // Writes SdkManager.m_uid into the Java field named mUid on the activity object.
            jo.Set("mUid", SdkManager.m_uid);
        }
        catch (System.Exception e)
        {
            Logger.Error(e.Message + "\n" + e.StackTrace);
        }

    }

    public static string[] GetAllProcessName()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return null;
        }

        if (null == jo) {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        try
        {
            // The Java side returns all names in one string separated by '#', so "a#b" yields
            // ["a","b"] and an empty string yields one empty element; a null return makes Split
            // throw, which is caught and turned into null.
            string all = jo.Call<string>("GetAllProcessName");
            return all.Split('#');
        }
        catch (System.Exception e)
        {
            Logger.Error(e.Message + "\n" + e.StackTrace);
            return null;
        }

    }

    public static int GetFreeMemory()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return -1;
        }

        if (null == jo)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        try
        {
            // Both the non-Android path and the failure path return -1, so callers must treat -1
            // as unavailable rather than as an amount.
            int free = jo.Call<int>("GetFreeMemory");
            return free;
        }
        catch (System.Exception e)
        {
            Logger.Error(e.Message + "\n" + e.StackTrace);
            return -1;
        }

    }

    public static int GetUsedMemory()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return -1;
        }

        if (null == jo)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        try
        {
            return jo.Call<int>("GetUsedMemory");
        }
        catch (System.Exception e)
        {
            Logger.Error(e.Message + "\n" + e.StackTrace);
            return -1;
        }

    }

    public static bool IsLowMemory()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return false;
        }

        if (null == jo)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        try
        {
            return jo.Call<bool>("IsLowMemory");
        }
        catch (System.Exception e)
        {
            Logger.Error(e.Message + "\n" + e.StackTrace);
            return false;
        }

    }

    /// <summary>
    /// On failure this falls through to default(T), for example 0 for int, false for bool and null
    /// for string, so callers cannot tell a failure from a genuine default result.
    /// </summary>
    public static T Call<T>(string funcName, params object[] param)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return default(T);
        }

        if (null == jo)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        try
        {
            return jo.Call<T>(funcName, param);
        }
        catch (System.Exception e)
        {
            Logger.Error(e.Message + "\n" + e.StackTrace);
        }
        return default(T);
    }

    public static void ParseParams()
    {
        CDict dict = null;
        if (dict != null)
        {

            SdkManager.m_pid = dict.Int("fnpid", 0);
            SdkManager.m_platform_id = dict.Int("platform_id", 0);
            SdkManager.m_fnpidraw = dict.Int("fnpidraw", 0);
            SdkManager.m_fngid = dict.Str("fngid", "");
            SdkManager.m_uid = dict.Str("username", "");
            SdkManager.m_userName = dict.Str("name", "") ?? SdkManager.m_uid;
            SdkManager.time = dict.Int("time", 0);
            SdkManager.gameName = dict.Str("game", "");
            SdkManager.m_platform_server_id = dict.Str("server", "");
            SdkManager.cm = dict.Int("cm", 0);
            SdkManager.flag = dict.Str("flag", "");
            SdkManager.m_fnppid = dict.Str("fnppid", "");
            SdkManager.m_cid = dict.Str("cid", "");
            SdkManager.m_oid = dict.Str("oid", "");
            SdkManager.m_aid = dict.Str("aid", "");
            // m_ext takes the same value as flag.
            SdkManager.m_ext = SdkManager.flag;
            Logger.Log("==========Platform login data: " + SdkManager.gameName + " " +
                            SdkManager.m_platform_server_id + " " + SdkManager.m_uid + " " + SdkManager.m_userName + " " +
                            SdkManager.time + " " + SdkManager.cm + " " + SdkManager.flag);
            // The event is dispatched only after every SdkManager field is assigned, so listeners
            // see the filled values.
            GameDispatcher.Dispatch("login_platform_complete");
        }
        else
        {
            // Login fields are reset so stale data from an earlier login is not kept; m_ext
            // becomes an empty string rather than null.
            SdkManager.m_uid = null;
            SdkManager.m_userName = null;
            SdkManager.time = 0;
            SdkManager.gameName = null;
            SdkManager.m_platform_server_id = null;
            SdkManager.cm = 0;
            SdkManager.flag = null;
            SdkManager.m_ext = "";
            Logger.Error("==========error platform params format");
        }
    }
}
