/*
 * Implements a dash skill. When the main hero casts it, the hero is forced into an airborne move
 * for m_endTime along its current move direction, its other inputs are locked, and the flash
 * animation plays; other players' copies only play the animation. Back-swing, break and end each
 * release the main hero's locks or forced move and stop the animation. Energy-change events from
 * the main hero are re-broadcast tagged with this skill's id.
 */
using UnityEngine;

public class FlashStepSkill : SkillBase
{
    /// <summary>
    /// Forced-move duration passed on each cast; back-swing and end cancel the move earlier by
    /// calling SetForceMoveOnAir with false.
    /// </summary>
    private float m_endTime = 10f;

    protected override void AddOrRemoveEvent(bool isAddorRemove)
    {
        GameDispatcher.AddOrRemoveEventListener<int>("hero_main_energy_change", OnEnergyChange, isAddorRemove);
    }

    private void OnEnergyChange(int current)
    {
        GameDispatcher.Dispatch<int, int>("hero_main_skill_energy_change", this.Skillid, current);
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        base.CastSkill(target, param);
    }

    #region
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
        // With no move input the direction is zero, so Vector3.forward is used to give the dash a
        // direction.
        if (heroModelUnitCtrlMain.moveDir == Vector3.zero)
        {
            heroModelUnitCtrlMain.SetForceMoveOnAir(true, m_endTime, Vector3.forward, true);
        }
        else
        {
            heroModelUnitCtrlMain.SetForceMoveOnAir(true, m_endTime, heroModelUnitCtrlMain.moveDir, true);
        }
        // The locks added here are removed by FF(false) in OnBreaked or OnEnded.
        FF(true);
        heroModelUnit.aniCtrl.Play("flash", true);
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        heroModelUnit.aniCtrl.Play("flash", true);
        base.OPUseSkill(pos, target_ids);
    }

    protected override void OnBeginBackSwing()
    {
        base.OnBeginBackSwing();

        if (m_hero.isHeroMain)
        {
            heroModelUnitCtrlMain.SetForceMoveOnAir(false, 0, default(Vector3), false);
        }
        heroModelUnit.aniCtrl.Play("flash", false);
    }

    protected override void OnBreaked()
    {
        base.OnBreaked();
        if (m_hero.isHeroMain)
        {
            FF(false);
        }
    }

    protected override void OnEnded()
    {
        base.OnEnded();
        if (m_hero.isHeroMain)
        {
            FF(false);
            heroModelUnitCtrlMain.SetForceMoveOnAir(false, 0, default(Vector3), false);
        }
        heroModelUnit.aniCtrl.Play("flash", false);
    }

    /// <summary>
    /// Adds or removes the same five forbid flags as a set, so entering and leaving stay symmetric.
    /// </summary>
    private void FF(bool isEnter)
    {
        if (isEnter)
        {
            m_heroMain.AddForbidMove();
            m_heroMain.AddForbidJump();
            m_heroMain.AddForbidFire();
            m_heroMain.AddForbidSkill();
            m_heroMain.AddForbidLookLeftRight();
        }
        else
        {
            m_heroMain.DelForbidMove();
            m_heroMain.DelForbidJump();
            m_heroMain.DelForbidFire();
            m_heroMain.DelForbidSkill();
            m_heroMain.DelForbidLookLeftRight();
        }
    }

    #endregion
}
