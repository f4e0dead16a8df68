using UnityEngine;

/// <summary>
/// The player's session on the driver object: the way back to the login screen when the
/// session is lost.
/// </summary>
public class ClientSession : MonoBehaviour
{
    /// <summary>
    /// Drops the connection and the login, and shows the hall's login screen again.
    /// </summary>
    public static void BackToLogin()
    {
        NetClient.BackToLogin(true);
    }
}
