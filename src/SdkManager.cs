using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

#if (UNITY_EDITOR && UNITY_IPHONE)
using UnityEditor.iOS.Xcode;
#endif

public class SdkManager : MonoBehaviour
{
    public const int THREEDAY = 24 * 60 * 60 * 3;

    public const string BUGLY_CLIENT_ID = "YOUR_BUGLY_APP_ID";

    static SdkFactory _factory;
    static SdkBase _currentSdk;

    // The channel SDKs answer only on the device (PlatformAPI calls Java on Android alone), so the editor runs
    // without one and logs in through the hall's simulated login.
    private static bool m_enable = !Application.isEditor;

    //海外渠道/国内渠道
    public static bool IsOverSea = true;

    private static bool m_inited = false;

    public static string SdkName = "";

	public static string Lang = "zh";

    //平台服务器唯一标识
    public static string m_platform_server_id = "";

    //游戏内服务器唯一标识
    public static string m_serverId = "";

    //游戏内服务器名字
    public static string m_serverName = "";

    //当前通行证用户名
    public static string m_userName = "";

    //当前通行证ID
    public static string m_uid = "";

    //平台
    public static int m_platform_id;

    //上次登录服
    public static string m_serverLastLogin = "";

    //到期临时账户存在时间
    public static int timestamp;

	//Oauth信息
	public static string m_oauthInfo = string.Empty;

	//是否为新的临时账户
	public static bool isNewTempUser = false;

	//是否为新的游戏角色(ru区参考用)
	public static bool isNewGameUser = false;

    public static string server_last_login = "";

    public static bool TokeyOverdue { set; get; }

    public static bool Enable { get { return m_enable; } }

    public static SdkBase CurrentSdk { get { return _currentSdk; } }

    private static Dictionary<string, int> m_gameIdMappingPlatformDic = new Dictionary<string, int>();

    public static int PlatformForLogin
    {
        get 
        {
            if(Driver.isMobilePlatform)
            {
                return m_pid;
            }
            else
            {
                return m_platform_id;
            }
        }
    }

    public static int PlatformForSeparate
    {
        get
        {
            if (IsOverSea && m_gameIdMappingPlatformDic.ContainsKey(Lang))
            {
                return m_gameIdMappingPlatformDic[Lang];
            }
            else if(m_pid == 166 && m_gameIdMappingPlatformDic.ContainsKey(m_fngid))
            {
                return m_gameIdMappingPlatformDic[m_fngid];
            }
            else
            {
                if (Driver.isMobilePlatform)
                {
                    return m_pid;
                }
                else
                {
                    return m_platform_id;
                }
            }
        }
    }

    static void DebugLog(string s)
    {
    }

    static void DebugWarning(string s)
    {
    }

    static void DebugError(string s)
    {
    }

    public static bool IsIOSAccountLoginOther
    {
        get
        {
            return Driver.m_platform != EnumPlatform.ios && SdkManager.PlatformForLogin == 2;
        }
    }

    //转换平台游戏服ID
    public static int ConvertPlatformServerID()
    {
        Match macth = !string.IsNullOrEmpty(m_platform_server_id) ? Regex.Match(m_platform_server_id, @"(\d+)$") : null;
        if (macth != null && macth.Success)
        {
            return int.Parse(macth.Groups[1].Value);
        }
        return 0;
    }

    //转换游戏内服务器ID
    public static string ConvertGameServerID()
    {
        string serverId = m_serverId;
        Match macth = !string.IsNullOrEmpty(m_platform_server_id) ? Regex.Match(m_platform_server_id, @"^(\D+)\d+") : null;

        if (macth != null && macth.Success)
        {
            serverId = macth.Groups[1].Value + serverId;
        }
        return serverId;
    }

	public static bool IsSDKIOS{get { return m_ios; }}

    public static bool IsSDKWeb { get { return m_web; } }

    public static void Init()
    {
        DebugLog(m_enable ? "[SDK已启用]" : "[SDK已关闭]");

        SetLang();

        if (!m_enable)
            return;
        if(m_inited)
            return;
        m_inited = true;

        if (Global.Dic.ContainsKey("GameDefineSDKName"))
        {
            SdkName = Global.Dic.GetValue("GameDefineSDKName").ToString();
        }

        GameObject go = new GameObject("SdkManager");
        DontDestroyOnLoad(go);
        CreateSdk(go);
        _currentSdk.Init();
    }

