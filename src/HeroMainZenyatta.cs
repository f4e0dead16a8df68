/// <summary>
/// Main-player Zenyatta hero. After base initialization it takes the skill manager as
/// SZenyattaSkillManager, creates the harmony parameters (hp 10) and the dart parameters, and
/// copies the enemy and friend assist-select heights from the sleep-dart and harmony skills. The
/// sleep-dart skill is fetched from the skill manager on first use and cached once it is non-null.
/// On each Update, harmony's mouse is marked active while the manager's right-button flag is set or
/// the dart action runs. The first-view model is shown only when a model name is set.
/// </summary>
class HeroMainZenyatta : HeroMain
{
    public bool m_writeFace;
    /// <summary>Set while the ultimate (card array) runs.</summary>
    public bool isUltimate;
    private MPHeroInit.FLHarmony harmony_param;
    private MPHeroInit.FLDartH DartH_param;

    private SZenyattaSkillManager zenyattaskillmanager;

    private SleepDartSkill m_sleepdartskill;
    SleepDartSkill sleepdartskill
    {
        get
        {
            return m_sleepdartskill ?? (m_sleepdartskill = skillMgr.GetSkill<SleepDartSkill>());
        }
    }

    public override void Init(HeroInitParam param)
    {
        base.Init(param);
        zenyattaskillmanager = skillMgr as SZenyattaSkillManager;

        harmony_param = new MPHeroInit.FLHarmony
        {
            hp = 10
        };
        DartH_param = new MPHeroInit.FLDartH();

        assistSelectEnemyHeight = sleepdartskill.m_assistSelectTargetHeight;
        assistSelectFriendHeight = skillMgr.GetSkill<HarmonySkill>().m_assistSelectTargetHeight;
    }

    public override void ShowModelUnitFV()
    {
        if (modelFV.IsNullOrEmpty())
        {
            return;
        }

        unitMgr.ShowModelUnit<HeroModelUnitMainZenyatta>(modelFV);
    }

    public override void Update()
    {
        base.Update();

        if (sleepdartskill != null)
        {
            //判断是否在使用技能
            harmony_param.mouse_active = zenyattaskillmanager.RightMouseBtnDowned || sleepdartskill.action.IsRuning();
        }
    }
}
