/// <summary>
/// Gun weapon whose model unit manager is the Lucio variant. The manager is initialised with the
/// weapon config, attached to the hero and then registered with m_im.
/// </summary>
public class SWeaponLucio : SWeaponGun
{
    public override void InitWeaponModelUnitManager(ConfigWeaponLine wl)
    {
        m_modelUnitMgr = new SLucioWeaponModelUnitManager();
        m_modelUnitMgr.Init(this, wl);
        m_modelUnitMgr.Attach2Hero();
        m_im.Register(m_modelUnitMgr);
    }
}
