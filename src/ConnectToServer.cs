/*
 * Drives the login handshake with the game server. ConnectServer stores the host and port on
 * NetLayer and opens the connection. LoginVerify then sends a tos_login_verify carrying the
 * account, SDK platform tags and the device dictionary built by SetCdict. The Toc_ handlers act on
 * the replies in turn: a verify reply either selects the first existing role or asks for a new
 * one, a create reply selects the new role, and a select reply corrects the clock and dispatches
 * the game-entry events. m_loginVerifySuccess is cleared on every connect attempt and set only in
 * Toc_login_verify.
 */
using System;
using UnityEngine;

/// <summary>
/// 与服务器连接后的操作
/// </summary>
public static class ConnectToServer
{
    /// <summary>
    /// False from each ConnectServer call until Toc_login_verify runs; exposed read-only through
    /// LoginVerifySuccess.
    /// </summary>
    private static bool m_loginVerifySuccess;
    /// <summary>
    /// Number of consecutive connect attempts that returned the timeout code. Being static, it
    /// carries over between calls, and any other result resets it.
    /// </summary>
    private static int m_timeoutCount = 0;

    /// <summary>
    /// 登陆验证是否已经发送成功
    /// </summary>
    public static bool LoginVerifySuccess
    {
        get { return m_loginVerifySuccess; }
    }

    /// <summary>
    /// Returns NetClient's connect code, or 3 when no host is configured.
    /// </summary>
    public static int ConnectServer(CDict serverData)
    {
        // Missing keys fall back to an empty host and port 0. NetLayer is still updated with them
        // before the empty host is caught below.
        string host = serverData.Str("host", "");
        int port = serverData.Int("port", 0);

        // Cleared before the early return as well, so a verify from an earlier connection is not
        // reported for this attempt.
        m_loginVerifySuccess = false;
        NetLayer.ServerHost = host;
        NetLayer.ServerPort = port;
        Debug.Log(string.Format("尝试连接服务器[{0}:{1}]", host, port));

        // No connection is tried with an empty host. 3 is returned instead of a NetLayer result,
        // and the timeout streak is left unchanged.
        if (string.IsNullOrEmpty(host))
        {
            return 3;
        }

        int connectResult = NetLayer.ConnectTo(host, port);
        // Only the timeout code is counted; every other result, including success, resets the
        // streak.
        const int ConnectTimeOut = 2;
        if (connectResult == ConnectTimeOut)
        {
            m_timeoutCount++;
            // Log-server sending is switched on from the second consecutive timeout. For example,
            // results 2, 2 enable it on the second call, but 2, 0, 2 does not, because the 0
            // resets the count.
            if (m_timeoutCount >= 2)
            {
                NetLayer.AllowSendLogServer(true);
            }
        }
        else
        {
            m_timeoutCount = 0;
        }

        return connectResult;
    }

