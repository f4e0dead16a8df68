/// <summary>
/// Net helper of the game: Init makes sure the message factories and handlers are found
/// before the first message arrives.
/// </summary>
public static class GameNetHelper
{
    public static void Init()
    {
        NetClient.Setup();
    }
}
