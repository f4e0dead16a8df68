/*
 * Lets the hero climb a collider whose MatInfo has the tag "climb" when it runs into the wall
 * holding forward and jump, and lets go at the top. OnControllerColliderHit starts a climb: it
 * adds locks on moving, jumping, looking around, firing, skills and switching, and replaces
 * gravity with a fixed speed. It also records two heights from the wall's bounds. Update runs
 * Climb each frame while the hero's status reports climbing. Climb removes the same locks once the
 * hero hits something above, reaches the top or releases forward.
 */
using UnityEngine;

class ClimbSkill {
    protected HeroMain hero;
    protected float topY;
    protected float forbidJumpY;
    // Wall top and climb-over trigger heights used by GenjiClimbSkill.
    protected float climbLimitY;
    protected float smallClimbTriggerY;

    public ClimbSkill(HeroMain hero)
    {
        this.hero = hero;
    }

    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // -hit.normal points into the wall, so a head-on hit gives 0 degrees; a glancing hit over
        // 45 degrees, such as 60, is ignored.
        if (!InputController.GetForwardKey() || !InputController.GetJumpKey() || Vector3.Angle(-hit.normal, hero.face) > 45)
            return;
        MatInfo matInfo = hit.gameObject.GetComponent<MatInfo>();
        // Only the first tag is checked; "climb" in any later tag does not count.
        bool isClimbWall = matInfo && matInfo.Tags.Length > 0 && matInfo.Tags[0] == "climb";
        // Requires side contact, so landing on top of the wall or hitting it from below starts
        // nothing.
        if (!hero.status.climb && !hero.status.climbed && isClimbWall &&
            (hero.modelUnit.m_lastCollisionFlags & CollisionFlags.Sides) != 0)
        {
            hero.heroCtrl.jumpCtrl.FinishedJump();
            hero.AddForbidMove();
            hero.AddForbidJump();
            hero.AddForbidLookAround();
            hero.AddForbidFire();
            hero.AddForbidSkill();
            hero.AddForbidSwitch();

            hero.modelUnit.gravity.SetGravity(0);
            hero.modelUnit.gravity.SetSpeed(-7f);
            hero.modelUnit.Climb();

            GameDispatcher.Dispatch("heromain_begin_climb_wall");

            // World-space top of the wall. For example, with top 10 and a collider height of 2,
            // the climb-over point is 10 - 1.6 = 8.4.
            topY = hit.collider.bounds.max.y;
            forbidJumpY = topY - hero.modelUnit.ColliderHeight * 0.8f;
        }
    }

    public virtual void Update()
    {
        if (!hero.status.climb)
            return;
        Climb();
    }

    private void Climb()
    {
        // Any one of these ends the climb. Each lock added at the start is removed here, and the
        // configured gravity is restored.
        if ((hero.modelUnit.m_lastCollisionFlags & CollisionFlags.Above) != 0 || hero.position.y >= topY || !InputController.GetForwardKey())
        {
            hero.modelUnit.ClimbFinished();

            hero.DelForbidMove();
            hero.DelForbidJump();
            hero.DelForbidLookAround();
            hero.DelForbidFire();
            hero.DelForbidSkill();
            hero.DelForbidSwitch();

            hero.modelUnit.gravity.SetGravity(hero.heroCfg.Gravity);
            hero.modelUnit.gravity.SetSpeed(0);
            GameDispatcher.Dispatch("heromain_end_climb_wall");
        }
        if (hero.position.y >= forbidJumpY)
        {
            // Moving the threshold to float.MaxValue makes the climb-over animation play only once
            // per climb.
            forbidJumpY = float.MaxValue;
            hero.modelUnit.aniCtrl.PlayAni("climbOver",0.1f, -1, true);
        }
        if (hero.position.y >= topY)
        {
            // Past the top, the hero is pushed along its facing so it steps onto the ledge.
            hero.modelUnit.Move(hero.modelUnit.face, false);
        }
    }

}
