/// <summary>
/// 游戏活动相关接口
/// </summary>
class SdkFuncConst
{
    /// <summary>
    /// Names of functions invoked on the native SDK side, for example through PlatformAPI.Call.
    /// </summary>
    public const string GET_SHARE_DATA = "GetShareData";

    /// <summary>
    /// Case matters: these must equal the native method names exactly or the call fails.
    /// </summary>
    public const string SHOW_PLATFORM_EXIT_DIALOG = "showPlatformExitDialog";

    /// <summary>
    /// 显示音量控制
    /// </summary>
    public const string SHOW_SPEAKER = "showSpeaker2";          //音量控制

    /// <summary>
    /// 显示音量控制
    /// </summary>
    public const string SHOW_SPEAKER_HAIWAI = "showSpeaker";       //音量控制

    /// <summary>
    /// 退出登录
    /// </summary>
    public const string LOGOUT = "logout";

    /// <summary>
    /// The value differs from the constant's name; the native side is called by the value.
    /// </summary>
    public const string SHOW_LOCAL_PUSH = "GetLocalPush";

    /// <summary>
    /// 截屏分享
    /// </summary>
    public const string GET_SAVE_CAPTURE = "GetSaveCaptrue";

    /// <summary>
    /// 获取分享
    /// </summary>
    public const string GET_SHARE = "GetShare";

    /// <summary>
    /// 朋友圈分享
    /// </summary>
    public const string SHARE_FRIEND = "ShareFriend";

    /// <summary>
    /// line分享
    /// </summary>
    public const string SHARE_FRIEND_LINE = "ShareFriendLi";

    /// <summary>
    /// 微信分享
    /// </summary>
    public const string GET_SHARE_TO_WEIXIN = "GetShareToWeixin";

    /// <summary>
    /// 过审
    /// </summary>
    public const string GET_CHUSHOUTV = "GetChuShouTV";

    /// <summary>
    /// 获取底盘n+1
    /// </summary>
    public const string GET_SHOWPOPPAGE = "GetShowPopPage";

    /// <summary>
    /// 分享好友
    /// </summary>
    public const string SHARE_FRIEND_NEW = "SHARE_FRIEND_NEW";

    /// <summary>
    /// 获取上次登录服务器
    /// </summary>
    public const string GET_RECENT_LOGIN_SERVER = "GetRecentLoginServer";

    /// <summary>
    /// 保存到相册
    /// </summary> 
    public const string SAVE_TO_ALBUM = "SaveToAlbum";

    /// <summary>
    /// 可获取分享信息 
    /// </summary>
    public const string GET_SHARE_INFO = "GetShareInfo";

    /// <summary>
    /// 分享链接
    /// </summary>
    public const string SHARE_LINK = "ShareLink";
}
