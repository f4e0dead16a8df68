/// <summary>
/// Holds one friend's server data plus list tag, tutor mark and description flags.
/// </summary>
public class FriendInfo
{
    public p_friend_data m_data;
    public bool m_isStyle;
    public int m_des;
    public int IsMaster;
    public FriendTagsType tags;
}
