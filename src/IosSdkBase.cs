using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

class IosSdkBase : SdkBase
{
    private const string appkey = "YOUR_APP_KEY";
    private const string appSecret = "YOUR_APP_SECRET";
    private const string channelId = "10";
    private const string title = "Rate us with 5 stars";
    private const string alertMsg = "Thanks for your continued support. If you like our game, please rate us with 5 stars.";
    private const string okLab = "1";
    private const string cancelLab = "1";
    private const string otherLab = "1";
    public const int FIVEDAY = 432000;

    private static List<Action<int>> _iosValidatePicCallback = new List<Action<int>>();

    // Native iOS calls: declared on every platform, only reached by the iOS channels.
    [DllImport("__Internal")]
    protected static extern void OCinit4399SDK(string theAppKey, string appSecret, string chanelID, string reciever);
    [DllImport("__Internal")]
    protected static extern void OCappOpenLog(string theAppKey, string appSecret);
    [DllImport("__Internal")]
    protected static extern void OCappLogin();
    [DllImport("__Internal")]
    protected static extern void OCappLogOut();
    [DllImport("__Internal")]
    protected static extern void OCChoseServerLog(String serverId);
    [DllImport("__Internal")]
    protected static extern void OCroleLevelLogWithRoleLevel(String roleLevel);
    [DllImport("__Internal")]
    protected static extern void OCappReset();
    [DllImport("__Internal")]
    protected static extern void OCappPay(string uid, string serverId, string roleId, string productId, String productCount, string callbackInfo);
    [DllImport("__Internal")]
    protected static extern void OCappNSLog(string msg);
    [DllImport("__Internal")]
    protected static extern void OCappDeleteTestData();
    [DllImport("__Internal")]
    protected static extern void OCappExchangeStatistic(string exchangeCode, String roleName);
    [DllImport("__Internal")]
    protected static extern void OCappSwitchAccount();
    [DllImport("__Internal")]
    protected static extern void OCappStarComment(String title, String alertMsg, String okLab, String cancelLab, String otherLab, String address);
    [DllImport("__Internal")]
    protected static extern void OCappWeixinShare(int type, String imagePath);
    [DllImport("__Internal")]
    protected static extern void OCappSaveCaptureToAlbum(string imagePath);

    [DllImport("__Internal")]
    protected static extern void OCappPlaySpeech(string content);

    [DllImport("__Internal")]
    protected static extern void OCappStopSpeech();

    [DllImport("__Internal")]
    protected static extern void OCappShowSpeaker(string isBuildingUI, string url);

    [DllImport("__Internal")]
    protected static extern void OCappCloseSpeaker();

    [DllImport("__Internal")]
    protected static extern void OCappGetIOSShareData(String roleId, String roleName, String serverName, String roleLevel);
    [DllImport("__Internal")]
    protected static extern void OCappIOSShareLogin(String roleId, String roleName, String serverName, String roleLevel);

    [DllImport("__Internal")]
    protected static extern void OCappCopyToClipBoard(string text);
    // Channel subclasses set their own parameters here before Init reads them.
    protected virtual void InitSdkParam() { }

    public override void Init()
    {
        InitSdkParam();
#if UNITY_IPHONE && !UNITY_EDITOR
        SdkManager.m_fngid = appkey;
        init4399SDK(appkey, appSecret, channelId, this.gameObject.name);
        appOpenLog(appkey, appSecret);
        appBeforeLoginLog();

#else
        base.Init();
#endif
    }

    public override void Login()
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        appLogin();
#else
        base.Login();
#endif
    }

    public override void Pay(PayMentInfo info)
    {
        string productId = "" + ExtendFuncHelper.GetValue<string, object>(Global.Dic, "GameDefineIdentifer") + "." + info.CfgRecharge.AppStoreId;
#if UNITY_IPHONE && !UNITY_EDITOR
        appPay(SdkManager.m_uid, info.serverId, info.roleId, productId, info.productCount, info.callbackInfo);
        UIManager.ShowMask("Topping up...Please wait.");
#else
        base.Pay(info);
#endif
    }

    public override void Logout()
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        appLogOut();
#else
		base.Logout();
