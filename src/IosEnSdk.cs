using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Linq;
using System.Runtime.InteropServices;

/// <summary>
/// ios 英语区SDK
/// </summary>
class IosEnSdk : IosSdkBase
{
    static readonly string appkey = "YOUR_APP_KEY";//ios
    static readonly string appSecret = "YOUR_APP_SECRET";//ios
    static readonly string channelId = "10";
    static readonly string title = "5-Star Rating";
    static readonly string alertMsg = "Enjoy our game? Why not give us a 5-Star rating! It means a lot to us!";
    static readonly string okLab = "1";
    static readonly string cancelLab = "1";
    static readonly string otherLab = "1";
    static readonly int openAssistantLevel = 8;
    [DllImport("__Internal")]
    private static extern void OCappPayEn(string productId, string callbackInfo);//调用IOS端的支付
    [DllImport("__Internal")]
    private static extern void OCenCreateRoleLogWithRoleName(string roleName);
    [DllImport("__Internal")]
    private static extern void OCappOpenCustomerService(string serverId, string roleId);
    [DllImport("__Internal")]
    private static extern void OCenRoleCreateRolePage(string roleName);
    [DllImport("__Internal")]
    private static extern void OCappInviteFriendVkOrFacebook();
    [DllImport("__Internal")]
    private static extern void OCappLoadStartBeforeLoginLog();
    [DllImport("__Internal")]
    private static extern void OCappLoadFinishBeforeLoginLog();
    [DllImport("__Internal")]
    private static extern void OCappBeforeLoginLog();
    [DllImport("__Internal")]
    private static extern void OCappClickEnterGameLog();
    [DllImport("__Internal")]
    private static extern void OCappRoleLoginLog();
    [DllImport("__Internal")]
    private static extern void OCappShowAssistant();
    [DllImport("__Internal")]
    private static extern void OCappSwitchSdkAccount();
    [DllImport("__Internal")]
    private static extern void OCappJoinVkOrFacebook();
    [DllImport("__Internal")]
    private static extern void OCappLogoutSdkAccount();
    [DllImport("__Internal")]
    private static extern void OCappLogEnterGameSuccess(
    string roleId,
    string roleName,
    string roleLevel,
    string serverId,
    string serverName
    );
    [DllImport("__Internal")]
    private static extern void OCappShareVkOrFacebook(
     string url,
     string title,
     string image,
     string desc
    );

    [DllImport("__Internal")]
    private static extern void OCappShareVkOrFacebookNet(
    string url,
    string title,
    string image,
    string desc
    );

    [DllImport("__Internal")]
    private static extern void OCappBindTmpAccount();
    [DllImport("__Internal")]
    private static extern void OCappJoinVkCenter();
    [DllImport("__Internal")]
    private static extern void OCappInviteToVK(
    string friendId,
    string title,
    string content
    );

    [DllImport("__Internal")]
    private static extern void OCappShowStorePraise();
    //获取好友
    [DllImport("__Internal")]
    private static extern void OCappGetFbFriendsWithAppInstall();

    public override void Init()
    {
        init4399SDK(appkey, appSecret, channelId, gameObject.name);//初始化sdk
        appOpenLog(appkey, appSecret);//打开SDK激活日志
        appLoadStartBeforeLoginLog();
    }

    protected override void InitSdkParam()
    {
#if UNITY_IPHONE
        m_showMcLvl = 1;
        m_showAssistantLvl = 3;
#else
        m_showMcLvl = 3;
        m_showAssistantLvl = 10;
#endif
    }

    public override void LoadFinishBeforeLoginLog()
    {
        appLoadFinishBeforeLoginLog();
        appBeforeLoginLog();
    }

    public override void ClickEnterGameLog()
    {
        appClickEnterGameLog();
    }

    public override void RoleLoginLog(string name)
    {
        appRoleLoginLog();
    }

    public override void ShowAssistant(string serverId)
    {
        appShowAssistant();
    }

    public override void LogEnterGame(
        string roleId,
        string roleName,
        string roleLevel,
        string serverId,
        string serverName
        )
    {
        appLogEnterGameSuccess(roleId, roleName, roleLevel, serverId, serverName);
    }

    public override void Pay(PayMentInfo info)
    {
        string produceFullID = ExtendFuncHelper.GetValue<string, object>(Global.Dic, "GameDefineIdentifer", null) + "." + info.CfgRecharge.AppStoreId;
        Debug.Log("PayEn PayId:" + info.CfgRecharge.AppStoreId);
        Debug.Log("SdkManager.SdkName:" + SdkManager.SdkName);
        Debug.Log("PayEn PayId:" + info.CfgRecharge.AppStoreId);
        appPayEn(info.CfgRecharge.AppStoreId, info.callbackInfo);
        UIManager.ShowMask("Topping up...Please wait.");
    }

