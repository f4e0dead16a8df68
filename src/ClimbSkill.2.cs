/*
 * Turns a wall contact into a scripted climb and ends that climb frame by frame.
 * OnControllerColliderHit starts a climb only when all of these hold: forward and jump are held,
 * the wall faces the hero within 45 degrees, the struck object has a MatInfo whose first tag is
 * "climb", and the hero was grounded. It stores the wall top in climbLimitY and a lower climb-over
 * height in smallClimbTriggerY. While hero.status.climb is set, Update runs UpdateClimb, which
 * reads both fields to play the climb-over animation, push the hero over the edge and lift the
 * locks.
 */
using UnityEngine;

public class ClimbSkill
{
    public float climbLimitY;
    public float smallClimbTriggerY;
    public float lastHeroY = 0f;
    protected HeroMain hero;
    public ClimbSkill(HeroMain hero)
    {
        this.hero = hero;
    }

    /// <summary>
    /// y不等于0
    /// </summary>
    /// <param name="hit"></param>
    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // The angle is measured between the reversed contact normal and the hero's facing. Walking
        // straight into the wall gives 0, and up to 45 degrees off-axis is accepted.
        if (InputController.GetForwardKey() && InputController.GetJumpKey() && Vector3.Angle(-hit.normal, hero.face) <= 45f)
        {
            MatInfo temp = hit.gameObject.GetComponent<MatInfo>();
            bool headHit = temp && temp.Tags.Length > 0 && temp.Tags[0] == "climb";
            if (!hero.status.climb && !hero.status.climbed)
            {
                // CollidedBelow in the last move's flags means the hero was still on the ground,
                // so this version only starts a climb from standing.
                if (headHit && ((int)hero.modelUnit.m_lastCollisionFlags & (int)ECollisionFlags.CollidedBelow) != 0)
                {
                    hero.heroCtrl.jumpCtrl.FinishedJump();
                    hero.AddForbidMove();
                    hero.AddForbidJump();
                    hero.AddForbidLookAround();
                    hero.AddForbidFire();
                    hero.AddForbidSkill();
                    // Each AddForbid above has a matching DelForbid in UpdateClimb. Keep the two
                    // sets in step, or a lock survives the climb.
                    hero.modelUnit.gravity.SetGravity(0);
                    hero.modelUnit.gravity.SetSpeed(-7);
                    hero.modelUnit.Climb();
                    GameDispatcher.Dispatch(EGameEvent.HeroMain_BeginClimbWall);
                    climbLimitY = hit.collider.bounds.max.y;
                    // Example: a wall top at 5.0 and a collider height of 2.0 put the trigger at
                    // 3.4, so the climb-over animation starts before the top is reached.
                    smallClimbTriggerY = climbLimitY - hero.modelUnit.ColliderHeight * 0.8f;

                    if (hero.skillMgr.GetSkill<ReflectSkill>() != null)
                    {
                        var reflectSkill = hero.skillMgr.GetSkill<ReflectSkill>();
                        SkillHelper.SkillBreak<ReflectSkill>(hero, (int)EWeaponID.Reflect);
                    }
                }
            }
        }
    }

    public virtual void Update()
    {
        if (hero.status.climb)
        {
            UpdateClimb();
        }
    }

    void UpdateClimb()
    {
        // The climb ends on an above collision or on reaching the top; forward input is not
        // checked.
        if (((int)hero.modelUnit.m_lastCollisionFlags & (int)ECollisionFlags.CollidedAbove) != 0 ||
            hero.position.y >= climbLimitY
            )
        {
            hero.modelUnit.ClimbFinished();
            if (hero.modelUnit.aniCtrl.GetBool(GenjiAniDefine.SWORD))
            {
                hero.modelUnit.aniCtrl.SetTrigger(GenjiAniDefine.SWORD_IDLE);
            }
            else
            {
                hero.modelUnit.aniCtrl.SetTrigger(GenjiAniDefine.DART_IDLE);
            }
            hero.DelForbidMove();
            hero.DelForbidJump();
            hero.DelForbidLookAround();
            hero.DelForbidFire();
            hero.DelForbidSkill();
            hero.modelUnit.gravity.SetGravity(hero.heroCfg.Gravity);
            hero.modelUnit.gravity.SetSpeed(0);
            GameDispatcher.Dispatch(EGameEvent.HeroMain_EndClimbWall);
        }
        if (hero.position.y >= smallClimbTriggerY)
        {
            // Setting the trigger height to infinity makes the climb-over animation fire once per
            // climb. It is rearmed only when a new climb starts.
            smallClimbTriggerY = Mathf.Infinity;
            hero.modelUnit.aniCtrl.SetTrigger(GenjiAniDefine.CLIMBOVER, 0.1f);
        }
        if (hero.position.y >= climbLimitY)
        {
            // Once past the wall top, the hero is moved along its facing so that it steps onto the
            // ledge.
            hero.modelUnit.Move(hero.modelUnit.face);
        }
    }
}
