/*
 * Accepts a hero only when it is present, unreleased, alive, visible and not an enemy, lacks buff
 * 10143, and a Linecast from positionSlot reaches it unobstructed.
 */
using UnityEngine;

namespace 졟
{
    internal class 졟젳 : 졟졯
    {
        protected override bool 졶(HeroBase hero)
        {
            Vector3 positionSlot = 졟졟.singleton.positionSlot;
            return hero != null && !hero.released && hero.heroData.alive && hero.isVisible && !hero.isEnemy && !hero.HasBuff(10143) && !Physics.Linecast(positionSlot, hero.centerPos, global::졶.젎.젭젾);
        }
    }
}
