using System.Collections.Generic;
using UnityEngine;

namespace GameModules
{
    /// <summary>
    /// Like GuideAimTarget, but Target names several objects separated by ';' and the step
    /// completes once each of them has been aimed at.
    /// </summary>
    class GuideAimTargetMulti : GameLogic.GuideStep
    {
        const float CheckInterval = 0.5f;

        List<string> m_leftTargets;

        float m_nextCheckTime;

        protected override void OnStart()
        {
            // A name listed twice needs two hits, because Remove takes out one entry for each hit.
            m_leftTargets = new List<string>(Line.Target.Split(';'));
            m_nextCheckTime = Time.time + CheckInterval;
        }

        protected override void OnEnd()
        {
            m_leftTargets = null;
        }

        protected override void Update()
        {
            if (m_leftTargets == null || m_line == null || Time.time < m_nextCheckTime)
            {
                return;
            }
            // Added to the last check time rather than to Time.time, so checks stay on a 0.5 s
            // grid. After a stall, several checks run on later frames.
            m_nextCheckTime += CheckInterval;
            if (CameraManager.singleton == null || CameraManager.singleton.camera == null)
            {
                return;
            }
            RaycastHit hit;
            if (Physics.Raycast(AutoAim.CurAimRay, out hit, 1000f, LayerUtil.GetBattleInteractiveLayerMask()) && !LayerUtil.IsBuildLayer(hit.collider.gameObject.layer))
            {
                // The hit's root name counts, so a collider on any child marks its root as aimed
                // at.
                m_leftTargets.Remove(hit.collider.transform.root.name);
                if (m_leftTargets.Count == 0)
                {
                    Complete();
                }
            }
        }
    }
}
