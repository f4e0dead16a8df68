/// <summary>
/// Column and direction the corps member list is sorted by.
/// </summary>
public enum CORPS_MEMBER_SORT_COLS
{
    DEFAULT,
    LVL_DESC,
    LVL_ASC,
    WEEK_FIGHTING_DESC,
    WEEK_FIGHTING_ASC,
    FIGHTING_DESC,
    FIGHTING_ASC,
    HONOR_DESC,
    HONOR_ASC,
    MEMBERTYPE_DESC,
    MEMBERTYPE_ASC,
    ONLINE_DESC,
    ONLINE_ASC,
}
