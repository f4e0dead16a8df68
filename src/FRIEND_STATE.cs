/// <summary>
/// A friend's presence as shown in the lists.
/// </summary>
public enum FRIEND_STATE
{
    OFFLINE,
    ONLINE,
    INROOM,
    INRANK,
    INFIGHT,
}
