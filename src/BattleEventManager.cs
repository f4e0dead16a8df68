/// <summary>
/// Battle event hub; the instance Driver creates at start-up is the singleton.
/// </summary>
public class BattleEventManager
{
    public static BattleEventManager singleton;

    public BattleEventManager()
    {
        if (singleton != null)
        {
            Logger.Error("BattleEventManager is a singleton,but instance multi");
        }
        singleton = this;
    }
}
