/*
 * Extends the main hero: after base setup it builds a combo-skill helper initialised with 10, and
 * each frame copies the skill manager's right-mouse-down flag into that helper.
 */
using UnityEngine;

internal class HeroMainSoldier76 : HeroMain
{
  private SLeienSkillManager leienSkillMgr;
  private CombSkill m_CombSkillDic;

  public override void Init(HeroInitParam param)
  {
    base.Init(param);
    this.leienSkillMgr = this.skillMgr as SLeienSkillManager;
    CombSkill combSkill = new CombSkill();
    combSkill.Init(10f);
    this.m_CombSkillDic = combSkill;
  }

  public override void Update()
  {
    base.Update();
    this.m_CombSkillDic.RBtnDown = this.leienSkillMgr.RightMouseBtnDowned;
  }
}
