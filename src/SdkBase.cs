using System;
using System.Collections.Generic;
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

    // Set by each channel's InitSdkParam: role levels from which the pay assistant flag and the
    // customer assistant are shown, and the Google leaderboard ids.
    protected int m_showMcLvl;
    protected int m_showAssistantLvl;
    protected string m_googleRankLvlKey = "";
    protected string m_googleRankHeroCntKey = "";
    protected string m_googleRankHonorKey = "";

    public int ShowMcLevel { get { return m_showMcLvl; } }
    public int ShowAssistantLevel { get { return m_showAssistantLvl; } }
    public string GoogleServerLvlRank { get { return m_googleRankLvlKey; } }
    public string GoogleServerHeroCntRank { get { return m_googleRankHeroCntKey; } }
    public string GoogleServerHonorRank { get { return m_googleRankHonorKey; } }

    /// <summary>
    /// The platform friends the SDK reported, by platform uid; FriendModel fills in their game data.
    /// </summary>
    protected Dictionary<string, SDKFriendData> m_sdkFriendDataDic = new Dictionary<string, SDKFriendData>();
    public Dictionary<string, SDKFriendData> SdkFriendDataList { get { return m_sdkFriendDataDic; } }

    protected EnumSpeechStatus _speech_status = EnumSpeechStatus.NONE;
    // Time.time when the running speech request started; 0 once the plugin answered.
    protected float _speech_run_time;
    // Seconds a speech request may run without an answer from the plugin.
    private const float SPEECH_TIMEOUT = 60f;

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

    protected void SdkLogger(string title, string msg)
    {
        DebugLog(title + ": " + msg);
    }

    /// <summary>
    /// Reports a WeChat share to the server: where it was opened from (SdkManager.m_logFrom) and
    /// the target (0 friends, 1 moments).
    /// </summary>
    protected void sendWeixinShareLog(int shareType)
    {
        NetClient.Send(new tos_player_log_misc
        {
            log_typ = SdkManager.m_logFrom,
            log_n1 = shareType,
            log_s1 = Driver.m_platform.ToString()
        });
    }

    /// <summary>
    /// (Re)starts the check that ends a speech request the plugin never answered.
    /// </summary>
    protected void WakeupSpeechTimer()
    {
        CancelInvoke("CheckSpeechTimeout");
        Invoke("CheckSpeechTimeout", SPEECH_TIMEOUT);
    }

    private void CheckSpeechTimeout()
    {
        if (_speech_run_time <= 0f)
        {
            return;
        }
        float left = _speech_run_time + SPEECH_TIMEOUT - Time.time;
        if (left > 0f)
        {
            Invoke("CheckSpeechTimeout", left);
            return;
        }
        _speech_run_time = 0f;
        if (_speech_status == EnumSpeechStatus.INITIALIZING)
        {
            _speech_status = EnumSpeechStatus.NONE;
        }
        GameDispatcher.Dispatch<int, string>("sdk_speech_complete", 0, "Speech timed out");
    }

    public virtual void Init() { NotSupported("Init"); }
    public virtual void BeforLogin() { NotSupported("BeforLogin"); }
    public virtual void Login() { NotSupported("Login"); }
    public virtual void Logout() { NotSupported("Logout"); }
    public virtual void BindTmpAccount() { NotSupported("BindTmpAccount"); }
    public virtual void JmAccountSetting() { NotSupported("JmAccountSetting"); }
    public virtual void Pay(PayMentInfo info) { NotSupported("Pay"); }
    public virtual void ExchangeStatistic(string exchangeCode) { NotSupported("ExchangeStatistic"); }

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

    public virtual bool IsSpeechInitialized() { return _speech_status == EnumSpeechStatus.INITIALIZED; }
    public virtual void InitSpeaker(string config) { NotSupported("InitSpeaker"); }
    public virtual void ShowSpeaker(bool builtin_ui = false, string url = null) { NotSupported("ShowSpeaker"); }
    public virtual void CloseSpeaker(bool keep_recog = false) { NotSupported("CloseSpeaker"); }
    public virtual void PlaySpeech(byte[] data) { NotSupported("PlaySpeech"); }
    public virtual void StopSpeech() { NotSupported("StopSpeech"); }
}
