/// <summary>
/// Kind of a player's feedback, sent as complain_type.
/// </summary>
public enum FEEDBACK_TYPE
{
    FEEDBACK_TYPE_BUG = 1,
    FEEDBACK_TYPE_ACCOUNT = 2,
    FEEDBACK_TYPE_OTHER = 3,
}
