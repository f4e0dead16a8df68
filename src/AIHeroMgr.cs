/// <summary>
/// The AI heroes' side of the local player: the player they are bound to (null when none).
/// </summary>
public static class AIHeroMgr
{
    private static HeroMain m_mainPlayer;

    public static void BindAIHero2MainPlayer(HeroMain hero)
    {
        m_mainPlayer = hero;
    }
}
