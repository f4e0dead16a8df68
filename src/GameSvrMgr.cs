/// <summary>
/// Game-server state the battle screens read. isInReconnect is true while the client rejoins a
/// fight after a lost connection, so the settlement only offers to leave.
/// </summary>
public static class GameSvrMgr
{
    public static bool isInReconnect;
}
