/// <summary>
/// When the hero's isFV is set, plays the fixed "fire" animation instead of the given name;
/// otherwise defers to the base.
/// </summary>
public class SWeaponModelUnitManagerAngel : SWeaponModelUnitManager
{
    public override void PlayFireAni(string ani)
    {
        if (m_hero.isFV)
        {
            m_hero.modelUnit.aniCtrl.PlayAni("fire");
        }
        else
        {
            base.PlayFireAni(ani);
        }
    }
}
