using System;
using UnityEngine;

/// <summary>
/// Base of the store/platform SDK components (SdkFactory adds the one the package names). Every
/// call is virtual; the base has no SDK behind it, so it reports the call as unsupported (to the
/// debug log) and leaves everything as it was: nothing is logged in, nothing is paid.
/// </summary>
public abstract class SdkBase : MonoBehaviour
{
    /// <summary>
    /// Whether the Google Play services (leaderboards) are used.
    /// </summary>
    public bool IsEnableGoogleService;

    /// <summary>
    /// Role level from which the customer assistant is shown.
    /// </summary>
    public int ShowAssistantLevel;

    /// <summary>
    /// Leaderboard of role levels on this server.
    /// </summary>
    public string GoogleServerLvlRank = "";

    protected bool m_speechInitialized;

    protected void DebugLog(string msg)
    {
        Logger.Log("[" + GetType().Name + "] " + msg);
    }

    protected void DebugError(string msg)
    {
        Logger.Error("[" + GetType().Name + "] " + msg);
    }

    private void NotSupported(string name)
    {
        DebugLog(name + " is not supported");
    }

    public virtual void Init() { NotSupported("Init"); }
    public virtual void BeforLogin() { NotSupported("BeforLogin"); }
    public virtual void Login() { NotSupported("Login"); }
    public virtual void Logout() { NotSupported("Logout"); }
    public virtual void BindTmpAccount() { NotSupported("BindTmpAccount"); }
    public virtual void JmAccountSetting() { NotSupported("JmAccountSetting"); }
    public virtual void Pay(PayMentInfo info) { NotSupported("Pay"); }

    public virtual string GetRecentLoginServer() { return ""; }
    public virtual void SetRecentLoginServer(string serverlistStr) { NotSupported("SetRecentLoginServer"); }

    public virtual void LoadFinishBeforeLoginLog() { NotSupported("LoadFinishBeforeLoginLog"); }
    public virtual void ClickEnterGameLog() { NotSupported("ClickEnterGameLog"); }
    public virtual void RoleLoginLog(string name) { NotSupported("RoleLoginLog"); }
    public virtual void LogLoginFinish(string userId) { NotSupported("LogLoginFinish"); }
    public virtual void LogSelectServer(string roleLevel, string userName, string serverId) { NotSupported("LogSelectServer"); }
    public virtual void LogCreateRole(string roleId, string roleName, string serverId, string serverName) { NotSupported("LogCreateRole"); }
    public virtual void LogEnterGame(string roleId, string roleName, string roleLevel, string serverId, string serverName) { NotSupported("LogEnterGame"); }
    public virtual void LogRoleLevel(string roleLevel, string serverId) { NotSupported("LogRoleLevel"); }

    public virtual void ShowAssistant(string serverId) { NotSupported("ShowAssistant"); }
    public virtual void openCustomerServices(string serverId, string roleId) { NotSupported("openCustomerServices"); }
    public virtual void ShowPopPage() { NotSupported("ShowPopPage"); }
    public virtual void ShowStorePraise() { NotSupported("ShowStorePraise"); }
    public virtual bool isGoToComment() { return false; }

    public virtual void GetShareData(string type, string info = null) { NotSupported("GetShareData"); }
    public virtual void WeixinShare(string type, string imagePath) { NotSupported("WeixinShare"); }
    public virtual void MultipleShare(string type, string imagePath) { NotSupported("MultipleShare"); }
    public virtual void SaveCapture(string imagePath) { NotSupported("SaveCapture"); }
    public virtual void SaveFileToPhotoLib(string url) { NotSupported("SaveFileToPhotoLib"); }
    public virtual void SelectPic() { NotSupported("SelectPic"); }
    public virtual void SelfiePic() { NotSupported("SelfiePic"); }
    public virtual void ValidateUploadPic(string url, Action<int> action) { NotSupported("ValidateUploadPic"); }
    public virtual void CopyToClipBoard(string value) { GUIUtility.systemCopyBuffer = value; }

    public virtual void JoinVkCenter() { NotSupported("JoinVkCenter"); }
    public virtual void JoinVkOrFacebook() { NotSupported("JoinVkOrFacebook"); }
    public virtual void ShareVkOrFacebook(string url, string title, string image, string desc) { NotSupported("ShareVkOrFacebook"); }
    public virtual void ShareVkOrFacebookNet(string url, string title, string image, string desc) { NotSupported("ShareVkOrFacebookNet"); }
    public virtual void ShareVkOrFacebookBattle(string url, string title, string image, string desc) { NotSupported("ShareVkOrFacebookBattle"); }
    public virtual void InviteFriendVkOrFacebook() { NotSupported("InviteFriendVkOrFacebook"); }
    public virtual void inviteToVK(int friendId) { NotSupported("inviteToVK"); }
    public virtual void inviteToVK(string friendId) { NotSupported("inviteToVK"); }
    public virtual void OpenFacebook() { NotSupported("OpenFacebook"); }
    public virtual void GetFbFriendsWithAppInstall() { NotSupported("GetFbFriendsWithAppInstall"); }

    public virtual bool IsSpeechInitialized() { return m_speechInitialized; }
    public virtual void InitSpeaker(string config) { NotSupported("InitSpeaker"); }
    public virtual void ShowSpeaker(bool builtin_ui = false, string url = null) { NotSupported("ShowSpeaker"); }
    public virtual void CloseSpeaker(bool keep_recog = false) { NotSupported("CloseSpeaker"); }
    public virtual void PlaySpeech(byte[] data) { NotSupported("PlaySpeech"); }
    public virtual void StopSpeech() { NotSupported("StopSpeech"); }
}
