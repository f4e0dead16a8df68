/// <summary>
/// The player's missions as the master and apprentice code reaches them; the data is
/// PlayerMissionData's.
/// </summary>
public static class MissionManager
{
    public static 졶.PlayerMissionData singleton
    {
        get { return 졶.PlayerMissionData.singleton; }
    }

    /// <summary>
    /// Makes the one PlayerMissionData before the login, so it hears main_player_join.
    /// </summary>
    public static void Init()
    {
        if (졶.PlayerMissionData.singleton == null)
            new 졶.PlayerMissionData();
    }
}