    public static void LoginVerify()
    {
        Debug.Log(string.Format(
            "Login verification: [{0}({1})],platform:{2},plat_uid:{3},time:{4},platform server:{5},cm:{6},flag:{7},login server: {8}, fngid:{9}, fnpid:{10}, fnrawpid:{11}, platformId:{12}",
            SdkManager.m_userName, SdkManager.m_uid, SdkManager.PlatformForLogin, SdkManager.m_uid, SdkManager.time, SdkManager.m_platform_server_id,
            SdkManager.cm, SdkManager.flag, SdkManager.m_serverId, SdkManager.m_fngid, SdkManager.m_pid,SdkManager.m_fnpidraw, SdkManager.m_platform_id));
        // When the SDK is disabled, the request keeps the default platform id PlatformForLogin and
        // the tag "none".
        int i_platform = 0;

        i_platform = SdkManager.PlatformForLogin;
        string s_platform = "none";

        if (SdkManager.Enable)
        {
            // On iOS, the three regional SDK flags are tested in order and each sends platform 0.
            // Only the plain iOS case keeps PlatformForLogin.
            if (Driver.m_platform == EnumPlatform.ios)
            {
                if (SdkManager.isIosKr)
                {
                    s_platform = "iosKrSdk";
                    i_platform = 0;
                }
                else if (SdkManager.isIosEn)
                {
                    s_platform = "iosEnSdk";
                    i_platform = 0;
                }
                else if (SdkManager.isIosHk)
                {
                    s_platform = "iosHkSdk";
                    i_platform = 0;
                }
                else
                {
                    s_platform = "ios";
                    i_platform = SdkManager.PlatformForLogin;
                }
            }
            else
            {
                // Any non-iOS platform starts with the "fn" tag. The En/Hk checks run after the Kr
                // check and overwrite its tag: isAndroidKr plus isAndroidEn gives "android_en".
                // The platform id is left untouched by En/Hk.
                s_platform = "fn";

                if (SdkManager.isAndroidKr)
                {
                    s_platform = "krsdk";
                    i_platform = SdkManager.PlatformForLogin;
                }
                
                if (SdkManager.isAndroidEn)
                    s_platform = "android_en";
                else if (SdkManager.isAndroidHk)
                    s_platform = "android_hk";

            }
        }

        // other_info carries the session and device fields assembled by SetCdict.
        NetLayer.Send(new tos_login_verify()
        {
            platform = i_platform,
            account = SdkManager.m_userName,
            sdkplat = s_platform, 
            plat_uid = SdkManager.m_uid, 
            ext_info = SdkManager.m_ext,
            other_info = SetCdict()
        });
    }

    

    /// <summary>
    /// Runs with a toc_login_verify message. It records success, removes the queue mask if it was
    /// shown, and stores the server's uid. It then selects the first listed role, or asks for a new
    /// one when the list is empty. In both cases it ends by dispatching login_enable_btn.
    /// </summary>
    private static void Toc_login_verify(toc_login_verify proto)
    {
        m_loginVerifySuccess = true;
        if (Driver.singleton.m_showQueueMask)
        {
            Driver.singleton.m_showQueueMask = false;
            UIManager.HideMask();
        }

        PanelLoading.singleton.Reset();
        // The uid from the reply replaces the SDK value before it is logged.
        SdkManager.m_uid = proto.uid;
        SdkManager.LogLoginFinish(proto.uid);
        // Only the first role is selected when several exist; an empty list leads to role creation
        // instead.
        if (proto.list.Length > 0)
        {
            toc_login_verify.RoleInfo role = proto.list[0];
            Debug.Log("验证成功，选择角色：" + role.name + "，id=" + role.id);
            NetLayer.Send(new tos_login_select() { id = role.id });
            SdkManager.LogSelectServer(role.level.ToString(), role.name, SdkManager.m_serverId);
        }
        else
        {
            Debug.Log("验证成功，准备创建角色");
            SdkManager.LogSelectServer("0", "", SdkManager.m_serverId);
            // The requested role name is the current timestamp as text. Toc_login_create later
            // asks for a generated nickname.
            NetLayer.Send(new tos_login_create() { name = TimeUtil.GetNowTimeStamp().ToString()});
            
            // Web and pc each send their own code to the log server, only when the SDK is enabled.
            // An empty user name is written as "unknow".
            if (SdkManager.Enable && Driver.m_platform == EnumPlatform.web)
            {
                Driver.SendLogServer(1008, (string.IsNullOrEmpty(SdkManager.m_userName) ? "unknow" : SdkManager.m_userName) + ": web创建角色");
            }

            if (SdkManager.Enable && Driver.m_platform == EnumPlatform.pc)
            {
                Driver.SendLogServer(1009, (string.IsNullOrEmpty(SdkManager.m_userName) ? "unknow" : SdkManager.m_userName) + ": pc创建角色");
            }
        }
        GameDispatcher.Dispatch("login_enable_btn");
    }

