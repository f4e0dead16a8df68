/// <summary>
/// A friend from the platform SDK (Facebook, VK ...); the game fields are filled from
/// toc_player_social_friends_info when the server knows the friend's platform id.
/// </summary>
public class SDKFriendData
{
    public int friendid;
    public string friendIdStr;
    public string friendSuid;
    public string name;
    public string headicon;
    public bool hasInvite;

    public long pid;
    public string roleName;
    public int level;
    public int icon;
    public int honor;
    /// <summary>
    /// Place in the friends' ranking, 1 the first.
    /// </summary>
    public int queue;
}
