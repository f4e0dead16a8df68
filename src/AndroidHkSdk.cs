/*
 * Adapts the shared Android SDK base for a build with Google services on. Login, payment, sharing,
 * invite and event-log requests are forwarded to PlatformAPI.Call, and string results returned by
 * the platform are handled here. Login results fill static SdkManager fields, including the
 * new-user flags and the last login server, before the login events are dispatched. The install
 * friend list is rebuilt in its own list on each reply and exposed through SdkFriendDataList;
 * Logout clears it and signs out of Google before switching user. Most event logs are sent to the
 * platform, and each role level is logged at most once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
class AndroidHkSdk : AndroidSdkBase
{
    /// <summary>
    /// Role levels already sent by LogRoleLevel, stored as raw strings.
    /// </summary>
    private HashSet<string> m_lvlDic = new HashSet<string>();
    /// <summary>
    /// Friend records from the latest install-list reply. The list is replaced on each reply and
    /// cleared on Logout.
    /// </summary>
    private List<SDKFriendData> m_sdkFriendDataList = new List<SDKFriendData>();

    /// <summary>
    /// Google services are on, and the mc and assistant thresholds are both 10.
    /// </summary>
    protected override void InitSdkParam()
    {
        IsEnableGoogleService = true;
        m_showMcLvl = 10;
        m_showAssistantLvl = 10;
        m_googleRankLvlKey = "YOUR_LEADERBOARD_LEVEL_ID";
        m_googleRankHeroCntKey = "YOUR_LEADERBOARD_HERO_COUNT_ID";
        m_googleRankHonorKey = "YOUR_LEADERBOARD_HONOR_ID";
    }
    /// <summary>
    /// Returns the live list, so callers see later replacements and the clear done by Logout.
    /// </summary>
    public List<SDKFriendData> SdkFriendDataList
    {
        get
        {
            return m_sdkFriendDataList;
        }
    }
    public override void Logout()
    {
        global::졶.SceneManager.Logout();
        m_sdkFriendDataList.Clear();
        // Signs out of Google before the platform switch-user call.
        GoogleSignOut();
        PlatformAPI.Call("switchUser");
    }
    public void ShowLogoutWin()
    {
        PlatformAPI.Call("logout");
    }
    public override void InviteFriendVkOrFacebook()
    {
        PlatformAPI.Call("GetFbFriends");
    }

    public override void JoinVkOrFacebook()
    {
        // Sends the page link through the platform share command instead of opening a browser.
        PlatformAPI.Call("FbShare", "https://www.facebook.com/examplegame.tw/");
    }

    /// <summary>
    /// sku 商品ID
    /// </summary>
    /// <param name="info"></param>
    public override void Pay(PayMentInfo info)
    {
        string showAssistantShow = "0";
        // The threshold is 1 when the global "IsGpPkg" entry exists and reads "0", otherwise
        // ShowMcLevel. For example, a level-3 role with IsGpPkg "1" sends "0" whenever ShowMcLevel
        // is above 3.
        int showMcLevel = Global.Dic.ContainsKey("IsGpPkg") && Global.Dic["IsGpPkg"].ToString() == "0" ? 1 : ShowMcLevel;
        if (Game.PlayerProxy.roleData.level >= showMcLevel)
        {
            showAssistantShow = "1";
        }
        PlatformAPI.Call("ssjjPayment", info.serverId, info.price, info.roleId, info.level, info.Sku, showAssistantShow, info.callbackInfo);
        // Opens the assistant after the payment call once the role level reaches
        // ShowAssistantLevel.
        if (Game.PlayerProxy.roleData.level >= ShowAssistantLevel)
        {
            ShowAssistant(SdkManager.m_serverId);
        }
    }
    public override void JmAccountSetting()
    {
        PlatformAPI.Call("switchUser");
    }
    public override void ShowAssistant(string serverId)
    {
        PlatformAPI.Call("showAssistant", Game.PlayerProxy.roleData.level, serverId);
    }
    public override void BindTmpAccount()
    {
        PlatformAPI.Call("BindTmpAccount");
    }
    public void Share(ConfigShareTipsLine shareLine, float kda)
    {
        string txt = "";
        string type = shareLine.FbShare;
        // All three branches produce the text through SdkManager.GetContent.
        if (shareLine.ShareType == "pvp" || shareLine.ShareType == "god")
        {
            txt = SdkManager.GetContent(shareLine, kda);
        }
        else if (shareLine.ShareType == "share")
        {
            txt = SdkManager.GetContent(shareLine, kda);
        }
        else
        {
            txt = SdkManager.GetContent(shareLine, kda);
        }
        // Text from "My invitation code" onward is cut, so "Nice run My invitation code 7" keeps
        // "Nice run ".
        int index = txt.IndexOf("My invitation code");
        if (index != -1)
        {
            txt = txt.Substring(0, index);
        }

        // Query fields are appended to the configured URL. The text, role name and server name are
        // escaped; the player id and share type are not.
        StringBuilder str = new StringBuilder(shareLine.Url);
        str.Append("&desc=");
        str.Append(WWW.EscapeURL(txt));
        str.Append("&invite_code=");
        str.Append(Game.PlayerProxy.playerId);
        str.Append("&role_name=");
        str.Append(WWW.EscapeURL(Game.PlayerProxy.roleData.name));
        str.Append("&server=");
        str.Append(WWW.EscapeURL(SdkManager.m_serverName));
        str.Append("&share_type=");
        str.Append(type);
    }
    public override void openCustomerServices(string serverId, string roleId)
    {
        // int.Parse throws on a non-numeric roleId.
        PlatformAPI.Call("OpenCustomerServices", serverId, int.Parse(roleId));
    }
    public void AndroidLoginCompleteHk(string msg)
    {

        // Parses the login JSON into SdkManager: name, uid, timestamp, signstr as m_ext, and the
        // last login server. The pid and gid fields are reset to zero.
        CDict dic = CJsonHelper.Load(msg) as CDict;
        SdkManager.m_userName = dic.Str("name");
        SdkManager.m_uid = dic.Str("uid");
        string signStr = dic.Str("signstr");
        SdkManager.timestamp = dic.Int("timestamp");
        // Each flag is true only when its value is exactly 1; 0 or any other number gives false.
        SdkManager.isNewTempUser = dic.Int("isNewTempUser") == 1;
        SdkManager.isNewGameUser = dic.Int("is_new_game_user") == 1;
        SdkManager.server_last_login = dic.Str("server_last_login");
        SdkManager.m_pid = 0;
        SdkManager.m_fnpidraw = 0;
        SdkManager.m_fngid = "0";
        SdkManager.m_ext = signStr;
        SdkLogger("AndroidLoginCompleteHk", msg);
        UIManager.HideMask();
        // An expired-token flag is cleared and "login_verify" is dispatched first;
        // "login_platform_complete" follows in every case.
        if (SdkManager.TokeyOverdue)
        {
            SdkManager.TokeyOverdue = false;
            GameDispatcher.Dispatch("login_verify");
        }
        GameDispatcher.Dispatch("login_platform_complete");
    }
    public void AndroidBindTmpAccountComplete(string userName)
    {
        NetClient.Send(new tos_player_bind_account() { account = userName });
    }
    public void HkPaySuccess(string msg)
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
                // A positive Associator value opens the member effect panel before the reward tip.
                if (rechargeData.Associator > 0)
                {
                    UIManager.PopPanel<PanelMemberEffect>(new object[] { rechargeData.Associator }, true, null);
                }
                TipManager.Instance().ShowTip("Top up to get" + rechargeData.Name);
            }
        }

    }
    public void HkPayFailure(string msg)
    {
        TipManager.Instance().ShowTip("Failed to paid");
    }
    public void AndroidLoginErrorHk(string msg)
    {
        TipManager.Instance().ShowTip("Login error");
    }
    public void AndroidLoginCancelHk(string msg)
    {
        TipManager.Instance().ShowTip("Login cancelled");
    }
    public void AndroidSdkGetFBFriends(string msg)
    {
        //从sdk返回好友列表
        string[] temps = msg.Split(new string[] { ";" }, StringSplitOptions.None);
        var list = new List<SDKFriendData>();
        // Records have the form "id#suid#name#headicon" and are separated by ";". The trailing
        // empty segment is skipped, so "a#b#c#d;" yields one friend. A record with fewer than four
        // fields throws IndexOutOfRangeException.
        for (int i = 0; i < temps.Length - 1; i++)
        {
            var sub = temps[i];
            var data = sub.Split('#');
            var dataType = new SDKFriendData();
            dataType.headicon = data[3];
            dataType.name = data[2];
            dataType.friendIdStr = data[0];
            dataType.friendSuid = data[1];
            dataType.hasInvite = false;
            list.Add(dataType);
        }
        UIManager.PopPanel<PanelInviteSDKFriend>(list.ToArray(), true, null);
    }

    public void AndroidSdkGetFBFriendsInstall(string msg)
    {
        // The list is cleared first so it holds only this reply. The result is only stored here,
        // not shown or sent to the server.
        m_sdkFriendDataList.Clear();
        //从sdk返回好友列表
        string[] temps = msg.Split(new string[] { ";" }, StringSplitOptions.None);
        for (int i = 0; i < temps.Length - 1; i++)
        {
            var sub = temps[i];
            var data = sub.Split('#');
            var dataType = new SDKFriendData();
            dataType.headicon = data[3];
            dataType.name = data[2];
            dataType.friendIdStr = data[0];
            dataType.friendSuid = data[1];
            dataType.hasInvite = false;
            m_sdkFriendDataList.Add(dataType);
        }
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
        // Repeated level strings return early. The level is stored before parsing, so a
        // non-numeric level throws once and is ignored on later calls.
        if (m_lvlDic.Contains(roleLevel))
        {
            return;
        }
        m_lvlDic.Add(roleLevel);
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

    public override void OpenFacebook()
    {
        base.OpenFacebook();
    }

    private void shareSuccess()
    {
        NetClient.Send(new tos_player_social_action() { action = 2 });
        TipManager.Instance().ShowTip("Shared");
    }
    public override void ShareVkOrFacebookBattle(string url, string title, string image, string desc)
    {
        PlatformAPI.Call("ShareToFaceBook", url, title, image, desc, Game.PlayerProxy.playerId.ToString());
    }
    
    public override void ShareVkOrFacebook(string image, string title, string url, string desc)
    {
        PlatformAPI.Call("ShareToFaceBook", url, title, image, desc, Game.PlayerProxy.playerId.ToString());
    }
    public void FacebookShareSuccess(string msg)
    {
        // Ignored during a battle; otherwise the server receives social action 2 and a tip is
        // shown.
        if (!UIManager.IsBattle())
        {
            NetClient.Send(new tos_player_social_action() { action = 2 });
            TipManager.Instance().ShowTip("Shared");
        }

    }
    public override void inviteToVK(string friendId)
    {
        base.inviteToVK(friendId);
        var desc = "I found a great FPS game!Join me!";
        PlatformAPI.Call("FbInviteFriend", friendId, desc);
    }

    public void AndroidFbInviteFriend(string result)
    {
        if (result == "1")
        {
            TipManager.Instance().ShowTip("Successfully invited");
            // "1" is the only success value. The invite panel's static m_friendName is sent to the
            // server only when it is non-empty.
            if(PanelInviteSDKFriend.m_friendName.Length > 0)
            {
                NetClient.Send(new tos_player_social_invite_friends() { platform = "fb", ids = PanelInviteSDKFriend.m_friendName });
            }
        }
        else
        {
            TipManager.Instance().ShowTip("Failed invited");
        }

    }
}
