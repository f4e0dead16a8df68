/*
 * Gives the gun a model unit manager that creates WeaponModelUnitZenyatta units, then inits it,
 * attaches it to the hero and registers it, in that order.
 */
using UnityEngine;

public class SWeaponZenyatta : SWeaponGun
{
    public override void InitWeaponModelUnitManager(ConfigWeaponLine wl)
    {
        m_modelUnitMgr = new SZenyattaWeaponModelUnitManager();
        m_modelUnitMgr.Init(this, wl);
        m_modelUnitMgr.Attach2Hero();
        m_im.Register(m_modelUnitMgr);
    }
}

public class SZenyattaWeaponModelUnitManager : SWeaponModelUnitManager
{
    protected override WeaponModelUnit GetModelUnitInstance()
    {
        return new WeaponModelUnitZenyatta();
    }
}

public class WeaponModelUnitZenyatta : WeaponModelUnit
{
}
