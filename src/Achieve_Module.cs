/// <summary>
/// Bounds of the achievement modules (ConfigAchievement.ModuleTag): tag 0 is the "All" entry,
/// real modules run from AM_BEGIN + 1 to AM_END - 1.
/// </summary>
public enum Achieve_Module
{
    AM_BEGIN = 0,
    AM_END = 16,
}
