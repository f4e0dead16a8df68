/*
 * Handles the end of a jump for another player's first-person model unit: it asks the hero's
 * aniCtrl about "pistol" and passes "jumpHuanchong" (null appends nothing) or "jumpHuanchong2" to
 * aniCtrl, sends "fly" false for winged heroes, then clears the jump flags, the move state and
 * m_lastIsJump.
 */
using DG.Tweening;


public class HeroModelUnitOtherWidowMakerFV : HeroModelUnitOtherFV
{
    public override void JumpFinished()
    {
        bool isPistol = false;
        if (m_hero != null && m_hero.modelUnit != null)
        {
            isPistol = m_hero.modelUnit.aniCtrl.졟("pistol");
        }

        if (status.jump)
        {
            aniCtrl.졶("jumpHuanchong" + (isPistol ? null : "2"));
        }

        if (hero.heroCfg.HasWing)
        {
            aniCtrl.졶("fly", false);
        }

        status.jump = false;
        status.doubleJump = false;
        moveState = MoveActionState.None;
        m_lastIsJump = false;
    }
}
