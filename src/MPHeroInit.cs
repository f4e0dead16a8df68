/// <summary>
/// Per-hero state the local hero's skills share: the harmony orb (hp, and whether the mouse is
/// aiming it) and the dart.
/// </summary>
public static class MPHeroInit
{
    public class FLHarmony
    {
        public int hp;
        public bool mouse_active;
    }

    public class FLDartH
    {
    }
}
