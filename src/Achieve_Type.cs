/// <summary>
/// What an achievement rewards (ConfigAchievement.AchieveType): 2 is a title, as AchieveManager_2 reads it.
/// </summary>
public enum Achieve_Type
{
    AT_TITLE = 2,
    AT_ICON = 3,
    AT_BADGE = 4,
}
