using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Linq;

/// <summary>
/// ios港台区SDK
/// </summary>
class IosHkSdk : IosSdkBase
{
    static readonly string appkey = "YOUR_APP_KEY";//ios
    static readonly string appSecret = "YOUR_APP_SECRET";//ios
    static readonly string channelId = "10";
    static readonly string title = "Rate us with 5 stars";
    static readonly string alertMsg = "Thanks for your continued support. If you like our game, please rate us with 5 stars.";
    static readonly string okLab = "1";
    static readonly string cancelLab = "1";
    static readonly string otherLab = "1";
    static readonly int openAssistantLevel = 8;

    public override void Init()
    {
        init4399SDK(appkey, appSecret, channelId, gameObject.name);//初始化sdk
        appOpenLog(appkey, appSecret);//打开SDK激活日志
        appLoadStartBeforeLoginLog();
    }

    protected override void InitSdkParam()
    {
#if UNITY_IPHONE
        m_showMcLvl = 10;
        m_showAssistantLvl = 10;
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
        appOpenAssistant();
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
        Debug.Log("PayHk PayId:" + info.CfgRecharge.AppStoreId);
        Debug.Log("SdkManager.SdkName:" + SdkManager.SdkName);
        Debug.Log("PayHk PayId:" + info.CfgRecharge.AppStoreId);
        appPayHk(info.CfgRecharge.AppStoreId, info.callbackInfo);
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
    }

    public override void OpenFacebook()
    {
        base.OpenFacebook();
    }
    #region 客户端回调
    /// <summary>
    /// 登陆回调 
    /// </summary>
    /// <param name="param"></param>
    public void IOS_pellador_Login_Hk(string param)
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

        if (SdkManager.TokeyOverdue)
        {
            SdkManager.TokeyOverdue = false;
            GameDispatcher.Dispatch("login_verify");
        }
        GameDispatcher.Dispatch("login_platform_complete");
    }
    public void IOS_pellador_PurchaseFailedHk(string param)
    {
        UIManager.HideMask();
        TipManager.Instance().ShowTip(param);
    }
    /// <summary>
    /// 充值回调 
    /// </summary>
    /// <param name="msg"></param> 
    public void SdkPaySuccessHk(string msg)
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
    public void IOS_pellador_SdkCommentHk(string param)
    {
    }

    public override bool isGoToComment()
    {
        return false;
    }
    /// <summary>
    /// 获取好友列表 Facebook
    /// </summary>
    /// <param name="msg"></param>
    public void IOS_pellador_FBFriendList(string msg)
    {
        TipManager.Instance().ShowTip("Successfully invited");
        UnityEngine.Debug.Log("ffffffuxck:::" + msg);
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
    #endregion
    public void IOS_BindAccount_HK(string param)
    {
        SdkManager.appNSLog("IOS_BindAccount_HK");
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
        hkCreateRoleLogWithRoleName(roleName);
        hkRoleCreateRolePage(roleName);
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
        if (Game.PlayerProxy.roleData.level >= ShowAssistantLevel)
        {
            appOpenAssistant();
        }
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
    private static void appOpenAssistant()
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
    private static void hkCreateRoleLogWithRoleName(string roleName)
    {
    }
    private static void hkRoleCreateRolePage(string roleName)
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
    private static void appReset()//"重置"
    {
    }

    private static void appPayHk(
       
        string productId, 
    string callbackInfo)
    {
    }

    //切换SDK账号
    static void appSwitchSdkAccount()
    {
    }
    static void appLogoutSdkAccount()
    {
    }
    private static void appStarComment(
    String title,
    String alertMsg,
    String okLab,
    String cancelLab,
    String otherLab,
    String address
    )
    {
    }
    #endregion
}
