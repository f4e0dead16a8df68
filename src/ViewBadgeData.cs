/// <summary>
/// One badge shown when viewing a player: its ConfigAchievementIcon id.
/// </summary>
public class ViewBadgeData
{
    public int badge;
}
