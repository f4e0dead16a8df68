/// <summary>
/// A gun whose model is built by the WidowMaker model-unit manager, attached to the hero and
/// registered with m_im. Switching off stops the model animation and both weapon units.
/// </summary>
public class SWeaponGunWidowMaker : SWeaponGun
{

	public override void InitWeaponModelUnitManager(ConfigWeaponLine wl)
	{
		m_modelUnitMgr = new SWeaponModelUnitManagerWidowMaker();
		m_modelUnitMgr.Init(this, wl);
		m_modelUnitMgr.Attach2Hero();

		m_im.Register(m_modelUnitMgr);

	}

	public override void SwitchOff()
	{
		m_modelUnitMgr.StopAni();
		m_isCurWeapon = false;
		RemoveEvent();

		if (m_firstUnit != null)
		{
			m_firstUnit.SwitchOff();
			if (m_secondUnit != null)
			{
				m_secondUnit.SwitchOff();
			}
		}
	}
}
