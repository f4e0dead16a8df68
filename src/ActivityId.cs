/// <summary>
/// ConfigEventList ids of the events that other screens ask about by name.
/// </summary>
public static class ActivityId
{
    public const int CORPS_MATCH_ID = 1701;
    public const int RANK_ID = 1702;
}
