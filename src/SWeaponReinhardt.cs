/// <summary>
/// On Init the weapon attaches a spread component. Each fired unit plays the fire effect and one of
/// two swing sounds, the first when FirePositionCnt is zero. The spread updates only in first view.
/// </summary>
public class SWeaponReinhardt : SWeaponBase
{
    public override void Init(ConfigWeaponLine wl, HeroBase hero)
    {
        base.Init(wl, hero);
        m_spread = new SWeaponSpread();
        m_spread.Init(this);
    }

    public override void UnitFire(WeaponUnit unit, int fireID = -1)
    {
        base.UnitFire(unit, fireID);
        PlayFire(unit.GetBulletData(), fireID, unit.FirePositionCnt());
        hero.PlaySoundFx(unit.FirePositionCnt() == 0 ? "dachui_pugong1" : "dachui_pugong2", hero.heroData.alive, -1, 0, false);
    }

    public override void Update()
    {
        base.Update();
        if (hero.isFV && m_spread != null)
        {
            m_spread.Update();
        }
    }

}
