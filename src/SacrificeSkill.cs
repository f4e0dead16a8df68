/*
 * Defines a skill whose overrides only forward to SkillBase. OPUseBullet has an empty body.
 */
using UnityEngine;

public class SacrificeSkill : SkillBase
{
    private HeroMainZarya m_heroMainZarya;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);

        // This is null when the hero is not a HeroMainZarya.
        m_heroMainZarya = hero as HeroMainZarya;
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        base.CastSkill(target, param);

 
    }
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);

       
    }


    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
    }


    internal override void OnFightMultiAtk(toc_fight_multi_atk a)
    {
        base.OnFightMultiAtk(a);


    }
    internal override void OnFightAtk(toc_fight_atk a)
    {
        base.OnFightAtk(a);
    }
    public void OPUseBullet(Vector3 startPos, Vector3 dir)
    {

    }
   

 
}