    /// <summary>
    /// Runs with a toc_login_create message. It reports the role on web and pc, then selects the
    /// new role and logs creation. It also keeps the name in PlayerPrefs under "role" and requests
    /// a change to a generated nickname.
    /// </summary>
    private static void Toc_login_create(toc_login_create proto)
    {
        Debug.Log("创建角色成功，并选择：" + proto.name + "，id=" + proto.id);

        //WEB&PC角色数据上报
        if (Driver.m_platform == EnumPlatform.web || Driver.m_platform == EnumPlatform.pc)
        {
            DockingModule.DockingService.SendCreateRoleLog(proto.name);
        }

        NetLayer.Send(new tos_login_select() { id = proto.id });
        SdkManager.LogCreateRole(proto.id.ToString(), proto.name, SdkManager.m_serverId, SdkManager.m_serverName);

        // Save writes the preference to disk now, not only at application quit.
        PlayerPrefs.SetString("role", proto.name);
        PlayerPrefs.Save();
        NetLayer.Send(new tos_player_change_nickname() { nick = PinyinGen.GetName() });
    }

    /// <summary>
    /// 角色登入返回数据
    /// </summary>
    /// <param name="proto"></param>
    private static void Toc_login_select(toc_login_select proto)
    {
        // Offset passed to UpdateTime is server time + 1 minus local time. For example, server
        // 1000 and local 990 give UpdateTime(11).
        int importTime = TimeUtil.GetNowTimeStamp();
        TimeUtil.UpdateTime(proto.times + 1 - importTime);

        // isKr holds PlatformForLogin and is handed to InitBugly as text.
        int isKr = SdkManager.PlatformForLogin;
        SdkManager.InitBugly(isKr.ToString(), Global.currentVersion, string.Format("{0}({1})", proto.data.name, proto.id));

        Debug.Log(string.Format("【{0}】登入游戏，服务端时间({1})：{2}，客户端时间：{3}，时间修正：{4}=>{5}",
            proto.data.name, proto.times, TimeUtil.GetTime(proto.times), TimeUtil.GetTime(importTime), importTime, TimeUtil.GetNowTime()));

        SdkManager.LogEnterGame(proto.id.ToString(), proto.data.name, proto.data.level.ToString(), SdkManager.m_serverId, SdkManager.m_serverName);

        //因为这里是游戏，所以是传1，主要用于TP2区分登录和创角
        SdkManager.TP2OnUserLogin(99, 1, proto.id.ToString(), "");

        
        // The whole reply goes out with main_player_join, which is dispatched before login_sucess.
        GameDispatcher.Dispatch("main_player_join", proto);

        
        GameDispatcher.Dispatch("login_sucess");

        //WEB&PC角色数据上报
        if (Driver.m_platform == EnumPlatform.web || Driver.m_platform == EnumPlatform.pc)
        {
            DockingModule.DockingService.SendSelectServerLog();
            DockingModule.DockingService.SendShareEnterLog();
        }

        if (Driver.m_platform == EnumPlatform.ios)
        {
            SdkManager.IOSShareLogin();
        }
        

        // Status line combines account, role id, role name and current version.
        Driver.singleton.SetStatus(string.Format("acc:{0} id:{1} name:{2} ver:{3}", SdkManager.m_userName, proto.id, proto.data.name, Global.currentVersion));

        // Mail data is requested and config files are verified only after the role has entered the
        // game.
        MailManager.RequestMailData();

        ConfigManager.VerifyConfigFile();
    }

