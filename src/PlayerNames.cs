// The logged-in player under the other names the screens read it by. Each name shows
// Game.PlayerProxy's role data and id (as PlayerSystem does); none keeps a copy.

public class PlayerModel
{
    private static readonly PlayerModel s_instance = new PlayerModel();

    /// <summary>
    /// The instance holds no state. Its members forward to the proxy like the static ones.
    /// </summary>
    public static PlayerModel getInstance() { return s_instance; }
    public RoleData info { get { return Game.PlayerProxy.roleData; } }
    /// <summary>
    /// Instance returns the RoleData itself, not a PlayerModel; getInstance() gives the
    /// PlayerModel.
    /// </summary>
    public static RoleData Instance { get { return Game.PlayerProxy.roleData; } }
    public static RoleData playerInfo { get { return Game.PlayerProxy.roleData; } }
    public static RoleData GetInfo() { return Game.PlayerProxy.roleData; }
    public static long playerId { get { return Game.PlayerProxy.playerId; } }
}

public class GameManager
{
    private static readonly GameManager s_instance = new GameManager();

    /// <summary>
    /// Same as PlayerModel: the singleton carries no data of its own.
    /// </summary>
    public static GameManager Instance { get { return s_instance; } }
    public RoleData MyPlayerData { get { return Game.PlayerProxy.roleData; } }
    public static RoleData PlayerDTO { get { return Game.PlayerProxy.roleData; } }
    public static long PlayerId { get { return Game.PlayerProxy.playerId; } }
}

public class GameSocket
{
    public static readonly GameSocket instance = new GameSocket();

    /// <summary>
    /// Reads the proxy on each get; the instance keeps nothing.
    /// </summary>
    public RoleData mainRole { get { return Game.PlayerProxy.roleData; } }
}

public static class MainPlayer
{
    public static RoleData singleton { get { return Game.PlayerProxy.roleData; } }
    public static RoleData playerInfo { get { return Game.PlayerProxy.roleData; } }
    public static RoleData Info { get { return Game.PlayerProxy.roleData; } }
    public static long playerId { get { return Game.PlayerProxy.playerId; } }
    public static long Id { get { return Game.PlayerProxy.playerId; } }
}

public static class RoleDataManager
{
    public static RoleData currentPlayerInfo { get { return Game.PlayerProxy.roleData; } }
    public static RoleData roleInfo { get { return Game.PlayerProxy.roleData; } }
    public static long roleID { get { return Game.PlayerProxy.playerId; } }
}

public static class MyPlayerManager
{
    public static RoleData Player { get { return Game.PlayerProxy.roleData; } }
    public static long playerId { get { return Game.PlayerProxy.playerId; } }
}

public static class XuanYuan
{
    public static RoleData local_player { get { return Game.PlayerProxy.roleData; } }
}

public static class AccountManager
{
    public static RoleData ServerInfo { get { return Game.PlayerProxy.roleData; } }
}

public static class DataCenter
{
    public static RoleData MyInfo { get { return Game.PlayerProxy.roleData; } }
}

public static class AvatarDataManager
{
    public static RoleData GetInstance() { return Game.PlayerProxy.roleData; }
}

public static class RoleManager
{
    public static RoleData Get() { return Game.PlayerProxy.roleData; }
}

public static class GlobalMenuManager
{
    public static RoleData m_selfInfo { get { return Game.PlayerProxy.roleData; } }
}

public static class MainPlayerInfo
{
    public static RoleData roleInfo { get { return Game.PlayerProxy.roleData; } }
}

public static class PlayerInfoModel
{
    /// <summary>
    /// Unlike the other names, this reads a field of roleData, so it throws NullReferenceException
    /// when roleData is null.
    /// </summary>
    public static int honor_quick_game { get { return Game.PlayerProxy.roleData.honor_quick_game; } }
}

public static class HeroModel
{
    /// <summary>
    /// The player id under a hero name, the same value as every playerId here.
    /// </summary>
    public static long LocalHeroRoleId { get { return Game.PlayerProxy.playerId; } }
}

public static class HeroPlayer
{
    public static long PlayerID { get { return Game.PlayerProxy.playerId; } }
}

public static partial class Global
{
    public static RoleData _TDPlayerInfo { get { return Game.PlayerProxy.roleData; } }
    public static RoleData knight { get { return Game.PlayerProxy.roleData; } }
}

public static partial class PlayerDataManager
{
    /// <summary>
    /// Here Instance is the RoleData, not a manager object.
    /// </summary>
    public static RoleData Instance { get { return Game.PlayerProxy.roleData; } }
    public static RoleData baseData { get { return Game.PlayerProxy.roleData; } }
    public static RoleData m_playerInfo { get { return Game.PlayerProxy.roleData; } }
    public static long Playerid { get { return Game.PlayerProxy.playerId; } }
}

public class Globals
{
    public static readonly Globals Instance = new Globals();

    /// <summary>
    /// Created once with Globals. Its Id still reads the proxy on each get.
    /// </summary>
    public readonly PlayerInfo Player = new PlayerInfo();

    public class PlayerInfo
    {
        public long Id { get { return Game.PlayerProxy.playerId; } }
    }
}
