/*
 * Adapts the shared Android SDK base for a build that uses VK. Login, payment, group-join, sharing
 * and event-log requests are forwarded to PlatformAPI.Call, and string results returned by the
 * platform are handled here. Login results fill static SdkManager fields, without a timestamp,
 * before the login events are dispatched. Payment success refreshes recharge data and may show a
 * member panel. No friend or level cache is kept, so each level-up call is sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
class AndroidRusSdk : AndroidSdkBase
{
    public override void Logout()
    {
        global::졶.SceneManager.Logout();
        PlatformAPI.Call("switchUser");
    }
    public void ShowLogoutWin()
    {
        PlatformAPI.Call("logout");
    }
    public override void Pay(PayMentInfo info)
    {
        // The assistant flag is always the literal "true", with no level check, and no assistant
        // call follows the payment.
        PlatformAPI.Call("ssjjPayment", info.serverId, info.price, info.roleId, info.level, info.Sku, "true", info.callbackInfo);
    }
    /// <summary>
    /// Does nothing for this build.
    /// </summary>
    public override void ShowAssistant(string serverId)
    {
    }
    public override void openCustomerServices(string serverId, string roleId)
    {
        // int.Parse throws on a non-numeric roleId.
        PlatformAPI.Call("OpenCustomerServices", serverId, int.Parse(roleId));
    }
    public void AndroidLoginCompleteRus(string msg)
    {
        // Stores name, uid and signstr (as m_ext) and zeroes the pid and gid fields. A set
        // token-expiry flag triggers "login_verify" before "login_platform_complete".
        CDict dic = CJsonHelper.Load(msg) as CDict;
        SdkManager.m_userName = dic.Str("name");
        SdkManager.m_uid = dic.Str("uid");
        string signStr = dic.Str("signstr");
        SdkManager.m_pid = 0;
        SdkManager.m_fnpidraw = 0;
        SdkManager.m_fngid = "0";
        SdkManager.m_ext = signStr;
        SdkLogger("AndroidLoginCompleteRus", msg);
        UIManager.HideMask();
        if (SdkManager.TokeyOverdue)
        {
            SdkManager.TokeyOverdue = false;
            GameDispatcher.Dispatch("login_verify");
        }
        GameDispatcher.Dispatch("login_platform_complete");
    }

    public void RusPaySuccess(string msg)
    {
        TipManager.Instance().ShowTip("Successfully paid");
        SdkLogger("AndroidSdkPaySuccess", msg);
        Game.PlayerProxy.RequestRechargeInfo();
        UIManager.HideMask();
        
        NetClient.Send(new tos_player_first_recharge_data());
        NetClient.Send(new tos_player_recharge_welfare_list());
        int rechargeId = 0;
        var idString = msg.Split('|');
        if (idString.Length > 0 && Int32.TryParse(idString[0], out rechargeId))
        {
            TDRecharge rechargeData = rechargeId > 0 ? ConfigManager.GetConfig<ConfigRecharge>().GetLine(rechargeId) : null;
            if (rechargeData != null)
            {
                if (rechargeData.Associator > 0)
                {
                    UIManager.PopPanel<PanelMemberEffect>(new object[] { rechargeData.Associator }, true, null);
                }
                TipManager.Instance().ShowTip("Top up to get" + rechargeData.Name);
            }
        }
        
    }
    public void RusPayFailure(string msg)
    {
        TipManager.Instance().ShowTip("Failed to paid");
    }
    public void AndroidLoginErrorRus(string msg)
    {
        TipManager.Instance().ShowTip("Login error");
    }
    public void AndroidLoginCancelRus(string msg)
    {
        TipManager.Instance().ShowTip("Login cancelled");
    }
    public void AndroidJoinVk(string msg)
    {
        TipManager.Instance().ShowTip("Successfully joined");
    }
    public void AndroidInviteFriend(string msg)
    {
        TipManager.Instance().ShowTip("Successfully invited");
    }
    public void GetFriendList(string msg)
    {
        TipManager.Instance().ShowTip("Your friend received ");
        Debug.Log("ffffffuxck:::" + msg);
        string[] parameter = msg.Split(new string[] { "**" }, StringSplitOptions.None);
    }
    public void CommentResult(string msg)
    {
    }
    public override void LogCreateRole(string roleId, string roleName, string serverId, string serverName)
    {
        PlatformAPI.Call("CreateRoleLog", roleName);
    }
    public override void LogEnterGame(string roleId, string roleName, string roleLevel, string serverId, string serverName)
    {
        PlatformAPI.Call("EnterSuccessLog");
    }

    public override void LogRoleLevel(string roleLevel, string serverId)
    {
        // Nothing is deduplicated, so each call is sent. int.Parse throws on a non-numeric level.
        PlatformAPI.Call("RoleLevelUpLog", int.Parse(roleLevel));
    }
    public override void LogLoginFinish(string userId)
    {
    }

    public override void LogSelectServer(string roleLevel, string userName, string serverId)
    {
        PlatformAPI.Call("SelectServerLog", serverId);
    }
    public override void LoadFinishBeforeLoginLog()
    {
        PlatformAPI.Call("EndLoadingLog");
    }

    public override void ClickEnterGameLog()
    {
        PlatformAPI.Call("ClickEnterGameLog");
    }

    public override void RoleLoginLog(string name)
    {
        PlatformAPI.Call("RoleLoginLog", name);
    }

    public override void JoinVkOrFacebook()
    {
        base.JoinVkOrFacebook();
        // Runs the base behaviour first, then asks the platform to join the group by numeric id
        // and link.
        PlatformAPI.Call("joinVKGroup", 133109711, "https://vk.com/examplegame.ru");
    }
    public override void JoinVkCenter()
    {
        PlatformAPI.Call("joinVKGroup", 78616012, "https://vk.com/vkgames");
    }
    public override void ShareVkOrFacebook(string url, string title, string image, string desc)
    {
        // Arguments are forwarded in the order received. The "Shared" tip is shown by a
        // TimerManager timeout of 5 whether or not sharing succeeded, while the battle variant
        // shows no tip.
        PlatformAPI.Call("shareToVk", url, title, image, desc);
        TimerManager.SetTimeOut(5, () =>
        {
            shareSuccess();
        }, false);
    }

    public override void OpenFacebook()
    {
        base.OpenFacebook();
    }

    private void shareSuccess()
    {
        TipManager.Instance().ShowTip("Shared");
    }
    public override void ShareVkOrFacebookBattle(string url, string title, string image, string desc)
    {
        PlatformAPI.Call("shareToVk", url, title, image, desc);
    }

    public override void InviteFriendVkOrFacebook()
    {
        base.InviteFriendVkOrFacebook();
        // Runs the base behaviour, then requests the list of friends who have not installed the
        // game and shows a tip at once.
        PlatformAPI.Call("GetVkFriendUninstall");
        TipManager.Instance().ShowTip("Friend List");
    }
}
