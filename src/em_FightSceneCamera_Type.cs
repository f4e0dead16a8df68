/// <summary>
/// The main hero's view, sent with hero_main_switch_view: first-person (FvMode) or third-person (TvMode).
/// </summary>
public enum em_FightSceneCamera_Type
{
    FvMode,
    TvMode,
}
