/*
 * Picks the hero under the screen-center aim point on each Update. A ray from the camera through
 * the screen center collects colliders on the auto-target layer, and each hit is mapped back to
 * its hero. A minimum distance and the subclass's IsValidTarget filter then decide which heroes
 * remain. Of those, the one whose screen x is nearest the center becomes target; if none remain,
 * target is null. AddAssistSelectCollider gives hero models the trigger collider on that layer
 * that the ray looks for.
 */
using UnityEngine;
using Client;

namespace Hotfix
{
    abstract class LockTargetBase
    {
        public HeroBase target;
        private float m_minDistance;
        /// <summary>
        /// Reused on every Update. Only the first candidateCount entries are filled and the rest
        /// are null. It is cleared only when the ray hits something, so after a frame with no hits
        /// GetCandidates still returns the last filled list.
        /// </summary>
        private HeroBase[] m_candidates = new HeroBase[20];
        /// <summary>
        /// Stored raw. The maxDistance getter subtracts 0.5, so the default gives a ray 39.5 long.
        /// </summary>
        private float m_maxDistance = 40f;
        private float m_lockFactor = 1f;
        /// <summary>
        /// Dirty flag. It starts true so the first check sees a change, the lockFactor setter sets
        /// it, and ClearLockFactorChanged clears it.
        /// </summary>
        private bool m_lockFactorChanged = true;

        /// <summary>
        /// 是否监听鼠标位置改变
        /// </summary>
        public bool listenAimPosition = true;

        /// <summary>
        /// 只可以锁定准星屏幕位置正负相差X的目标，小于0时无限制
        /// </summary>
        public float maxScreenOffsetX = -1f;

        protected abstract bool IsValidTarget(HeroBase hero);
        private RaycastHit[] m_hitCache = new RaycastHit[50];

        private Ray aimRay
        {
            get { return ClientMain.singleton.camera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f)); }
        }

        private Vector3 selfPosition
        {
            get { return ClientMain.singleton.position; }
        }

        public float maxDistance
        {
            get { return m_maxDistance - 0.5f; }
            set { m_maxDistance = value; }
        }

        public float minDistance
        {
            get { return m_minDistance; }
            set { m_minDistance = value; }
        }

        public float lockFactor
        {
            get { return m_lockFactor; }
            set
            {
                m_lockFactor = value;
                m_lockFactorChanged = true;
            }
        }

        public bool lockFactorChanged
        {
            get { return m_lockFactorChanged; }
        }

        public void ClearLockFactorChanged()
        {
            m_lockFactorChanged = false;
        }

        public void Update()
        {
            if (!listenAimPosition)
            {
                target = null;
                return;
            }

            // Hits on the auto-target layer come from the assistSelect colliders made by
            // AddAssistSelectCollider. Each hit's root object hash is looked up in the world
            // manager to get its hero.
            int hitCount = Physics.RaycastNonAlloc(this.aimRay, m_hitCache, this.maxDistance, SGameSetting.LAYER_MASK_AUTOTARGET);

            if (hitCount > m_hitCache.Length)
            {
                Logger.Error("缓存数组不足");
            }

            if (hitCount > 0)
            {
                int i;
                for (i = 0; i < m_candidates.Length; i++)
                {
                    m_candidates[i] = null;
                }

                int candidateCount = 0;
                for (i = 0; i < hitCount; i++)
                {
                    HeroBase heroBase = global::졶.WorldManager.singleton.GetHeroByHash(m_hitCache[i].transform.root.gameObject.GetHashCode());

                    // Comparing squared lengths avoids a square root. With minDistance 0, no hero
                    // is excluded by distance.
                    if (!(Vector3.SqrMagnitude(heroBase.position - this.selfPosition) < this.minDistance * this.minDistance) && this.IsValidTarget(heroBase))
                    {
                        m_candidates[candidateCount] = heroBase;
                        candidateCount++;
                    }
                }

                if (candidateCount == 0)
                {
                    target = null;
                    return;
                }

                int bestIndex = -1;
                // Starting at float.MaxValue makes the first candidate win its comparison, so
                // bestIndex is set whenever a candidate exists. Only the horizontal offset counts:
                // with width 1920, candidates at x 900 and 1000 are 60 and 40 from 960, so the
                // second wins. Ties keep the earlier candidate.
                float bestX = float.MaxValue;
                for (int j = 0; j < candidateCount; j++)
                {
                    HeroBase candidate = m_candidates[j];
                    Vector3 screenPos = ClientMain.singleton.camera.WorldToScreenPoint(candidate.centerPos);

                    if (Mathf.Abs(screenPos.x - Screen.width * 0.5f) < Mathf.Abs(bestX - Screen.width * 0.5f))
                    {
                        bestIndex = j;
                        bestX = screenPos.x;
                    }
                }

                if (bestIndex >= 0)
                {
                    target = m_candidates[bestIndex];
                    return;
                }
            }

            target = null;
        }

        /// <summary>
        /// Does nothing without a main hero or a model. Otherwise it reuses or creates the
        /// assistSelect child and places it at the model's origin on the auto-target layer with a
        /// trigger capsule. It then registers that capsule with the model, which must be a
        /// HeroModelUnitOther, and binds an AssistSelectSpace to the hero.
        /// </summary>
        public static void AddAssistSelectCollider(HeroModelUnit a)
        {
            if (HeroMain.singleton == null || a == null)
            {
                return;
            }
            Transform transform = a.transform;
            Transform assistSelect = transform.FindChild("assistSelect");
            if (assistSelect == null)
            {
                assistSelect = new GameObject("assistSelect").transform;
            }
            assistSelect.SetParent(transform.transform);
            assistSelect.localPosition = Vector3.zero;
            assistSelect.gameObject.layer = SGameSetting.LAYER_VALUE_AUTOTARGET;
            CapsuleCollider capsuleCollider = assistSelect.gameObject.AddMissingComponent<CapsuleCollider>();
            capsuleCollider.isTrigger = true;
            (a as HeroModelUnitOther).AddCollider(capsuleCollider);
            AssistSelectSpace assistSelectSpace = assistSelect.gameObject.AddMissingComponent<AssistSelectSpace>();
            assistSelectSpace.Init(a.hero);
        }

        public HeroBase[] GetCandidates()
        {
            return m_candidates;
        }
    }
}
