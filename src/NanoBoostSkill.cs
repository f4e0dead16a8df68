/*
 * Casts on the friendly ids from the hero's assist selection, replacing any passed targets. A null
 * or empty selection shows a tip instead of casting.
 */
using UnityEngine;

public class NanoBoostSkill : SkillBase
{
    public const int BUFF_ID = 10114;

    HeroMainAna m_heroana;

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        // CastSkill relies on this cast. For a hero that is not a HeroMainAna, this field is null.
        m_heroana = hero as HeroMainAna;
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        int[] array = m_heroana.AssistSelectFriendsId();
        if (array != null && array.Length > 0)
        {
            target = array;
            base.CastSkill(target, param);
        }
        else
        {
            GameDispatcher.Dispatch<string>("ui_show_tip", "Not locked on friendly target");
        }
    }
}