#endif
    }

    public virtual void switchSdkAccount()
    {
    }

    public override void ShowAssistant(String serverId)
    {

    }

    public override void WeixinShare(string type, string imagePath)
    {
        int shareType = Convert.ToInt32(type);

        if (shareType == 1)
        {
            sendWeixinShareLog(0);
            SdkManager.m_logFrom = -1;
        }
        else if (shareType == 2)
        {
            sendWeixinShareLog(1);
            SdkManager.m_logFrom = -1;
        }
#if UNITY_IPHONE && !UNITY_EDITOR
        appWeixinShare(shareType, imagePath);
#else
		base.WeixinShare(type, imagePath);
#endif
    }

    public override void SaveCapture(string imagePath)
    {
        DebugLog("SaveCapture--");
        TipManager.Instance().ShowTip("Already saved to photo album");
#if UNITY_IPHONE && !UNITY_EDITOR
        appSaveCaptureToAlbum(imagePath);
#else
		base.SaveCapture(imagePath);
#endif
    }

    public override void ShowPopPage()
    {
        Debug.Log("ios platform__appLoadVideoWeb. showPopPage");
#if UNITY_IPHONE && !UNITY_EDITOR
        appLoadVideoWeb();
#else
        base.ShowPopPage();
#endif
    }

    public override void GetShareData(string type, string info = null)
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        getIOSShareData(Game.PlayerProxy.playerId.ToString(), Game.PlayerProxy.roleData.name, SdkManager.m_serverName, Game.PlayerProxy.roleData.level.ToString());
#else
        base.GetShareData(type);
#endif
    }

    public override void SaveFileToPhotoLib(string url)
    {
        appNSLog("SaveFileToPhotoLib-url:" + url);
        SaveCapture(url);
    }

    public override void CopyToClipBoard(string value)
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        appCopyToClipBoard(value);
#else
        base.CopyToClipBoard(value);
