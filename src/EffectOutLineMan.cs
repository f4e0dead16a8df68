/// <summary>
/// Outlines enemies for the local hero: within outLineRange while aiming (isInGun).
/// </summary>
public class EffectOutLineMan
{
    public float outLineRange;
    public bool isInGun;

    public void Init(float range)
    {
        outLineRange = range;
    }
}
