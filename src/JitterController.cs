/// <summary>
/// Shakes what a hero's melee swing catches: the force of the shake (curForce up to maxForce) and
/// the hero being dragged along (null when none).
/// </summary>
public class JitterController
{
    public float maxForce;
    public float curForce;
    public HeroBase dragObj;
}
