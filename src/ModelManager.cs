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
}
