/// <summary>
/// Anti-addiction check result, as sent in toc_player_game_time_today.anti_addiction.
/// </summary>
public enum AntiAddictionState
{
    NotPass = 0,
    Pass = 1,
}
