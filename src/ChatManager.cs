/// <summary>
/// Chat-side references to open screens; the hero select panel clears its own when destroyed.
/// </summary>
public static class ChatManager
{
    public static PanelSelectHero selectHeroPanel;
}
