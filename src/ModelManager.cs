/// <summary>
/// Reaches the player's data models; UserData is the logged-in role (null before login).
/// </summary>
public class ModelManager
{
    private static readonly ModelManager s_instance = new ModelManager();

    public static ModelManager Instance
    {
        get { return s_instance; }
    }

    public RoleData UserData
    {
        get { return PlayerSystem.roleData; }
    }

    public static ModelManager Player
    {
        get { return s_instance; }
    }

    public long GetPlayerId()
    {
        return Game.PlayerProxy.playerId;
    }
}
