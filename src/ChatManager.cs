/// <summary>
/// Chat-side references to open screens; the hero select panel clears its own when destroyed.
/// Also the time of the last corps recruitment post (realtimeSinceStartup, 0 for none) and the
/// seconds a new one waits after it.
/// </summary>
public class ChatManager
{
    public static PanelSelectHero selectHeroPanel;

    public float topMsgTime;
    public float topMsgSpace = 60f;
}
