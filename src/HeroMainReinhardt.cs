/*
 * Extends the main hero with one barrier servant. The first servant that is a ServantReinhardt is
 * kept and returned as servant id 0, and its barrier state is refreshed after team changes and
 * revives. Servant creation and hero release are announced through GameDispatcher events.
 */
using UnityEngine;

public class HeroMainReinhardt : HeroMain
{
    ServantReinhardt m_skillBarrier;
    public override void AddServant(Servant servant)
    {
        base.AddServant(servant);
        // Only the first matching servant is kept; later servants still go through base.AddServant
        // but never replace it.
        if (m_skillBarrier == null)
            m_skillBarrier = servant as ServantReinhardt;
        GameDispatcher.Dispatch("hero_reinhardt_servant_create", this);
    }

    public override void SetCamp(int teamId)
    {
        base.SetCamp(teamId);
        if (m_skillBarrier != null)
            m_skillBarrier.UpdateBarrierState();
    }

    public override void Proto_Revive(HeroReviveParam param)
    {
        base.Proto_Revive(param);
        if (m_skillBarrier != null)
            m_skillBarrier.UpdateBarrierState();
    }

    public override void ShowModelUnitFV()
    {
        if (string.IsNullOrEmpty(modelFV))
            return;
        unitMgr.ShowModelUnit<HeroModelUnitMainReinhardt>(modelFV);
    }

    public override Servant GetServant(int id)
    {
        if (id == 0)
            return m_skillBarrier;
        return base.GetServant(id);
    }

    public override void Release(bool cache = false)
    {
        base.Release(cache);
        GameDispatcher.Dispatch("hero_reinhardt_servant_release");
    }
}