    public override void Logout()
    {
        appLogOut();
    }
    
    public override void switchSdkAccount()
    {
        appSwitchSdkAccount();
    }

    /// <summary>
    /// 打开客服中心网页
    /// </summary>
    public override void openCustomerServices(string serverId, string roleId)
    {
#if UNITY_IPHONE
        appOpenCustomerService(SdkManager.m_serverId, Game.PlayerProxy.playerId.ToString());
#endif
    }

    public override void JoinVkOrFacebook()
    {
        appJoinVkOrFacebook();
    }

    public override void InviteFriendVkOrFacebook()
    {
        SdkManager.appNSLog("InviteFriendVkOrFacebook");
        base.InviteFriendVkOrFacebook();
        appInviteFriendVkOrFacebook();
        TipManager.Instance().ShowTip("Friend List");

    }
    #region 通过好友ID@他好友
    public override void inviteToVK(string friendId)
    {
        base.inviteToVK(friendId);
        string title = "";
        string content = "I found a great FPS game!Join me!";
        appInviteToVK(friendId, title, content);
    }
    #endregion

    public override void ShowStorePraise()
    {
#if UNITY_IPHONE
        appNSLog("ShowStorePraise()");
        appShowStorePraise();
#elif UNITY_ANDROID
#endif
    }
    public override void OpenFacebook()
    {
        appJoinVkOrFacebook();
    }
    //获取Facebook好友中安装安装游戏的好友
    public static void GetFbFriendsWithAppInstaller()
    {

        appGetFbFriendsWithAppInstall();
    }
    #region 客户端回调
    /// <summary>
    /// 登陆回调 
    /// </summary>
    /// <param name="param"></param>
    public void IOS_pellador_Login_En(string param)
    {
        DebugLog("IOS_pellador_Login");

        CDict result = CJsonHelper.Load(param) as CDict;

        SdkManager.m_userName = result.Str("username", "");

        SdkManager.m_uid = result.Str("suid", "");
        SdkManager.m_ext = result.Str("suidSignStr", "");
        SdkManager.timestamp = result.Int("timestamp", 0);

        SdkManager.isNewGameUser = result.Int("is_new_game_user") == 1;//是否新用户
        SdkManager.m_pid = 2;
        SdkManager.m_platform_id = 2;
        SdkManager.appNSLog("IOSengineCallBack");

        SdkManager.server_last_login = result.Str("server_last_login", "");

        UIManager.HideMask();

#if UNITY_IPHONE
        if (SdkManager.TokeyOverdue)
        {
            SdkManager.TokeyOverdue = false;
            GameDispatcher.Dispatch("login_verify");
        }
#endif
        GameDispatcher.Dispatch("login_platform_complete");

    }
    public void IOS_pellador_PurchaseFailedEn(string param)
    {
        UIManager.HideMask();
        TipManager.Instance().ShowTip(param);
    }
    
