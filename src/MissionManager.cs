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
}
