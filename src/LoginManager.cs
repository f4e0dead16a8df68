/// <summary>
/// Logging out: drops the connection and the login and goes back to the hall's login screen.
/// </summary>
public static class LoginManager
{
    public static void Logout()
    {
        NetClient.BackToLogin(true);
    }
}