    private static void SetLang()
    {
            Lang = "en";
    }

    public static string GetRecentLoginServer()
    {
        if (!m_enable)
            return "";
        return _currentSdk.GetRecentLoginServer();
    }

    public static void SetRecentLoginServer(string serverlistStr)
    {
        if (!m_enable)
            return;
        _currentSdk.SetRecentLoginServer(serverlistStr);
    }

    static void CreateSdk(GameObject go)
    {
        _factory = new SdkFactory();
        _currentSdk = _factory.CreateSdk(go, SdkName);
    }

    public static void InitGameIdMaping()
    {
        string gameIdMappingPlatformStr = ConfigMisc.GetValue("gameIdMappingPlatform");
        string[] strss =  gameIdMappingPlatformStr.Split(';');
        foreach(string str in strss)
        {
            string[] strs = str.Split('#');
            m_gameIdMappingPlatformDic.Add(strs[0], int.Parse(strs[1]));
        }

        m_gameIdMappingPlatformDic.Add("ru", 20001); m_gameIdMappingPlatformDic.Add("en", 20002); m_gameIdMappingPlatformDic.Add("kr", 20003); m_gameIdMappingPlatformDic.Add("hk", 20004);
    }

    public static bool InterNationalVersion()
    {
        return isAndroidEn || isAndroidRu || isIosEn || isIosRu || isAndroidHk || isIosHk;
    }

    public static void ValidateUploadPic(string url,Action<int> action)
    {
        if (!m_enable)
            return;
        _currentSdk.ValidateUploadPic(url, action);
    }

    public static void InitBugly(string channel, string version, string user)
    {
        BuglyAgent.ConfigDefault(channel, version, user, 10000L);

        if (Driver.m_platform == EnumPlatform.android)
            BuglyAgent.InitWithAppId(BUGLY_CLIENT_ID);

        Debug.Log(BuglyAgent.IsInitialized ? "[Bugly已启用]" : "[Bugly已关闭]");
        if (BuglyAgent.IsInitialized)
            BuglyAgent.EnableExceptionHandler();
    }

    public static bool IsSupportFunction(string functionName)
    {
        if (functionName == "GetShareData")
        {
            if (Global.appVersion == "2.7.7" || Global.appVersion == "2.7.8")
            {
                return false;
            }
            if (!Driver.isMobilePlatform)
                return true;
        }
        else if ((functionName == "showSpeaker2" || functionName == "showSpeaker") &&
            (Driver.m_platform == EnumPlatform.web || Driver.m_platform == EnumPlatform.ios))
            return true;
        return (_currentSdk is AndroidSdkBase) ? (_currentSdk as AndroidSdkBase).IsSupportFunction(functionName) : false;
    }

    // Pre-login event
    public static void BeforLogin()
    {
        if (!m_enable)
            return;
        _currentSdk.BeforLogin();
    }

    //登录
    public static void Login()
    {
        if (!m_enable)
            return;
        _currentSdk.Login();
    }

    // iOS Exchange code statistic.
    public static void ExchangeStatistic(string exchangeCode)
    {
        if (!m_enable)
            return;
        if (_currentSdk is IosSdkBase)
            (_currentSdk as IosSdkBase).ExchangeStatistic(exchangeCode);
    }


    //修改账户后登录
    public static void JmAccountSetting()
    {
        if (!m_enable)
            return;
        _currentSdk.JmAccountSetting();
    }

	//GM
	public static void JmOpenGM()
	{
		if (!m_enable)
			return;
		if (_currentSdk is AndroidSdkBase)
			(_currentSdk as AndroidSdkBase).JmOpenGM();
	}
    //充值
    public static void Pay(int code, int count = 1)
    {
        Logger.Log("准备请求充值：{0}，{1}", code, count);

        _paymentInfo.Clear();
        _paymentInfo.payCode = code;
        _paymentInfo.payCount = count;

        NetLayer.Send(new tos_player_recharge_switch() { item_id = code });
        _paymentInfo.paySessionId = NetLayer.proto_get_last_session();
    }

    public static PayMentInfo _paymentInfo = new PayMentInfo();

