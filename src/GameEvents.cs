/// <summary>
/// Names of the battle round and occupy events sent through GameDispatcher.
/// </summary>
public static class GameEvents
{
    /// <summary>
    /// Each value equals its constant's name. Dispatchers and listeners must use the same string,
    /// so renaming a value splits them.
    /// </summary>
    public const string ow_gamestate_change = "ow_gamestate_change";
    public const string ow_game_score_change = "ow_game_score_change";
    public const string game_battle_round_init = "game_battle_round_init";
    public const string game_battle_round_ready = "game_battle_round_ready";
    public const string game_battle_round_start = "game_battle_round_start";
    public const string game_battle_round_play = "game_battle_round_play";
    public const string occupy_point_change = "occupy_point_change";
    public const string occupy_point_finished = "occupy_point_finished";
    public const string occupy_state_change = "occupy_state_change";
}