    /// <summary>
    /// 充值回调 
    /// </summary>
    /// <param name="msg"></param>
    public void SdkPaySuccessEn(string msg)
    {
        UIManager.HideMask();
        TipManager.Instance().ShowTip("Top-up successful!");
        Game.PlayerProxy.RequestRechargeInfo();
        UIManager.HideMask();

        int payID = 0;
        string[] strs = msg.Split('|');
        if (strs.Length > 0 && int.TryParse(strs[0], out payID))
        {
            TDRecharge r = payID > 0 ? ConfigManager.GetConfig<ConfigRecharge>().GetLine(payID) : null;
            if (r != null)
            {
                if (r.Associator > 0)
                {
                    UIManager.PopPanel<PanelMemberEffect>(new object[] { r.Associator }, true, null);
                }
                SdkManager.payCallback = null;
                TipManager.Instance().ShowTip("You have received " + r.Name);
            }
        }
    }
    /// <summary>
    /// 评论回调 
    /// </summary>
    /// <param name="param"></param>
    public void IOS_pellador_SdkCommentEn(string param)
    {
    }
    public override bool isGoToComment()
    {
        bool ret = GlobalConfig.serverValue.fiveStarComment_open && GlobalConfig.clientValue.isThisVersionEn && !GlobalConfig.clientValue.isCommentEn;
        return ret;
    }
    /// <summary>
    /// 获取好友列表 Facebook
    /// </summary>
    /// <param name="msg"></param>
    public void IOS_pellador_FBFriendList(string msg)
    {
        TipManager.Instance().ShowTip("Successfully invited");
        string[] frientInfo = msg.Split(new string[] { "#" }, System.StringSplitOptions.None);
        List<SDKFriendData> friendInfos = new List<SDKFriendData>();
        for (int i = 0; i < frientInfo.Length - 1; i++)
        {
            CDict friendJsonData = null;
            if (frientInfo[i] != "")
            {
                friendJsonData = CJsonHelper.Load(frientInfo[i]) as CDict;
            }
            if (friendJsonData != null)
            {
                SDKFriendData friendData = new SDKFriendData();
                friendData.headicon = friendJsonData.Str("imageURL", "");
                friendData.name = friendJsonData.Str("name", "");
                friendData.friendIdStr = friendJsonData.Str("id", "");
                friendInfos.Add(friendData);
            }
        }
        UIManager.PopPanel<PanelInviteSDKFriend>(friendInfos.ToArray(), true, null);
    }
    /// <summary>
    /// 邀请好友结果 Facebook
    /// </summary>
    /// <param name="param"></param>
    public void IOS_pellador_FBInviteCallback(string param)
    {
        SdkManager.appNSLog("IOS_pellador_FBInviteCallback");
        if (param == "")
        {
            TipManager.Instance().ShowTip("Invitation error");
        }
        else if (param == "not_except")
        {
            TipManager.Instance().ShowTip("Failed invited");
        }
        else if (param == "except")
        {
            TipManager.Instance().ShowTip("Successfully invited");
            if (PanelInviteSDKFriend.m_friendName.Length > 0)
            {
                NetManager.Send(new tos_player_social_invite_friends()
                {
                    platform = "fb",
                    ids = PanelInviteSDKFriend.m_friendName
                });
            }
        }
    }
    /// <summary>
    /// 获取好友列表 Facebook 安装游戏的好友
    /// </summary>
    /// <param name="msg"></param>
    public void IOS_pellador_FBFriendListInstall(string msg)
    {
        SdkManager.appNSLog("IOS_pellador_FBFriendListInstall success");
        string[] frientInfo = msg.Split(new string[] { "#" }, System.StringSplitOptions.None);

#if UNITY_ANDROID
        List<SDKFriendData> friendInfos = new List<SDKFriendData>();
#endif
        for (int i = 0; i < frientInfo.Length - 1; i++)
        {
            CDict friendJsonData = null;

            if (frientInfo[i] != "")
            {
                friendJsonData = CJsonHelper.Load(frientInfo[i]) as CDict;
            }
            if (friendJsonData != null && !m_sdkFriendDataDic.ContainsKey(friendJsonData.Str("user_id", "")))
            {
                SDKFriendData friendData = new SDKFriendData();
                friendData.headicon = friendJsonData.Str("imageURL", "");
                friendData.name = friendJsonData.Str("fb_name", "");
                friendData.friendIdStr = friendJsonData.Str("id", "");
                friendData.friendSuid = friendJsonData.Str("user_id", "");
                friendData.hasInvite = false;
                m_sdkFriendDataDic.Add(friendJsonData.Str("user_id", ""), friendData);
#if UNITY_ANDROID
                friendInfos.Add(friendData);
#endif
            }
        }
#if UNITY_ANDROID
        UIManager.PopPanel<PanelInviteSDKFriend>(friendInfos.ToArray(), true, null);
#elif UNITY_IPHONE
        NetManager.Send(new tos_player_social_friends_info()
        {
            plat_uids = m_sdkFriendDataDic.Keys.ToArray()
        });
#endif
    }
    #endregion

    public void IOS_BindAccount_En(string param)
    {
        SdkManager.appNSLog("IOS_BindAccount_EN");
        CDict result = CJsonHelper.Load(param) as CDict;
        string bindUserName = result.Str("username", "");
        SdkManager.appNSLog("bindUserName:" + result.Str("username", ""));
        NetManager.Send(new tos_player_bind_account()
        {
            account = bindUserName
        });
    }

    /// <summary>
    /// 分享成功给服务器发送行为
    /// </summary>
    /// <param name="message"></param>
    public void IOS_pellador_SdkFBShare(string message)
    {
        NetManager.Send(new tos_player_social_action()
        {
            action = 2
        });
        TipManager.Instance().ShowTip("Shared");
    }
    public override void LogSelectServer(string roleLevel, string userName, string serverId)
    {
        ChoseServerLog(serverId);
    }

