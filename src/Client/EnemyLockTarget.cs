/*
 * Target filters for LockTargetBase. The enemy pair accepts heroes that are attackable, visible
 * and hostile, and the friend pair accepts heroes that are alive, not released, visible and
 * friendly. Each ExcludeBuff variant also rejects heroes that hold one buff id. Every filter
 * re-tests all of its conditions instead of calling the base class.
 */
using UnityEngine;

namespace Client
{
    class EnemyLockTarget : Hotfix.LockTargetBase
    {
        protected override bool IsValidTarget(HeroBase hero)
        {
            Vector3 slotPos = ClientMain.singleton.positionSlot;
            // The hero also needs a clear line from ClientMain's positionSlot to its center. Any
            // building-layer collider between the two rejects it, even if the aim ray already hit
            // it.
            return hero != null && hero.canBeAttacked && hero.isVisible && hero.isEnemy && !Physics.Linecast(slotPos, hero.centerPos, SGameSetting.LAYER_MASK_BUILDING);
        }
    }

    class EnemyLockTargetExcludeBuff : EnemyLockTarget
    {
        protected override bool IsValidTarget(HeroBase hero)
        {
            Vector3 slotPos = ClientMain.singleton.positionSlot;
            return hero != null && hero.canBeAttacked && hero.isVisible && hero.isEnemy && !hero.HasBuff(10113) && !Physics.Linecast(slotPos, hero.centerPos, SGameSetting.LAYER_MASK_BUILDING);
        }
    }

    class FriendLockTarget : Hotfix.LockTargetBase
    {
        protected override bool IsValidTarget(HeroBase hero)
        {
            Vector3 slotPos = ClientMain.singleton.positionSlot;
            return hero != null && !hero.released && hero.heroData.alive && hero.isVisible && !hero.isEnemy && !Physics.Linecast(slotPos, hero.centerPos, SGameSetting.LAYER_MASK_BUILDING);
        }
    }

    class FriendLockTargetExcludeBuff : FriendLockTarget
    {
        protected override bool IsValidTarget(HeroBase hero)
        {
            Vector3 slotPos = ClientMain.singleton.positionSlot;
            return hero != null && !hero.released && hero.heroData.alive && hero.isVisible && !hero.isEnemy && !hero.HasBuff(10114) && !Physics.Linecast(slotPos, hero.centerPos, SGameSetting.LAYER_MASK_BUILDING);
        }
    }
}
