/*
 * Connects the game to a native iOS SDK through functions linked into the player with
 * DllImport("__Internal"). The overrides forward login, logout, payment, account switching,
 * sharing, invites and analytics events such as server choice, role creation and level-up to those
 * functions, often passing fewer values than they receive. Init gives the native side this
 * GameObject's name as the receiver. The public single-string methods process SDK results such as
 * login data, purchase failure or success, and share, rating and friend-list notices.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DockingModule;

class IosRuSdk : IosSdkBase
{
#region ios分享
     //iOS 4399的key
    const string appkey = "YOUR_APP_KEY";
    const string appSecret = "YOUR_APP_SECRET";
    const string channelId = "10";
    
    const string title = " ";
    const string alertMsg = " ";
    const string okLab = "1";
    const string cancelLab = "1";
    const string otherLab = "1";
#endregion
    /// <summary>
    /// __Internal binds to native code statically linked into the iOS player rather than to a
    /// separate library.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void init4399SDK(string theAppKey, string appSecret, string chanelID, string reciever);
    [DllImport("__Internal")]
    private static extern void appOpenLog(string theAppKey, string appSecret);
    [DllImport("__Internal")]
    private static extern void appLogin();
    [DllImport("__Internal")]
    private static extern void appLogOut();
    [DllImport("__Internal")]
    private static extern void appLoadStartBeforeLoginLog();
    [DllImport("__Internal")]
    private static extern void appLoadFinishBeforeLoginLog();
    [DllImport("__Internal")]
    private static extern void appClickEnterGameLog();
    [DllImport("__Internal")]
    private static extern void appRoleLoginLog();
    [DllImport("__Internal")]
    private static extern void appLogEnterGameSuccess(string roleId, string roleName, string roleLevel, string serverId, string serverName);
    [DllImport("__Internal")]
    private static extern void appOpenCustomerService(string serverId, string roleId);
    [DllImport("__Internal")]
    private static extern void appJoinVkOrFacebook();
    [DllImport("__Internal")]
    private static extern void appInviteFriendVkOrFacebook();
    [DllImport("__Internal")]
    private static extern void ChoseServerLog(string serverId);
    [DllImport("__Internal")]
    private static extern void ruCreateRoleLogWithRoleName(string roleName);
    [DllImport("__Internal")]
    private static extern void ruRoleCreateRolePage(string roleName);
    [DllImport("__Internal")]
    private static extern void roleLevelLogWithRoleLevel(string roleLevel);
    [DllImport("__Internal")]
    private static extern void appJoinVkCenter();
    [DllImport("__Internal")]
    private static extern void appShareVkOrFacebook(string url, string title, string image, string desc);
    [DllImport("__Internal")]
    private static extern void appInviteToVK(string friendId);
    [DllImport("__Internal")]
    private static extern void appReset();
    [DllImport("__Internal")]
    private static extern void appPayRu(string productId, string callbackInfo);//ru
    [DllImport("__Internal")]
    private static extern void appSwitchSdkAccount();

    
    [DllImport("__Internal")]
    private static extern void appStarComment(string title, string alertMsg, string okLab, string cancelLab, string otherLab, string address);

    public override void Init()
    {
        // The SDK is initialized before the open and load-start logs are sent. The GameObject name
        // goes as the receiver argument.
        init4399SDK(appkey, appSecret, channelId, gameObject.name);
        appOpenLog(appkey, appSecret);
        appLoadStartBeforeLoginLog();
    }
    public override void LoadFinishBeforeLoginLog()
    {
        appLoadFinishBeforeLoginLog();
    }

    public override void ClickEnterGameLog()
    {
        appClickEnterGameLog();
    }
    public override void RoleLoginLog(string name)
    {
        // The role name argument is not passed on.
        appRoleLoginLog();
    }
    public override void ShowAssistant(string serverId)
    {
    }
    public override void LogEnterGame(string roleId, string roleName, string roleLevel, string serverId, string serverName)
    {
        appLogEnterGameSuccess(roleId, roleName, roleLevel, serverId, serverName);
    }


    public override void Pay(PayMentInfo info)
    {

        string payid = ExtendFuncHelper.GetValue<string, object>(Global.Dic, "GameDefineIdentifer", null) + "." + info.CfgRecharge.AppStoreId;
        Debug.Log("PayRu PayId:" + info.CfgRecharge.AppStoreId);
        Debug.Log("SdkManager.SdkName:" + SdkManager.SdkName);
        Debug.Log("PayRu PayId:" + info.CfgRecharge.AppStoreId);
        // The native purchase gets the store product id and the server callback info. The mask
        // shown next is hidden by the purchase-failure and purchase-success handlers.
        appPayRu(info.CfgRecharge.AppStoreId, info.callbackInfo);//俄罗斯
        UIManager.ShowMask("Topping up...Please wait.", 100.0f);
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
    /// Static, so it can be called without an instance. It reads the current server id and player
    /// id.
    /// </summary>
    public static void openCustomerService()
    {
        //客服中心
        appOpenCustomerService(SdkManager.m_serverId, Game.PlayerProxy.playerId.ToString());
    }
    public override void JoinVkOrFacebook()
    {
        appJoinVkOrFacebook();
    }

    public override void InviteFriendVkOrFacebook()
    {
        // Base behaviour runs before the native invite and the tip.
        base.InviteFriendVkOrFacebook();
        appInviteFriendVkOrFacebook();
        TipManager.Instance().ShowTip("Friend List", new Vector4(), new Vector2(), 3, 1);
    }

    public override void inviteToVK(int friendId)
    {
        base.inviteToVK(friendId);
        // The native function takes the friend id as a string.
        appInviteToVK(friendId.ToString());

    }
    public override void ShowStorePraise()
    {
    }
    #region VK权限
    public override void OpenFacebook()
    {
        base.OpenFacebook();
    }
    #endregion
    //已经登录
    public void IOS_4399_Login_Ru(string param)
    {
        DebugLog("IOS_4399_Login=" + param);
        // Parses the login payload as JSON and stores username, suid and the signature string in
        // SdkManager, using empty strings for missing keys. pid and platform id are fixed at 2 for
        // this SDK.
        CDict json = CJsonHelper.Load(param) as CDict;
        SdkManager.m_userName = json.Str("username", "");
        SdkManager.m_uid = json.Str("suid", "");
        SdkManager.m_ext = json.Str("suidSignStr", "");
        SdkManager.m_pid = 2;
        SdkManager.m_platform_id = 2;
        IosSdkBase.appNSLog("IOSengineCallBack" + param);
        UIManager.HideMask();

        // When the token was flagged as overdue, the flag is cleared and login_verify is
        // dispatched before login_platform_complete.
        if (SdkManager.TokeyOverdue)
        {
            SdkManager.TokeyOverdue = false;

            GameDispatcher.Dispatch("login_verify");
        }
        GameDispatcher.Dispatch("login_platform_complete");
    }
    //支付失败返回信息
    public void IOS_4399_PurchaseFailedRu(string param)
    {
        // Hides the payment mask and shows the SDK's failure text as a tip.
        UIManager.HideMask();
        TipManager.Instance().ShowTip(param, new Vector4(), new Vector2(), 3, 1);
        
    }
    //支付成功
    public void SdkPaySuccessRu(string msg)
    {
        UIManager.HideMask();
        TipManager.Instance().ShowTip("Top-up successful!", new Vector4(), new Vector2(), 3, 1);
        SdkManager.ShowStorePraiseGo();
        UIManager.HideMask();
        int recordId = 0;
        string[] strs = msg.Split('|');
        if (strs.Length > 0)
        {

            if (int.TryParse(strs[0], out recordId))
            {
                if (recordId <= 0) return;
                ConfigManager.GetConfig<ConfigRecharge>().GetLine(recordId);
            }
        }

    }

    //星评返回
    public void IOS_4399_SdkCommentRu(string param)
    {
        IosSdkBase.appNSLog("IOS_4399_SdkComment");
    }
    //VK好友列表
    public void IOS_4399_VkFriendList(string msg)
    {
        // Shows a notice and logs the raw friend list.
        TipManager.Instance().ShowTip("Your friend received ", new Vector4(), new Vector2(), 3, 1);
        Debug.Log("ffffffuxck:::" + msg);
        string[] strs = msg.Split(new string[] { "#" }, System.StringSplitOptions.None);
    }
    public void IOS_4399_VkShareSuccess(string param)
    {
        IosSdkBase.appNSLog("IOS_4399_VkShreSuccess");
    }


    public override void LogSelectServer(string roleLevel, string userName, string serverId)
    {
        // Only the server id reaches native code; role level and user name are dropped.
        ChoseServerLog(serverId);

    }

    public override void LogCreateRole(string roleId, string roleName, string serverId, string serverName)
    {
        // Both native calls take only the role name; role id and server details are not passed on.
        ruCreateRoleLogWithRoleName(roleName);
        ruRoleCreateRolePage(roleName);

    }

    public override void LogRoleLevel(string roleLevel, string serverId)
    {
        // The server id is not forwarded.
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
    public override void ShareVkOrFacebookBattle(string url, string title, string image, string desc)
    {
        // Battle shares use the same native share call as ordinary shares.
        appShareVkOrFacebook(url, title, image, desc);
    }
}
