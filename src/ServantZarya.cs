/*
 * Maintains an enemy master's quantum-shield collider for Zarya's servant. It shows the collider
 * on the master's third-person model at Init and hides it when the servant is hit or removed.
 * RemoveServant also deletes the servant from the master's servants collection by id.
 */
using UnityEngine;

using System.Collections.Generic;
public class ServantZarya : Servant
{


    public override void Init(ServantInitParam param)
    {
        base.Init(param);
        // The cast requires the master's model unit to be a HeroModelUnitOtherTV.
        if (m_heroMaster.isEnemy)
        {
            (m_heroMaster.modelUnit as HeroModelUnitOtherTV).ShowQuantumShieldCollider(true);
        }
    }

    internal override void Behit(ServantDieParam param)
    {
        if (m_heroMaster.isEnemy)
        {
            (m_heroMaster.modelUnit as HeroModelUnitOtherTV).ShowQuantumShieldCollider(false);
        }
        // The collider is hidden before base.Behit runs.
        base.Behit(param);

    }
    public void RemoveServant()
    {
        if (m_heroMaster.isEnemy)
        {
            (m_heroMaster.modelUnit as HeroModelUnitOtherTV).ShowQuantumShieldCollider(false);
        }
        // Removal is keyed by this servant's id.
        this.m_heroMaster.servants.Remove(this.id);
    }

}
