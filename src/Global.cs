using System.Collections.Generic;

/// <summary>
/// Process-wide values shared between the updater and the game: the version numbers, the
/// settings the updater hands over in Dic, and a shortcut for sending to the game server.
/// </summary>
public static partial class Global
{
    /// <summary>
    /// Values passed on by the updater (UpdateWorker), by name, such as "UpdateUrl",
    /// "ServerVersionDic" or "OpenAllLog".
    /// </summary>
    public static Dictionary<string, object> Dic = new Dictionary<string, object>();

    /// <summary>
    /// Version of the installed package.
    /// </summary>
    public static string appVersion = "1.0.0";

    /// <summary>
    /// Server list address named by the package's version info.
    /// </summary>
    public static string gameDefineServerlistUrl = "";

    /// <summary>
    /// When set, the test server list (serverlistTest.txt) is used.
    /// </summary>
    public static bool useDebugServerlistUrl = false;

    /// <summary>
    /// Version of the resources the client runs (the updater sets it; at first start the
    /// package's own).
    /// </summary>
    public static string currentVersion = appVersion;

    /// <summary>
    /// Id of the pending match-wait timer (TimerManager); -1 for none.
    /// </summary>
    public static int matchWaitID = -1;

    /// <summary>
    /// The logged-in player's values (honor, corps_coin, vip_level ...): the role data of the login.
    /// </summary>
    public static RoleData Settings
    {
        get { return Game.PlayerProxy.roleData; }
    }

    /// <summary>
    /// A short floating notice (TipsManager).
    /// </summary>
    public static void FloatNotice(string msg)
    {
        TipsManager.Instance.ShowTips(msg);
    }

    /// <summary>
    /// The connection to the game server.
    /// </summary>
    public static readonly GameClient g_GameClient = new GameClient();

    /// <summary>
    /// ConfigItem ids of the items the screens look up by name.
    /// </summary>
    public enum EItemId
    {
        WARFARE_SUPPLY = 6001,
    }

    public static void Send(tos_base msg)
    {
        NetClient.Send(msg);
    }

    public class GameClient
    {
        public void Send(tos_base msg)
        {
            NetClient.Send(msg);
        }
    }
}
