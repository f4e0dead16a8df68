using UnityEngine;

namespace 졟
{
    /// <summary>
    /// Aim-assist selector: each Update picks the valid hero nearest the view centre, within the
    /// set distance (졶(float)) and view angle (졟(float)). 졈졡 is the pick. By default it picks
    /// living, visible friends; subclasses narrow this with 졶(HeroBase).
    /// </summary>
    internal class 졟졯 : AssistSelect
    {
        protected float m_maxAngle = 10f;

        protected float m_maxDistance = 20f;

        public void 졟(float maxAngle)
        {
            m_maxAngle = maxAngle;
        }

        public void 졶(float maxDistance)
        {
            m_maxDistance = maxDistance;
        }

        public HeroBase 졈졡 { get { return m_select; } }

        protected virtual bool 졶(HeroBase hero)
        {
            return hero != null && !hero.released && hero.heroData.alive && hero.isVisible && !hero.isEnemy;
        }

        public override void Update()
        {
            m_select = null;
            HeroMain self = HeroMain.singleton;
            if (self == null || global::졶.WorldManager.singleton == null)
            {
                return;
            }
            float bestAngle = m_maxAngle;
            foreach (HeroBase hero in global::졶.WorldManager.singleton.GetHeroList())
            {
                float angle;
                if (hero == self || !졶(hero) || !InView(hero, out angle))
                {
                    continue;
                }
                if (angle <= bestAngle)
                {
                    bestAngle = angle;
                    m_select = hero;
                }
            }
        }

        /// <summary>
        /// Whether the hero is within the distance and view angle; angle is its angle off the view centre.
        /// </summary>
        protected bool InView(HeroBase hero, out float angle)
        {
            Vector3 dir = hero.centerPos - 졟졟.singleton.positionSlot;
            angle = Vector3.Angle(졟졟.singleton.forwardCamera, dir);
            return dir.magnitude <= m_maxDistance && angle <= m_maxAngle;
        }
    }
}
