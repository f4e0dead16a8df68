/// <summary>
/// The player's missions as the item code reaches them; the data is PlayerMissionData's.
/// </summary>
public static class MissionSystem
{
    public static 졶.PlayerMissionData singleton
    {
        get { return 졶.PlayerMissionData.singleton; }
    }
}
