/// <summary>
/// Game input singleton; Driver creates it at start-up and updates it each frame unless a GM
/// script drives the player. Keys are read by the current InputReceiver (GameInputReceiver),
/// so its own frame update has nothing to poll.
/// </summary>
public class GameInput
{
    public static GameInput singleton;

    public GameInput()
    {
        singleton = this;
    }

    public void Update()
    {
    }
}
