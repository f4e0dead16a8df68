/// <summary>
/// The logged-in player as the screens read it: the role data and id that arrive with
/// toc_login_select (the same objects the login code keeps, so later changes show here too).
/// </summary>
public static class PlayerSystem
{
    public static RoleData roleData;
    public static long roleId;
    public static long userId { get { return roleId; } }

    private static void Toc_login_select(toc_login_select proto)
    {
        roleId = proto.id;
        roleData = proto.data;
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
        if (Game.PlayerProxy.defaultFightRoles == null)
        {
            return false;
        }
        foreach (var role in Game.PlayerProxy.defaultFightRoles)
        {
            if (role.uid == uid)
            {
                return true;
            }
        }
        return false;
    }
}