    static void Toc_player_recharge_switch(toc_player_recharge_switch proto)
    {
        if (proto.sid != _paymentInfo.paySessionId)
            return;

        if (proto.is_open)
        {
            TDRecharge item = ConfigManager.GetConfig<ConfigRecharge>().GetLine(_paymentInfo.payCode);
            if (item != null)
            {
                string productId = _paymentInfo.payCode.ToString();
                
                if (!m_enable)
                    return;

                _paymentInfo.productName = item.Name;
                _paymentInfo.productDesc = item.Name;
                _paymentInfo.price = item.PlatformCost.ToString();
                _paymentInfo.productCount = _paymentInfo.payCount.ToString();
                _paymentInfo.rate = 10;
                _paymentInfo.productId = productId;
                _paymentInfo.coinName = "Voucher";
                _paymentInfo.serverId = m_serverId;
                _paymentInfo.roleName = PlayerSystem.roleData.name;
                _paymentInfo.roleId = PlayerSystem.roleId.ToString();
                _paymentInfo.level = PlayerSystem.roleData.level.ToString();
                _paymentInfo.callbackInfo = proto.callback_info;
                _paymentInfo.CfgRecharge = item;
                _paymentInfo.Sku = item.GooglePlayId;

                DebugLog(string.Format("调用SDK充值接口：{0}，{1}", productId, _paymentInfo.payCount));

                _currentSdk.Pay(_paymentInfo);

                _paymentInfo.Clear();

            }
            else
            {
                UIManager.ShowTipPanel("Invalid top-up");
            }
        }
        else
        {
            UIManager.ShowTipPanel("Not available to top up");
        }
    }

    //弹出图片签名
    public static void SelectPic()
    {
        if (!m_enable)
            return;
        _currentSdk.SelectPic();
    }

