/*
 * Main-hero model that builds the Mccree controller in InitCtrl, giving DeadEyeSkill a look-speed
 * factor to set, and fires the stopAttack trigger before the base death handling.
 */
using UnityEngine;

/// <summary>
/// 麦克雷单位主角模型
/// </summary>
public class HeroModelUnitMainMccree : HeroModelUnitMain
{
    protected override void InitCtrl()
    {
        m_heroCtrl = new HeroModelUnitCtrlMainMccree();
        m_heroCtrl.Init(m_hero, this);
    }

    public override void Die(Vector3 diePos, string aniName)
    {
        aniCtrl.SetTrigger("stopAttack");
        base.Die(diePos,aniName);
    }
}
