/// <summary>
/// Data about the session that outlives single screens.
/// </summary>
public static class GlobalData
{
    /// <summary>
    /// Text shown instead of the built-in one when the connection is lost; empty for none.
    /// </summary>
    public static string errorMessage = "";

    /// <summary>
    /// Uid of the logged-in player; 0 before login.
    /// </summary>
    public static long playerUid;
}
