/// <summary>
/// The game mode of the battle now running: the rule line WorldManager loaded, or null outside a battle.
/// </summary>
public static class GameType
{
    public static ConfigGameRuleLine Current
    {
        get { return 졶.WorldManager.singleton != null ? 졶.WorldManager.singleton.GetGameRuleLine() : null; }
    }
}
