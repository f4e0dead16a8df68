/// <summary>
/// The cooldown indicator of the right-button skill.
/// </summary>
public class RightBtnWeaponCDlet : WeaponCDlet
{
}
