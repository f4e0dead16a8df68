/*
 * Genji's wall climb follows the same flow and stored heights as ClimbSkill, with different rules.
 * A climb starts on a sideways contact (CollisionFlags.Sides) rather than from the ground. Events
 * are dispatched by string name, and Reflect is interrupted through its own BreakSkill. The climb
 * also ends as soon as forward input is released. Update is overridden so that this class's
 * private UpdateClimb runs, since the base Update only reaches the base version.
 */
using UnityEngine;

internal class GenjiClimbSkill : ClimbSkill
{
    public GenjiClimbSkill(HeroMain hero) : base(hero) { }

    public override void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (InputController.GetForwardKey() && InputController.GetJumpKey() && Vector3.Angle(-hit.normal, hero.face) <= 45f)
        {
            MatInfo temp = hit.gameObject.GetComponent<MatInfo>();
            bool headHit = temp && temp.Tags.Length > 0 && temp.Tags[0] == "climb";
            if (!hero.status.climb && !hero.status.climbed)
            {
                // Sides in the last move's flags means the hero was already pressing against a
                // wall, so no ground contact is required to start.
                if (headHit && ((int)hero.modelUnit.m_lastCollisionFlags & (int)CollisionFlags.Sides) != 0)
                {
                    hero.heroCtrl.jumpCtrl.FinishedJump();
                    hero.AddForbidMove();
                    hero.AddForbidJump();
                    hero.AddForbidLookAround();
                    hero.AddForbidFire();
                    hero.AddForbidSkill();
                    hero.modelUnit.gravity.SetGravity(0);
                    hero.modelUnit.gravity.SetSpeed(-7);
                    hero.modelUnit.Climb();
                    GameDispatcher.Dispatch("heromain_begin_climb_wall");
                    climbLimitY = hit.collider.bounds.max.y;
                    smallClimbTriggerY = climbLimitY - hero.modelUnit.ColliderHeight * 0.8f;

                    if (hero.skillMgr.GetSkill<ReflectSkill>() != null)
                    {
                        var reflectSkill = hero.skillMgr.GetSkill<ReflectSkill>();
                        reflectSkill.BreakSkill();
                    }
                }
            }
        }
    }

    public override void Update()
    {
        if (hero.status.climb)
        {
            UpdateClimb();
        }
    }

    void UpdateClimb()
    {
        if (((int)hero.modelUnit.m_lastCollisionFlags & (int)CollisionFlags.Above) != 0 ||
            hero.position.y >= climbLimitY ||
            !InputController.GetForwardKey())
        {
            hero.modelUnit.ClimbFinished();
            if (hero.modelUnit.aniCtrl.GetBool("sword"))
            {
                hero.modelUnit.aniCtrl.SetTrigger("sword_idle");
            }
            else
            {
                hero.modelUnit.aniCtrl.SetTrigger("dart_idle");
            }
            hero.DelForbidMove();
            hero.DelForbidJump();
            hero.DelForbidLookAround();
            hero.DelForbidFire();
            hero.DelForbidSkill();
            hero.modelUnit.gravity.SetGravity(hero.heroCfg.Gravity);
            hero.modelUnit.gravity.SetSpeed(0);
            GameDispatcher.Dispatch("heromain_end_climb_wall");
        }
        if (hero.position.y >= smallClimbTriggerY)
        {
            // float.MaxValue disarms the climb-over trigger for the rest of this climb.
            smallClimbTriggerY = float.MaxValue;
            hero.modelUnit.aniCtrl.SetTrigger("climbOver", 0.1f);
        }
        if (hero.position.y >= climbLimitY)
        {
            hero.modelUnit.Move(hero.modelUnit.face, false);
        }
    }

}
