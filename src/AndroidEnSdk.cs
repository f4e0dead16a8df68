/*
 * Adapts the shared Android SDK base for one regional build. Login, payment, sharing, invite and
 * event-log requests are forwarded to PlatformAPI.Call under named commands, and public
 * string-argument methods handle results such as login, payment and friend-list replies. Login
 * results are copied into static SdkManager fields before the login events are dispatched. Payment
 * success refreshes recharge data with server requests and may show a member panel for the bought
 * item. Friend lists arrive as ";"-separated records of "#"-separated fields, and the install list
 * builds up in the inherited dictionary until Logout clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
class AndroidEnSdk : AndroidSdkBase
{
    /// <summary>
    /// Role levels already reported by LogRoleLevel, kept as raw strings so each distinct level
    /// string is sent at most once per instance.
    /// </summary>
    private HashSet<string> m_lvlDic = new HashSet<string>();
    /// <summary>
    /// Sets this build's values: Google services off, plus the thresholds and leaderboard keys that
    /// the base class reads.
    /// </summary>
    protected override void InitSdkParam()
    {
        IsEnableGoogleService = false;
        m_showMcLvl = 1;
        m_showAssistantLvl = 3;
        m_googleRankLvlKey = "YOUR_LEADERBOARD_LEVEL_ID";
        m_googleRankHeroCntKey = "YOUR_LEADERBOARD_HERO_COUNT_ID";
        m_googleRankHonorKey = "YOUR_LEADERBOARD_HONOR_ID";
    }
    /// <summary>
    /// Logs out of the scene layer and drops the cached install-friend records so the next user
    /// starts with an empty dictionary, then asks the platform to switch user.
    /// </summary>
    public override void Logout()
    {
        global::졶.SceneManager.Logout();
        m_sdkFriendDataDic.Clear();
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
    /// <summary>
    /// sku 商品ID
    /// </summary>
    /// <param name="info"></param>
    public override void Pay(PayMentInfo info)
    {
        string showAssistantShow = "0";
        // Picks the threshold for the flag sent with the payment: 1 when the global "IsGpPkg"
        // entry exists and reads "0", otherwise ShowMcLevel. For example, a level-5 role with
        // IsGpPkg "0" sends "1".
        int showMcLevel = Global.Dic.ContainsKey("IsGpPkg") && Global.Dic["IsGpPkg"].ToString() == "0" ? 1 : ShowMcLevel;
        if (Game.PlayerProxy.roleData.level >= showMcLevel)
        {
            showAssistantShow = "1";
        }
        PlatformAPI.Call("ssjjPayment", info.serverId, info.price, info.roleId, info.level, info.Sku, showAssistantShow, info.callbackInfo);
        // The assistant is opened after the payment call, as a separate step, once the role level
        // reaches ShowAssistantLevel.
        if (Game.PlayerProxy.roleData.level >= ShowAssistantLevel)
        {
            ShowAssistant(SdkManager.m_serverId);
        }
    }
    public void AndroidLoginComplete(string msg)
    {
        // Parses the login JSON and stores name, uid, timestamp and signstr (as m_ext) in
        // SdkManager, and resets the pid and gid fields to zero for this platform.
        CDict dic = CJsonHelper.Load(msg) as CDict;
        SdkManager.m_userName = dic.Str("name");
        SdkManager.m_uid = dic.Str("uid");
        string signStr = dic.Str("signstr");
        SdkManager.timestamp = dic.Int("timestamp");
        SdkManager.m_pid = 0;
        SdkManager.m_fnpidraw = 0;
        SdkManager.m_fngid = "0";
        SdkManager.m_ext = signStr;
        SdkLogger("AndroidLoginComplete", msg);
        UIManager.HideMask();
        // When the token-expiry flag is set, it is cleared and "login_verify" is dispatched first;
        // "login_platform_complete" is dispatched afterwards in every case.
        if (SdkManager.TokeyOverdue)
        {
            SdkManager.TokeyOverdue = false;
            GameDispatcher.Dispatch("login_verify");
        }
        GameDispatcher.Dispatch("login_platform_complete");
    }
    /// <summary>
    /// Returns true only when the server opens the five-star comment, the client flag for this
    /// version is on, and isCommentEn is still false.
    /// </summary>
    public override bool isGoToComment()
    {
        bool comment_srv = GlobalConfig.serverValue.fiveStarComment_open_android;
        bool comment_cli = GlobalConfig.clientValue.isThisVersionEn;
        bool regComment = GlobalConfig.clientValue.isCommentEn;
        return comment_srv && comment_cli && !regComment;
    }
    public void CommentResult(string msg)
    {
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
        // Every branch builds the text the same way through SdkManager.GetContent.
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
        // Drops everything from "My invitation code" onward, so "Win 5 kills My invitation code
        // 42" becomes "Win 5 kills ".
        int index = txt.IndexOf("My invitation code");
        if (index != -1)
        {
            txt = txt.Substring(0, index);
        }

        // Appends query fields to the configured URL. The description, role name and server name
        // are URL-escaped, while the player id and share type are appended unchanged.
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
        // int.Parse throws when roleId is not a decimal integer.
        PlatformAPI.Call("OpenCustomerServices", serverId , int.Parse(roleId));
    }

    public override void LogCreateRole(string roleId, string roleName, string serverId, string serverName)
    {
        PlatformAPI.Call("CreateRoleLog", roleName);
    }
    public override void LogRoleLevel(string roleLevel, string serverId)
    {
        // A repeated level string returns without a platform call. The level is added before
        // parsing, so a non-numeric level is recorded and then int.Parse throws; later calls with
        // that string return early.
        if (m_lvlDic.Contains(roleLevel))
        {
            return;
        }
        m_lvlDic.Add(roleLevel);
        PlatformAPI.Call("RoleLevelUpLog", int.Parse(roleLevel));
    }
    public override void LogSelectServer(string roleLevel, string userName, string serverId)
    {
        PlatformAPI.Call("SelectServerLog", serverId);
    }
    public override void LogEnterGame(string roleId, string roleName, string roleLevel, string serverId, string serverName)
    {
    }
    public override void LogLoginFinish(string userId)
    {
    }
    public override void LoadFinishBeforeLoginLog()
    {
    }
    public override void ClickEnterGameLog()
    {
    }
    public override void RoleLoginLog(string name)
    {
    }
    /// <summary>
    /// Runs the base behaviour first, then opens the page in the browser.
    /// </summary>
    public override void JoinVkOrFacebook()
    {
        base.JoinVkOrFacebook();
        Application.OpenURL("https://www.facebook.com/examplegame.en/");
    }
    public override void OpenFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplegame.en/");
    }
    public void AndroidBindTmpAccountComplete(string userName)
    {
        // Reports the bound account name to the server.
        NetClient.Send(new tos_player_bind_account() { account = userName });
    }
    public void PaySuccess(string msg)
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
                // A positive Associator value opens the member effect panel with that value before
                // the reward tip is shown.
                if (rechargeData.Associator > 0)
                {
                    UIManager.PopPanel<PanelMemberEffect>(new object[] { rechargeData.Associator }, true, null);
                }
                TipManager.Instance().ShowTip("Top up to get" + rechargeData.Name);
            }
        }

    }
    public void PayFailure(string msg)
    {
        TipManager.Instance().ShowTip("Failed to paid");
    }
    public void AndroidLoginError(string msg)
    {
        TipManager.Instance().ShowTip("Login error");
    }
    public void AndroidLoginCancel(string msg)
    {
        TipManager.Instance().ShowTip("Login cancelled");
    }
    public void AndroidSdkGetFBFriends(string msg)
    {
        //从sdk返回好友列表
        string[] temps = msg.Split(new string[]{";"},StringSplitOptions.None);
        var list = new List<SDKFriendData>();
        // Each record has the form "id#suid#name#headicon". The loop stops before the last
        // segment, which is the empty piece after a trailing ";", so "a#b#c#d;e#f#g#h;" gives two
        // friends. A record with fewer than four fields throws IndexOutOfRangeException.
        for (int i = 0; i < temps.Length -1; i++)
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
        //从sdk返回好友列表
        string[] temps = msg.Split(new string[] { ";" }, StringSplitOptions.None);
        for (int i = 0; i < temps.Length - 1; i++)
        {
            var sub = temps[i];
            var data = sub.Split('#');
            // Records are keyed by suid, so a friend already stored by an earlier call is kept and
            // not replaced. The dictionary grows across calls until Logout clears it.
            if (!m_sdkFriendDataDic.ContainsKey(data[1]))
            {
                var dataType = new SDKFriendData();
                dataType.headicon = data[3];
                dataType.name = data[2];
                dataType.friendIdStr = data[0];
                dataType.friendSuid = data[1];
                dataType.hasInvite = false;
                m_sdkFriendDataDic.Add(data[1], dataType);
            }
        }
        // Sends every stored suid to the server, including those gathered by earlier calls.
        NetClient.Send(new tos_player_social_friends_info() { plat_uids = m_sdkFriendDataDic.Keys.ToArray() });
    }
    
    public override void ShareVkOrFacebookBattle(string url, string title, string image, string desc)
    {
        PlatformAPI.Call("ShareToFaceBook", url, title, image, desc , Game.PlayerProxy.playerId.ToString());
    }
    
    public override void ShareVkOrFacebook(string image, string title, string url, string desc)
    {
        Debug.Log("SdkManager ShareToFaceBook");
        PlatformAPI.Call("ShareToFaceBook", url, title, image, desc, Game.PlayerProxy.playerId.ToString());
    }

    public void FacebookShareSuccess(string msg)
    {
        // During a battle the success result is ignored; otherwise the server receives social
        // action 2 and a tip is shown.
        if(!UIManager.IsBattle())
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
            // "1" is the only success value. The invited names are sent to the server only when
            // the invite panel's static m_friendName is non-empty.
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
