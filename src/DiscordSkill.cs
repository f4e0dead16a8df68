/*
 * Casts only at the enemy picked by assist aim, replacing any passed targets with that one id;
 * with no enemy picked it shows a tip and does not cast.
 */
using UnityEngine;

class DiscordSkill : SkillBase
{
    /// <summary>
    /// PanelAna checks this buff together with the caster's id to place its marker.
    /// </summary>
    public const int BUFF_ID = 10113;

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        if (m_heroMain.AssistSelectEnemy != null)
        {
            target = new int[] { m_heroMain.AssistSelectEnemy.id };
            base.CastSkill(target, param);
        }
        else
        {
            GameDispatcher.Dispatch<string>("ui_show_tip", "Not locked on enemy target");
        }
    }
}
