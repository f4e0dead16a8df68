/// <summary>
/// Net helper of the game: Init makes sure the message factories, handlers and login listeners are there
/// before the first message arrives.
/// </summary>
public static class GameNetHelper
{
    public static void Init()
    {
        NetClient.Setup();
        PlayerSystem.Init();
        MissionManager.Init();
    }
}
