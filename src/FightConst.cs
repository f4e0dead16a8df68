/// <summary>
/// Fixed numbers of the fight: how often and how near the heroes' capture voice lines play.
/// </summary>
public static class FightConst
{
    /// <summary>Seconds between two "a friend is on the point" voice lines.</summary>
    public const float HERO_SOUNDFX_OCCUPY_TO_FRIEND_INTERVAL = 10f;

    /// <summary>Seconds between two checks for an enemy near a capturer.</summary>
    public const float HERO_SOUNDFX_FIND_ENAMY_INTERVAL = 5f;

    /// <summary>Distance within which a capturing enemy is called out.</summary>
    public const float HERO_SOUNDFX_FIND_ENAMY_DISTANCE = 15f;
}
