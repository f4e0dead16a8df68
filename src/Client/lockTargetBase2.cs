using UnityEngine;

namespace Client
{
    class EnemyLockTarget : Hotfix.LockTargetBase
    {
        /// <summary>
        /// Enemy target: attackable, visible, hostile, and with no obstacle between our slot
        /// position and its centre.
        /// </summary>
        protected override bool IsValidTarget(HeroBase a)
        {
            Vector3 b = ClientMain.singleton.positionSlot;
            return a != null && a.canBeAttacked && a.isVisible && a.isEnemy && !Physics.Linecast(b, a.centerPos, SGameSetting.LAYER_MASK_BUILDING);
        }
    }

    class EnemyLockTargetExcludeBuff : EnemyLockTarget
    {
        protected override bool IsValidTarget(HeroBase a)
        {
            Vector3 b = ClientMain.singleton.positionSlot;
            // Same as the base enemy check, but also rejects heroes carrying buff 10113.
            return a != null && a.canBeAttacked && a.isVisible && a.isEnemy && !a.HasBuff(10113) && !Physics.Linecast(b, a.centerPos, SGameSetting.LAYER_MASK_BUILDING);
        }
    }

    class FriendLockTarget : Hotfix.LockTargetBase
    {
        /// <summary>
        /// Ally target: not released, alive, visible, friendly, and in line of sight.
        /// </summary>
        protected override bool IsValidTarget(HeroBase a)
        {
            Vector3 b = ClientMain.singleton.positionSlot;
            return a != null && !a.released && a.heroData.alive && a.isVisible && !a.isEnemy && !Physics.Linecast(b, a.centerPos, SGameSetting.LAYER_MASK_BUILDING);
        }
    }

    class FriendLockTargetExcludeBuff : FriendLockTarget
    {
        protected override bool IsValidTarget(HeroBase a)
        {
            Vector3 b = ClientMain.singleton.positionSlot;
            // Same as the base ally check, but also rejects heroes carrying buff 10114.
            return a != null && !a.released && a.heroData.alive && a.isVisible && !a.isEnemy && !a.HasBuff(10114) && !Physics.Linecast(b, a.centerPos, SGameSetting.LAYER_MASK_BUILDING);
        }
    }
}
