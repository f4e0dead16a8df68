/// <summary>
/// The logged-in player as the screens read it: Game.PlayerProxy's role data and id, which arrive
/// with toc_login_select.
/// </summary>
public static class PlayerSystem
{
    public static RoleData roleData
    {
        get { return Game.PlayerProxy.roleData; }
        set { Game.PlayerProxy.roleData = value; }
    }

    public static long roleId
    {
        get { return Game.PlayerProxy.playerId; }
        set { Game.PlayerProxy.playerId = value; }
    }

    public static long userId { get { return roleId; } }

    /// <summary>
    /// The role is taken from main_player_join too, which the login sends before login_sucess opens
    /// the screens that read it (whatever order the reply's handlers run in).
    /// </summary>
    public static void Init()
    {
        GameDispatcher.AddEventListener<toc_login_select>("main_player_join", OnMainPlayerJoin);
    }

    private static void OnMainPlayerJoin(toc_login_select proto)
    {
        roleId = proto.id;
        GlobalData.playerUid = proto.id;
        roleData = proto.data;
    }

    public static hero_degree GetHeroDegree(int heroId)
    {
        return Game.PlayerProxy.GetHeroDegree(heroId);
    }

    public static void LogEvent(int id)
    {
        Game.PlayerProxy.LogEvent(id);
    }

    /// <summary>
    /// Whether the item with this uid is the player's default fight role (skin).
    /// </summary>
    public static bool IsDefaultRoleItem(int uid)
    {
        return Game.PlayerProxy.IsDefaultFightRole(uid);
    }
}
