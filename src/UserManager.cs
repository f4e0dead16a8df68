/// <summary>
/// The logged-in user's id, as the corps and team code asks for it; the id is PlayerSystem's.
/// </summary>
public class UserManager
{
    public static long UserId
    {
        get { return PlayerSystem.roleId; }
    }

    public long uid
    {
        get { return PlayerSystem.roleId; }
    }
}
