/// <summary>
/// Names of GameDispatcher events, under the names some callers use; the values are those the
/// dispatching code sends (see SGameEvent for the others).
/// </summary>
public static class EventEnum
{
    public const string OW_GAMESTATE_CHANGE = SGameEvent.OW_GAMESTATE_CHANGE;
    public const string OCCUPY_POINT_CHANGE = SGameEvent.OCCUPY_POINT_CHANGE;
    public const string GAME_EXIT_BATTLE_SCENE = "game_exit_battle_scene";
    public const string DROPSYS_ADD_DROP = "dropsys_add_drop";
    public const string UI_TIMER_BOX_ADD_INFO = "UI_TIMER_BOX_ADD_INFO";
    public const string UI_TIMER_BOX_CROWN_BOX_INFO = "UI_TIMER_BOX_CROWN_BOX_INFO";
    public const string UI_TIMER_BOX_WIN_BOX_INFO = "UI_TIMER_BOX_WIN_BOX_INFO";
}
