/// <summary>
/// Corps member rank as sent in member_type; a lower value has more authority.
/// </summary>
public enum CORPS_MEMBER_TYPE
{
    TYPE_LEADER = 1,
    TYPE_VICE_LEADER = 2,
    TYPE_VICELEADER = TYPE_VICE_LEADER,
    TYPE_MEMBER = 3,
}
