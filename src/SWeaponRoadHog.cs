/// <summary>
/// Installs the RoadHog model unit manager, then initialises, attaches and registers it, in that
/// order.
/// </summary>
public class SWeaponRoadHog : SWeaponGun
{
	public override void InitWeaponModelUnitManager(ConfigWeaponLine wl)
	{
		m_modelUnitMgr = new SRoadHogWeaponModelUnitManager();
		m_modelUnitMgr.Init(this, wl);
		m_modelUnitMgr.Attach2Hero();
		m_im.Register(m_modelUnitMgr);
	}
}
