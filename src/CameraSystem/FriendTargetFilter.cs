/*
 * Accepts a hero as a target only when it is loaded, alive, visible, not an enemy, lacks buff
 * 10091, and no ground lies between the camera slot and its center.
 */
using UnityEngine;

namespace CameraSystem
{
    internal class FriendTargetFilter : TargetFilter
    {
        protected override bool IsValidTarget(HeroBase hero)
        {
            Vector3 eyePos = MainCamera.singleton.positionSlot;
            return hero != null && !hero.released && hero.heroData.alive && hero.isVisible && !hero.isEnemy
                && !hero.HasBuff(10091) && !Physics.Linecast(eyePos, hero.centerPos, MapLayerMask.groundMask);
        }
    }
}