    public override void LogCreateRole(string roleId, string roleName, string serverId, string serverName)
    {
        enCreateRoleLogWithRoleName(roleName);
        enRoleCreateRolePage(roleName);
    }

    /// <summary>
    /// 5星好评分享链接
    /// </summary>
    /// <param name="shareLine"></param>
    public void Share(ConfigShareTipsLine shareLine, float kda)
    {
        string desc = "";
        string title = shareLine.FbShare;
        switch (shareLine.ShareType)
        {
            case "pvp":
                break;
            case "share":
                break;
            case "god":
                break;
        }
        int index = desc.IndexOf("My invitation code");
        if (index != -1)
        {
            desc = desc.Substring(0, index);
        }
        StringBuilder builder = new StringBuilder(shareLine.Url);
        builder.Append("&desc=");
        builder.Append(WWW.EscapeURL(desc));
        builder.Append("&invite_code=");
        builder.Append(Game.PlayerProxy.playerId);
        builder.Append("&role_name=");
        builder.Append(WWW.EscapeURL(Game.PlayerProxy.roleData.name));
        builder.Append("&server=");
        builder.Append(WWW.EscapeURL(SdkManager.m_serverName));
        builder.Append("&share_type=");
        builder.Append(title);
    }

    public override void LogRoleLevel(string roleLevel, string serverId)
    {
        roleLevelLogWithRoleLevel(roleLevel);

    }

    public override void JoinVkCenter()
    {
        appJoinVkCenter();
    }

    public override void ShareVkOrFacebook(string url, string title, string image, string desc)
    {
        appShareVkOrFacebook(url, title, image, desc);
    }

    public override void ShareVkOrFacebookNet(string url, string title, string image, string desc)
    {
        appShareVkOrFacebookNet(url, title, image, desc);
    }

    public override void ShareVkOrFacebookBattle(string url, string title, string image, string desc)
    {
        SdkManager.appNSLog("ShareVkOrFacebookBattle");
        appShareVkOrFacebook(url, title, image, desc);
    }

    public override void BindTmpAccount()
    {
        SdkManager.appNSLog("BindTmpAccount");
        appBindTmpAccount();
    }

    public static void LogoutSdkAccount()
    {
        appLogoutSdkAccount();
    }

    #region c接口
    private static void init4399SDK(string theAppKey, string appSecret, string chanelID, string reciever)
    {
    }
    private static void appOpenLog(string theAppKey, string appSecret)
    {
    }
    private static void appBeforeLoginLog()
    {
    }
    private static void appLogin()
    {
    }
    private static void appLogOut()
    {
    }
    private static void appLoadStartBeforeLoginLog()
    {
    }
    private static void appLoadFinishBeforeLoginLog()
    {
    }
    private static void appClickEnterGameLog()
    {
    }
    private static void appRoleLoginLog()
    {
    }
    private static void appShowAssistant()
    {
    }
    private static void appLogEnterGameSuccess(
    string roleId,
    string roleName,
    string roleLevel,
    string serverId,
    string serverName
    )
    {
    }
    private static void appOpenCustomerService(string serverId, string roleId)
    {
    }
    private static void appJoinVkOrFacebook()
    {
    }
    private static void appInviteFriendVkOrFacebook()
    {
    }
    private static void ChoseServerLog(string serverId)
    {
    }
    private static void enCreateRoleLogWithRoleName(string roleName)
    {
    }
    private static void enRoleCreateRolePage(string roleName)
    {
    }
    private static void roleLevelLogWithRoleLevel(string roleLevel)
    {
    }
    private static void appJoinVkCenter()
    {
    }
    private static void appShareVkOrFacebook(
    string url,
    string title,
    string image,
    string desc
    )
    {
    }
    private static void appReset()//"重置"
    {
    }

    private static void appShareVkOrFacebookNet(
    string url,
    string title,
    string image,
    string desc
    )
    {
    }

    //游客绑定
    private static void appBindTmpAccount()
    {
    }

    private static void appInviteToVK(
    string friendId,
    string title,
    string content
    )
    {
    }

    private static void appPayEn(
       
        string productId, 
    string callbackInfo)
    {
    }

    public static void appNSLog(string msg)
    {
    }

    //切换SDK账号
    static void appSwitchSdkAccount()
    {
    }

    static void appLogoutSdkAccount()
    {
    }

    static void appShowStorePraise()
    {
    }
    //获取Facebook好友中安装安装游戏的好友
    public static void appGetFbFriendsWithAppInstall()
    {
    }

    #endregion
}
