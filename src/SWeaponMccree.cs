/*
 * Gun whose model manager builds a revolver unit, which can fall back to the hero model's slots.
 */
using UnityEngine;

public class SWeaponMccree : SWeaponGun
{
    /// <summary>
    /// 武器模型控制器
    /// </summary>
    public override void InitWeaponModelUnitManager(ConfigWeaponLine wl)
    {
        // The manager is initialised, attached to the hero, then registered, in that order.
        m_modelUnitMgr = new SMccreeWeaponModelUnitManager();
        m_modelUnitMgr.Init(this, wl);
        m_modelUnitMgr.Attach2Hero();
        m_im.Register(m_modelUnitMgr);
    }
}
