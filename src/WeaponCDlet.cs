/// <summary>
/// A cooldown indicator on the crosshair: shown while isEnable, counting time seconds.
/// </summary>
public class WeaponCDlet
{
    public float time;
    public bool isEnable;
}
