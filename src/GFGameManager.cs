/// <summary>
/// State of the game as a whole: whether the server session is up and the player's data loaded.
/// </summary>
public class GFGameManager
{
    public static readonly GFGameManager Instance = new GFGameManager();

    /// <summary>
    /// Time stamp that item deadlines are also checked against (TimeUtil.CheckItemRemainTime); -1 while not set.
    /// </summary>
    public int Curtime = -1;

    /// <summary>
    /// Logged in to the game server.
    /// </summary>
    public bool _IsServerInit()
    {
        return ConnectToServer.LoginVerifySuccess;
    }

    /// <summary>
    /// The player's role data has arrived.
    /// </summary>
    public bool _IsLoadCoreComplete()
    {
        return PlayerSystem.roleData != null;
    }
}