    public static void UploadPic(string path)
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).UploadPic(path);
    }

    //剪裁图片
    public static void CropPic(string inputPath, string outputPath, int aspectW = 1, int aspectH = 1, int width = 0, int height = 0) {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).CropPic(inputPath, outputPath, aspectW, aspectH, width, height);
    }

    //弹出拍照
    public static void SelfiePic()
    {
        if (!m_enable)
            return;
        _currentSdk.SelfiePic();
    }

    //分享
    public static void GetShareInfo()
    {

		if (m_ios) {
			(_currentSdk as IosSdkBase).getIOSShareData (PlayerSystem.roleId.ToString (), PlayerSystem.roleData.name, m_serverName, PlayerSystem.roleData.level.ToString ());
			return;
		}

        if (IsSupportFunction("GetShareInfo"))
        {
            PlatformAPI.Call("GetShareCodeImg", new object[] { m_uid, PlayerSystem.roleId.ToString(), PlayerSystem.roleData.name, PlayerSystem.roleData.level.ToString(), m_serverId, m_serverName, ""});
        }
        else
        {
            TipsManager.GetInstance().ShowTips("Not supported in current version", default(Vector4), default(Vector2), 3, 1f);
        }
    }

    public static void ShareLink(string link)
    {
        if (IsSupportFunction("ShareLink")) {
            PlatformAPI.Call("ShareToFriend", new object[] { "Title", "Description", link, "icon_share.jpg", m_uid.ToString(), PlayerSystem.roleId.ToString(), PlayerSystem.roleData.name.ToString(), m_serverId, "game_home" });
        }
        else {
            TipsManager.GetInstance().ShowTips("Not supported in current version", default(Vector4), default(Vector2), 3, 1f);
        }
    }

    // For type
    // 0	微信好友
    // 1	朋友圈
    // 2	Facebook
    // 3	Line
    // 4	twitter
    // 5	Email
    public static void ShareLinkMulti(int type, string link, string iconUrl)
    {
        if (!m_enable)
            return;
        if (_currentSdk is IosSdkBase)
            (_currentSdk as IosSdkBase).appShareLinkMulti(type, "Title", "Description", link, iconUrl);
    }

    //SDK 退出对话框
    public static void ShowExitDialog()
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).ShowExitDialog();
    }

    //展示SDK浮标
    public static void ShowFloatBar()
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).ShowFloatBar();
    }

    //隐藏SDK浮标
    public static void HideFloatBar()
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).HideFloatBar();
    }

    //登出 一般用于切换账号
    public static void Logout()
    {
        if (!m_enable)
            return;
        _currentSdk.Logout();
    }

    // For iOS SDK Deleting all user data values.
    public static void DeleteTestData()
    {
        if (!m_enable)
            return;
        if (_currentSdk is IosSdkBase)
            (_currentSdk as IosSdkBase).DeleteTestData();
    }

    //用于退出登录的时候调用，清完值后应该调用swichLogin方法
    //之前退出登录的时候调用了logout方法，现在SDK提供了在退出游戏时调用的logout2方法，释放了SDK相关的一些资源
    //由于SDK内部注册的退出登录回调，导致logout2调用后进行账号切换报错，所以改为调用SwitchUser方法替换之前退出登录的处理方式
    public static void SwitchUser()
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).SwitchUser();
    }

    public static void ReleaseSDKAndExitApp()
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).ReleaseSDKAndExitApp();
    }
    
    public static void CheckUpdate()
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).CheckUpdate();
    }
    
    public static void InitSupportFuncCallBackUnity()
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).InitSupportFuncCallBackUnity();
    }

    // Speaker related
    public static void InitSpeaker(string config) {
        if (!m_enable)
            return;
        _currentSdk.InitSpeaker(config);
    }

    public static void ShowSpeaker(bool builtin_ui = false, string url = null) {
        if (!m_enable)
            return;
        _currentSdk.ShowSpeaker(builtin_ui, url);
    }

    public static void CloseSpeaker(bool keep_recog = false) {
        if (!m_enable)
            return;
        _currentSdk.CloseSpeaker(keep_recog);
    }

    public static void PlaySpeech(byte[] data) {
        if (!m_enable)
            return;
        _currentSdk.PlaySpeech(data);
    }

	public static void StopSpeech(){
		if (!m_enable)
			return;
		_currentSdk.StopSpeech();
	}

    public static void GetShareData(string type, string info = null)
    {
        if (!m_enable)
            return;
        _currentSdk.GetShareData(type, info);
    }

    public static void ShowPopPage()
    {
        if (!m_enable)
            return;
        _currentSdk.ShowPopPage();
    }

    //国内平台的论坛社区
    public static void IsSupportShowPopPage()
    {
        if (!m_enable)
            return;
        if (Driver.m_platform == EnumPlatform.android && !IsOverSea)
        {
            Debug.Log("PlatformAPI.Call. isSupportShowPopPage");
            PlatformAPI.Call("isSupportShowPopPage", new object[] { });
        }
    }

    public static void CheckAccount()
    {
        if (!m_enable)
            return;
        appNSLog("CheckAccount");
        if (_currentSdk is IosSdkBase)
        {
            (_currentSdk as IosSdkBase).appCheckTmpAccount();
        }
    }

    public static void ShowChuShouTV()
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).ShowChuShouTV();
    }

    public static void IsSupportChuShouTV()
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).IsSupportChuShouTV();
    }
	//IOS分享登录入口
	public static void IOSShareLogin()
	{
		if (!m_enable)
			return;
		if (_currentSdk is IosSdkBase)
			(_currentSdk as IosSdkBase).IOSShareLogin();
	}
    //保存文件到本地相册
    public static void SaveFileToPhotoLib(string url)
    {
        if (!m_enable)
            return;
        _currentSdk.SaveFileToPhotoLib(url);
    }

    public static bool isIosRu { get { return Lang == "ru" && m_ios; } }   
    public static bool isIosEn { get { return Lang == "en" && m_ios; } }
    public static bool isIosHk { get { return Lang == "hk" && m_ios; } }
    public static bool isAndroidRu { get { return Lang == "ru" && m_android; } }
    public static bool isAndroidEn { get { return Lang == "en" && m_android; } }
    public static bool isAndroidKr { get { return Lang == "kr" && m_android; } }
    public static bool isAndroidHk { get { return Lang == "hk" && m_android; } }
    public static bool isIosKr { get { return Lang == "kr" && m_ios; } }
    public static bool isHk { get { return Lang == "hk"; } }
    public static bool isEn { get { return Lang == "en"; } }
    public static bool HaiwaiJmEnabled { get { return Lang != "zh"; } }

    public static void CopyToClipBoard(string value)
    {
        if (!m_enable)
            return;
        _currentSdk.CopyToClipBoard(value);
    }

    
    public static void SetOauthInfo(string oauthInfo)
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).SetOauthInfo(oauthInfo);
    }

    public static void LocalPush()
    {
        if (!m_enable)
            return;
        if (_currentSdk is AndroidSdkBase)
            (_currentSdk as AndroidSdkBase).LocalPush();
    }

    // sns
    public static void openCustomerServices(){
		if (m_enable)
			_currentSdk.openCustomerServices (m_serverId, PlayerSystem.roleId.ToString ());
	}
    public static void LogLoginFinish(string userId)
    {
        if (!m_enable)
            return;
        _currentSdk.LogLoginFinish(userId);
    }

    public static void LogSelectServer(string roleLevel, string userName, string serverId)
    {
        if (m_pid == 166)
        {
            GameObject go = Driver.singleton.gameObject;
            QuaromexSdk quaromex = go.GetComponent<QuaromexSdk>();
            if (quaromex == null)
            {
                quaromex = go.AddComponent<QuaromexSdk>();
            }
            quaromex.initAppLovin(userName);
        }

        if (!m_enable)
            return;
        _currentSdk.LogSelectServer(roleLevel, userName, serverId);
    }

    public static void LogCreateRole(string roleId, string roleName, string serverId, string serverName)
    {
        if (!m_enable)
            return;
        _currentSdk.LogCreateRole(roleId, roleName, serverId, serverName);
    }

    public static void LogEnterGame(string roleId, string roleName, string roleLevel, string serverId, string serverName)
    {
        if (!m_enable)
            return;
        _currentSdk.LogEnterGame(roleId, roleName, roleLevel, serverId, serverName);
    }

    //tp2
    public static void TP2OnUserLogin(int accountType, int worldId, string openId, string roleId) {
        if (_currentSdk is AndroidSdkBase) {
            AndroidSdkBase android = _currentSdk as AndroidSdkBase;
            if (!android.IsSupportFunction("TP2OnUserLogin"))
                return;
            android.TP2OnUserLogin(accountType, worldId, openId, roleId);
        }
    }

    public static void TP2SDKSetPopupOptions(int options) {
        if (_currentSdk is AndroidSdkBase) {
            AndroidSdkBase android = _currentSdk as AndroidSdkBase;
            if (!android.IsSupportFunction("TP2OnUserLogin"))
                return;
            android.TP2SDKSetPopupOptions(options);
        }
    }

    //sns

    public static void LogRoleLevel(string roleLevel, string serverId)
    {
        if (!m_enable)
            return;
        _currentSdk.LogRoleLevel(roleLevel, serverId);
    }

    public static void WeixinShare(string type, string imagePath)
    {
        if (!m_enable)
            return;
        DebugLog("WeixinShare--");
        if (type != null)
            _currentSdk.WeixinShare(type, imagePath);

    }

    public static void SaveCapture(string imagePath)
    {
        if (!m_enable)
            return;
        DebugLog("SaveCapture--");
        TipsManager.GetInstance().ShowTips("Already saved to photo album", default(Vector4), default(Vector2), 3, 1f);
        _currentSdk.SaveCapture(imagePath);
    }

    public static void MultipleShare(string type, string imagePath)
    {
        if (!m_enable)
            return;
        _currentSdk.MultipleShare(type, imagePath);
    }

    public static void ShowStorePraiseGo() 
    {
        if (!m_enable)
            return;
        _currentSdk.ShowStorePraise();

    }

    public static void LoadEndBeforeLoginLog() {
        if (!m_enable)
            return;
        _currentSdk.LoadFinishBeforeLoginLog();
    }

    public static void ClickEnterGameLog() {
        if (!m_enable)
            return;
        _currentSdk.ClickEnterGameLog();
    }

    public static void RoleLoginlog(string name) {
        if (!m_enable)
            return;
        _currentSdk.RoleLoginLog(name);
    }

    public static void ShowAssistant()
     {
        if (!m_enable)
            return;
        _currentSdk.ShowAssistant(m_serverId);
    }

    public static void JoinVkOrFaceBook() {
        if (!m_enable)
            return;
        _currentSdk.JoinVkOrFacebook();
    }

    public static void JoinVKcentre()
    {
        if (!m_enable)
            return;
        _currentSdk.JoinVkCenter();
    }

	public static void ShareToVkOrFB(string url, string title, string image,string desc ){
		if (!m_enable)
			return;
		_currentSdk.ShareVkOrFacebook (url, title, image, desc);
	}

    /// <summary>
    /// 分享到VK、Facebook(Net)
    /// </summary>
	public static void ShareToVkOrFBNet(string url ,string title, string image, string desc ){
		if (!m_enable)
			return;
		_currentSdk.ShareVkOrFacebookNet(url, title, image, desc );
	}

    public static void ShareToVkOrFBbattle(string url, string title, string image, string desc)
    {
        if (!m_enable)
            return;
        _currentSdk.ShareVkOrFacebookBattle(url, title, image, desc);
    }

	public static void BindAccount(){
		if (!m_enable)
			return;
		_currentSdk.BindTmpAccount ();
	}

	public static void InviteFriend(int friendid){
		if (!m_enable)
			return;
		_currentSdk.inviteToVK (friendid);
	}
    public static void InviteFriend(string friendidStr)
    {
        if (!m_enable)
            return;
        _currentSdk.inviteToVK(friendidStr);
    }
	public static void GetFriendList(){
		if (!m_enable)
			return;
		_currentSdk.InviteFriendVkOrFacebook ();
	}
	//Facebook
	public static void HallOpenFacebook(){
		if (!m_enable)
			return;
		_currentSdk.OpenFacebook ();
	}

	//海外模式是否跳主页
	public static bool isGoComment(){
		if (!m_enable)
			return false;
		return _currentSdk.isGoToComment ();
	}

    public static void SdkPaySuccess(string msg) {
        if (!m_enable)
            return;
        if (_currentSdk is IosSdkBase)
            (_currentSdk as IosSdkBase).SdkPaySuccess(msg);
    }

	//平台ID
    public static int m_pid = 109;

    //android sdkid
    public static bool m_android = true;

    //ios
    public static bool m_ios = false;

	//web
    private static bool m_web = false;

    //游戏名称
    public static string gameName;

    //游戏服务器时间
    public static int time;

    //游戏cm 调用cm接口用
    public static int cm;

    //游戏防沉迷 调用用户中心防沉迷接口用
    public static string flag;

    //游戏服的网关服地址（8062端口的地址）
    public static string gameUrl = "http://web.portal.example/game/";

    //游戏服的统一请求服地址（配置传的地址）
    public static string gamePayUrl = "http://sdk.portal.example/pc/api/pay.php";

    //游戏服的CM服地址（8062端口的地址）
    public static string gameCMUrl = "http://web.portal.example/api/reg/fcm_api.php";

	public static string apiValidateUploadPicUrl = "http://api.portal.example/service/upload/check";


    //父渠道
    public static int m_fnpidraw = 0;
    //游戏ID
    public static string m_fngid = "";
    //渠道号
    public static int m_fnChannelId = 0;
    //渠道名称
    public static string fn_channelName = "";
    //运行商
    public static string m_cid = "";
    //中心域标识
    public static string m_oid = "";
    //应用id
    public static string m_aid = "";

    public static string m_fnppid = "";

	//user login sdktoken
	public static string m_oauthToken = "";

    public static string payCallback = null;
    public static TDRecharge payInfo = null;

    //登录服务器来源(是不是从WEB进入的 用于区分登录服的数据上报)
	public static int m_logFrom = -1;

	//个推id
    public static string m_getClientId = "";
    public static string m_getDeviceToken = "";
	public static string m_getuiClientId = "";

	//android 回调添加字段
	public static string m_ext = "";
    //是否检查账户绑定
    public static bool m_isCheckBind = false;

    // Android代码有使用，为了解释器通过故留下声明文字后有空格
    public static bool IsSdkLoginSuccess()
    {
        if (!m_enable)
            return true;
        return !string.IsNullOrEmpty(m_ext);
    }


    // Android代码有使用，为了解释器通过故留下声明文字后有空格
    public static void ClearLoginInfo()
    {
        if (!m_enable)
            return;
        m_userName = "";
        m_uid = "";
		m_ext = "";
    }

    public static string GetContent(ConfigShareTipsLine config, float kda)
    {
        if (SdkManager.isHk)
        {
            if (config.ParamNum == 1)
            {
                return string.Format(config.Content, PlayerSystem.roleId);
            }
            else if (config.ParamNum == 2)
            {
                return string.Format(config.Content, kda.ToString("F1"), PlayerSystem.roleId);
            }
        }
        return config.Content;
    }

    public static void LogCallBack(string condition, string stackTrace, LogType type)
    {
    }

    public static void appNSLog(string msg)
    {
    }
}
