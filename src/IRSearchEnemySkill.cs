/*
 * Stores the real time at which the swing begins, which PanelWidowMaker reads to compute the
 * remaining buff time. For a hero that is neither the main hero nor an enemy, it also dispatches a
 * tip naming the sharer.
 */
using UnityEngine;

class IRSearchEnemySkill : SkillBase
{
    public const int BuffId = 10053;

    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();
        startTime = Time.realtimeSinceStartup;
        if (!m_hero.isHeroMain && !m_hero.isEnemy)
        {
            GameDispatcher.Dispatch("ui_show_tip", string.Format("Receive <color=#00d2ff>Soul Sight</color> shared by <color=#00d2ff>{0}</color>", m_hero.heroData.졟().name));
        }
    }

    public float startTime;
}
