/// <summary>
/// Gun weapon whose Angel model manager is attached to the hero as soon as it is created. In first
/// view, reload plays the fixed hero clip "reload" instead of the configured first-view reload
/// animation.
/// </summary>
public class SWeaponAngel : SWeaponGun
{
    public override void InitWeaponModelUnitManager(ConfigWeaponLine wl)
    {
        m_modelUnitMgr = new SWeaponModelUnitManagerAngel();
        m_modelUnitMgr.Init(this, wl);
        // The base manager is attached only on Switch, so here the model is on the hero from Init
        // onward.
        m_modelUnitMgr.Attach2Hero();
        m_im.Register(m_modelUnitMgr);
    }

    protected override void PlayReloadAni()
    {
        modelUnitMgr.PlayReloadAni(weaponReloadAni);
        if (hero.isFV)
        {
            hero.modelUnit.aniCtrl.PlayerAni("reload");
            modelUnitMgr.PlayReloadEffect(config.ReloadEffectName, config.ReloadEffectSlot);
        }
        else
        {
            hero.modelUnit.aniCtrl.PlayerAni(heroReloadAni);
        }
    }
}