    /// <summary>
    /// Builds the other_info dictionary for the verify request from SDK, app and device values.
    /// Most nullable strings are replaced with empty text.
    /// </summary>
    private static CDict SetCdict()
    {
        CDict other_info = new CDict();
        other_info["login_server"] = SdkManager.m_serverId;
        other_info["time"] = SdkManager.time;
        // A zero SDK time falls back to SdkManager.timestamp.
        if (SdkManager.time == 0)
        {
            other_info["time"] = SdkManager.timestamp;
        }
        else
        {
            other_info["time"] = SdkManager.time;
        }
        // The platform server id is used when set; otherwise the login server id is used.
        other_info["server"] = !string.IsNullOrEmpty(SdkManager.m_platform_server_id) ? SdkManager.m_platform_server_id : SdkManager.m_serverId;
        other_info["cm"] = SdkManager.cm;
        other_info["flag"] = SdkManager.flag ?? "";
        other_info["device_id"] = SystemInfo.deviceUniqueIdentifier ?? "";
        other_info["pack_ver"] = Global.appVersion ?? "";
        other_info["version"] = Global.currentVersion ?? "";
        other_info["raw_platform"] = SdkManager.m_fnpidraw;


        // operatingSystem is split on spaces. With more than two parts, the first becomes "os"
        // (iPhone renamed IOS) and the third "os_version". For example, "iPhone OS 10.3" gives
        // "IOS" and "10.3". Shorter strings leave both keys out.
        string[] tmpSplit = SystemInfo.operatingSystem.Split(new[] { ' ' });
        if (tmpSplit.Length > 2)
        {
            other_info["os"] = tmpSplit[0].Replace("iPhone", "IOS");
            other_info["os_version"] = tmpSplit[2];
        }
            
        other_info["device_name"] = SystemInfo.deviceModel ?? "";
        other_info["screen"] = Screen.width + "*" + Screen.height;

        // Only LAN reachability is reported as WIFI; carrier data and no connection both report
        // CarrierData.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            other_info["network"] = "WIFI";
        }
        else
        {
            other_info["network"] = "CarrierData";
        }


        other_info["push_cid"] = SdkManager.m_getuiClientId ?? "";
        other_info["game_id"] = SdkManager.m_fngid ?? "";
        // Only iOS adds client_id and device_token.
        if (Driver.m_platform == EnumPlatform.ios)
        {
            other_info["client_id"] = SdkManager.m_getClientId;
            other_info["device_token"] = SdkManager.m_getDeviceToken;
        }

        // Maps each of the five platforms to a device name, with other also reported as "ios". Any
        // other value throws, so the verify request is never sent.
        switch (Driver.m_platform)
        {
            case EnumPlatform.android:
                other_info["device"] = "android";
                break;
            case EnumPlatform.ios:
                other_info["device"] = "ios";
                break;
            case EnumPlatform.web:
                other_info["device"] = "web";
                break;
            case EnumPlatform.pc:
                other_info["device"] = "pc";
                break;
            case EnumPlatform.other:
                other_info["device"] = "ios";
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // In the editor, device_type is always "Editor". Otherwise it follows the platform, and on
        // iOS the device model is tested for iPhone, iPad, iPod and iTouch in that order.
        if (Application.isEditor)
        {
            other_info["device_type"] = "Editor";
        }
        else
        {
            switch (Driver.m_platform)
            {
                case EnumPlatform.android:
                    other_info["device_type"] = "Android";
                    break;
                case EnumPlatform.ios:
                    if (SystemInfo.deviceModel.Contains("iPhone"))
                    {
                        other_info["device_type"] = "iPhone";
                    }
                    else if (SystemInfo.deviceModel.Contains("iPad"))
                    {
                        other_info["device_type"] = "iPad";
                    }
                    else if (SystemInfo.deviceModel.Contains("iPod"))
                    {
                        other_info["device_type"] = "iPod";
                    }
                    else if (SystemInfo.deviceModel.Contains("iTouch"))
                    {
                        other_info["device_type"] = "iTouch";
                    }
                    else
                    {
                        other_info["device_type"] = "Other IOS";
                    }
                    break;
                case EnumPlatform.web:
                    other_info["device_type"] = "WebPlayer";
                    break;
                case EnumPlatform.pc:
                    other_info["device_type"] = "PC";
                    break;
                case EnumPlatform.other:
                    other_info["device"] = "ios";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        return other_info;
    }
}
