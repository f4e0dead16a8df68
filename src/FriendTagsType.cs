/// <summary>
/// The friend list a row was shown in (the tab of PanelFriend); it chooses the row's drop menu.
/// </summary>
public enum FriendTagsType
{
    Friend,
    Recommend,
    Apply,
    BlackList,
    Recent,
    Master,
    Family,
    FB,
}
