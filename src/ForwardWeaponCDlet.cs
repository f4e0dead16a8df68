/// <summary>
/// The cooldown indicator of the forward (aimed) skill; it follows the special skill while that
/// one is aimed.
/// </summary>
public class ForwardWeaponCDlet : WeaponCDlet
{
    public bool isSpecialSkill;

    public void UpdateSpecialSkillCd(bool special)
    {
        isSpecialSkill = special;
    }
}
