/// <summary>
/// The logged-in player, as the screens read it: the role data and id that the login
/// (Game.PlayerProxy, on toc_login_select) keeps.
/// </summary>
public static class PlayerSystem
{
    public static RoleData roleData
    {
        get { return Game.PlayerProxy.roleData; }
    }

    public static long roleId
    {
        get { return Game.PlayerProxy.playerId; }
    }

    public static void LogEvent(int id)
    {
        Game.PlayerProxy.LogEvent(id);
    }
}