#endif
    }

    public override void JoinVkOrFacebook()
    {
        base.JoinVkOrFacebook();
    }

    public override void ShareVkOrFacebook(string url, string title, string image, string desc)
    {
    }

    public override void ShareVkOrFacebookBattle(string url, string title, string image, string desc)
    {
    }

    public void ExchangeStatistic(string exchangeCode)
    {
        String roleName = Game.PlayerProxy.roleData.name;
#if UNITY_IPHONE && !UNITY_EDITOR
        appExchangeStatistic(exchangeCode, roleName);
#else
		base.ExchangeStatistic(exchangeCode);
#endif
    }

    public override void ShowStorePraise()
    {
    }

    public string getAddress(string type)
    {
        ConfigXcodeParameterLine line = ConfigManager.GetConfig<ConfigXcodeParameter>().GetLine(type);
        if (line == null)
        {
            return null;
        }
        String content = line.Content;
        return content;
    }

    public void getIOSShareData(String roleId, String roleName, String serverName, String roleLevel)
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        appGetIOSShareData(roleId, roleName, serverName, roleLevel);
#endif
    }
    public void IOSShareLogin()
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        appIOSShareLogin(Game.PlayerProxy.playerId.ToString(), Game.PlayerProxy.roleData.name, SdkManager.m_serverName, Game.PlayerProxy.roleData.level.ToString());
#endif
    }

    public override void InitSpeaker(String config)
    {
        _speech_status = EnumSpeechStatus.INITIALIZED;
    }

    public void DeleteTestData()
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        appDeleteTestData();
#endif
    }

    public override void ShowSpeaker(bool builtin_ui = false, String url = null)
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        appShowSpeaker(builtin_ui.ToString(), !string.IsNullOrEmpty(url) ? url : global::졶.ChatHandler.recordAudioSpeechFile);
#endif
    }

    public override void CloseSpeaker(bool keep_recog = false)
    {
        if (!IsSpeechInitialized())
        {
            return;
        }

#if UNITY_IPHONE
        appCloseSpeaker();
#endif
    }

    public override void PlaySpeech(byte[] data)
    {
        var file = File.Open(global::졶.ChatHandler.sendAudioSpeechFile, FileMode.Create);
        file.Write(data, 0, data.Length);
        file.Flush();
        file.Close();
#if UNITY_IPHONE && !UNITY_EDITOR
        appPlaySpeech(global::졶.ChatHandler.sendAudioSpeechFile);
#endif
    }

    public override void StopSpeech()
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        appStopSpeech();
#endif
    }

    public override void GetFbFriendsWithAppInstall()
    {
        base.GetFbFriendsWithAppInstall();
        IosEnSdk.GetFbFriendsWithAppInstaller();
    }









    //-----------------本地跳用原生 方法----------------------------

    protected void init4399SDK(String theAppKey, String appSecret, String chanelID, String reciever)
    {
        OCinit4399SDK(theAppKey, appSecret, chanelID, reciever);
    }

    protected void appOpenLog(String theAppKey, String appSecret)
    {
        OCappOpenLog(appkey, appSecret);

    }

    protected void appBeforeLoginLog()
    {
    }
    protected void appLogin()
    {
        OCappLogin();
    }
    protected void appLogOut()
    {
        OCappLogOut();
    }
    protected void ChoseServerLog(String serverId)
    {
        OCChoseServerLog(serverId);
    }
    protected void createRoleLogWithRoleName(String roleName, String serverId)
    {
    }
    protected void roleLevelLogWithRoleLevel(String roleLevel)
    {

        OCroleLevelLogWithRoleLevel(roleLevel);
    }
    protected void appReset()
    {
        OCappReset();
    }
    protected void appPay(string uid, string serverId, string roleId, string productId, String productCount, string callbackInfo)
    {
        OCappPay(uid, serverId, roleId, productId, productCount, callbackInfo);
    }

    protected void appExchangeStatistic(string exchangeCode, String roleName)
    {
        OCappExchangeStatistic(exchangeCode, roleName);
    }
    protected void appStarComment(String title, String alertMsg, String okLab, String cancelLab, String otherLab, String address)
    {
        OCappStarComment(title, alertMsg, okLab, cancelLab, otherLab, address);
    }
    protected void appWeixinShare(int type, String imagePath)
    {
        OCappWeixinShare(type, imagePath);
    }
    protected void appDeleteTestData()
    {
        OCappDeleteTestData();
    }
    protected void appSaveCaptureToAlbum(string imagePath)
    {
        OCappSaveCaptureToAlbum(imagePath);
    }

    protected void appPlaySpeech(string content)
    {
        OCappPlaySpeech(content);
    }

    protected void appStopSpeech()
    {
        OCappStopSpeech();
    }

    protected void appShowSpeaker(string isBuildingUI, string url)
    {
        OCappShowSpeaker(isBuildingUI, url);
    }

    protected void appCloseSpeaker()
    {
        OCappCloseSpeaker();
    }

    protected void appGetIOSShareData(String roleId, String roleName, String serverName, String roleLevel)
    {
        OCappGetIOSShareData(roleId, roleName, serverName, roleLevel);
    }
    protected void appIOSShareLogin(String roleId, String roleName, String serverName, String roleLevel)
    {
        OCappIOSShareLogin(roleId, roleName, serverName, roleLevel);
    }

    protected void appCopyToClipBoard(string text)
    {
        OCappCopyToClipBoard(text);
    }


    public override void JmAccountSetting()
    {
        OCappSwitchAccount();
    }

    public void appLoadVideoWeb()
    {
        
    }
    public override void BindTmpAccount()
    {
        
    }
    public void appCheckTmpAccount()
    {

    }
    public void appShareLinkMulti(int type, String title, String content, String url, String iconUrl)
    {
        
    }

    //record log
    //-------------------------------------------------------------------------------------

    public static void LogCallBack(string condition, string stackTrace, LogType type)
    {
        var log = $"{DateTime.Now.ToString("MM-dd HH:mm:ss")} - [{type}]: {condition.TrimEnd()}\t[TRACE]: {stackTrace}";
        OCappNSLog(log);
    }

    public static void appNSLog(String msg)
    {
        OCappNSLog(msg);
    }

    //成功接收 appid ，appkey，Verifytoken
    //data格式: username, suid, verifyToken
    public void IOS_4399_Login(string param)
    {
        DebugLog("IOS_4399_Login=" + param);
        CDict p = CJsonHelper.Load(param) as CDict;
        SdkManager.m_userName = p.Str("username", "");
        SdkManager.m_uid = p.Str("suid", "");
        SdkManager.m_ext = p.Str("verifyToken", "");
        SdkManager.m_pid = 2;
        SdkManager.m_platform_id = 2;

        appNSLog("IOSengineCallBack" + param);

		UIManager.HideMask();

        if (SdkManager.TokeyOverdue)
        {
            SdkManager.TokeyOverdue = false;
            GameDispatcher.Dispatch("login_verify");
        }

        GameDispatcher.Dispatch("login_platform_complete");
    }

    public void IOS_4399_PurchaseCompelted(string param)
    {
		UIManager.HideMask();
    }

    public void IOS_4399_ValidatePicResult(string result)
    {
        appNSLog("Successfully verify image,return url: " + result);
        if (_iosValidatePicCallback.Count > 0)
        {
            if (result.Contains("ok"))
            {
                _iosValidatePicCallback[0](1);
            }
            else if (result.Contains("delete"))
            {
                _iosValidatePicCallback[0](-1);
            }
            else
            {
                _iosValidatePicCallback[0](0);
            }
            _iosValidatePicCallback.RemoveAt(0);
        }
    }

    public void IOS_4399_UploadPic(string msg)
    {
        appNSLog("Successfully upload image,return url: " + msg);
    }

    public void IOS_4399_PurchaseFailed(string param)
    {
		UIManager.HideMask();
    }
    public void IOS_4399_CancelLogin(string param)
    {
        DebugLog("#IOS_4399_CancelLogin");
    }

    public void IOS_4399_SdkPaySuccess(string msg)
    {
		UIManager.HideMask();
        SdkManager.payCallback = msg;
    }

    public void IOS_4399_SpeechSuccess(string msg)
    {
        appNSLog("IOS_4399_SpeechSuccess");
        byte[] data = null;
        if (File.Exists(global::졶.ChatHandler.recordAudioSpeechFile))
        {
            appNSLog("IOS_4399_SpeechSuccess11");
            data = File.ReadAllBytes(global::졶.ChatHandler.recordAudioSpeechFile);
            string dataString = string.Empty;
            foreach (byte b in data)
            {
                dataString += b;
            }
            appNSLog("dataString:" + dataString);
        }
        global::졶.ChatHandler.SetRecordAudioCache(data);
        GameDispatcher.Dispatch<int, String>("sdk_speech_complete", 1, msg);
    }
    public void IOS_4399_SpeechError(string msg)
    {
        appNSLog("IOS_4399_SpeechError:" + msg);
        PanelSpeechSpeaker.closeSpeaker();
        TipManager.Instance().ShowTip("You haven't spoken yet.");
    }
    public void IOS_4399_SpeechVolumeChanged(string msg)
    {
        int value = int.Parse(msg);
        PanelSpeechSpeaker.UpdateSpeaker(value);
    }
    public void IOS_4399_SpeechEnd(string msg)
    {
        PanelSpeechSpeaker.showSpeaker(1);
    }

    //data数据进入评论
    public void IOS_4399_SdkComment(string param)
    {

    }

    public override void OpenFacebook()
    {
        base.OpenFacebook();
    }



    public void SdkPaySuccess(string msg)
    {
		UIManager.HideMask();
		UIManager.HideMask ();
        int index = 0;
        String[] args = msg.Split('|');
        if (args.Length > 0 && int.TryParse(args[0], out index))
        {
            TDRecharge config = index > 0 ? ConfigManager.GetConfig<ConfigRecharge>().GetLine(index) : null;
            if (config != null)
            {
				if (config.Associator > 0)
				{
					UIManager.PopPanel<PanelMemberEffect>(new object[] { config.Associator }, true);
				}

                SdkManager.payCallback = null;
                TipManager.Instance().ShowTip("You have received " + config.Name);

            }
        }
    }
    //获取分享信息成功时回调
    //data说明：["come":"come" , "qrcode":"url" , "url":"url",  "iconurl":"url"]
    public void IOS_4399_SdkShareDataResult(string param)
    {
        CDict table = CJsonHelper.Load(param) as CDict;
        String come = table.Str("come", "");
        String qrcode = table.Str("qrcode", "");
        String url = table.Str("url", "");
        String url2 = table.Str("iconurl", "");
        if (come.Equals("come"))
        {
            Singleton<proxy_share>.Instance.qrcode_img = qrcode;
            Singleton<proxy_share>.Instance.link = url;
            Singleton<proxy_share>.Instance.iconUrl = url2;

            GameDispatcher.Dispatch("proxy_event_share_data_updated");
        }
        else
        {
            TipManager.Instance().ShowTip("Failed to obtain game sharing address");
        }
    }

    public void IOS_4399_NotWeixinInstall()
    {
        TipManager.Instance().ShowTip("You haven't installed WeChat.");
    }
    public void IOS_4399_GetClientId(string msg)
    {
        SdkManager.m_getClientId = msg;
    }
    public void IOS_4399_GetDeviceToken(string msg)
    {
        SdkManager.m_getDeviceToken = msg;
    }


    public void IOS_4399_LastServerId(string param)
    {
        appNSLog("IOS_4399_LastServerId...");
        if (param != null)
        {
            appNSLog("IOS_4399_LastServerId:" + param);
            SdkManager.m_serverLastLogin = param;
        }
    }

    public void IOS_4399_ShareLink(string msg)
    {
        if (msg == "WXYes")
        {
            TipManager.Instance().ShowTip("Successfully shared to WeChat");
            NetClient.Send(new tos_player_notify_share_link());
        }
        else if (msg == "WXNo")
        {
            TipManager.Instance().ShowTip("Failed to share to WeChat");
        }
        else if (msg == "QQYes")
        {
            TipManager.Instance().ShowTip("Successfully shared to QQ");
            NetClient.Send(new tos_player_notify_share_link());
        }
        else if (msg == "QQNo")
        {
            TipManager.Instance().ShowTip("Failed to share to QQ");
        }
    }

    public void IOS_4399_CheckTmpAccount(string msg)
    {
        appNSLog("IOS_4399_CheckTmpAccount msg:" + msg);
        if (msg == "")
        {
            SdkManager.appNSLog(
                "checkTmpAccount msg null");
            return;
        }
        if (msg.ToLower() == "notbind")
        {
            SdkManager.m_isCheckBind = false;
            NetClient.Send(new tos_player_notify_bind_account_info() { is_bind = false });
        }
        else
        {
            SdkManager.m_isCheckBind = true;
            NetClient.Send(new tos_player_notify_bind_account_info() { is_bind = true });
        }
    }

    public void IOS_4399_BindAccount(string msg)
    {
        appNSLog("IOS_4399_TmpAccount msg:" + msg);
        if (msg == "")
        {
            SdkManager.appNSLog(
                "Account msg null");
            return;
        }
        if (msg.ToLower() == "bindfail")
        {
            TipManager.Instance().ShowTip("Account Bound Failed");
        }
        else
        {
            NetClient.Send(new tos_player_bind_account() { account = msg });
            TipManager.Instance().ShowTip("Account Bound Successful");
        }
    }

    public override void LogSelectServer(String roleLevel, String userName, String serverId)
    {
        ChoseServerLog(serverId);
    }

    public override void LogCreateRole(String roleId, String roleName, String serverId, String serverName)
    {
        createRoleLogWithRoleName(roleName, serverId);
    }

    public override void LogRoleLevel(String roleLevel, String serverId)
    {
        roleLevelLogWithRoleLevel(roleLevel);
    }
}
