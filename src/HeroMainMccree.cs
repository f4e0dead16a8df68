/// <summary>
/// Hero main subclass that shows its FV model as a HeroModelUnitMainMccree. On each Update it sets
/// the outline manager's isInGun flag while the right mouse button is held down or the
/// SleepbangSkill action is running.
/// </summary>
public class HeroMainMccree : HeroMain
{
    SMccreeSkillManager mccreeSkillMgr;
    EffectOutLineMan effectOutLineMgr;

    public override void Init(HeroInitParam param)
    {
        base.Init(param);

        mccreeSkillMgr = skillMgr as SMccreeSkillManager;
        var outLineMgr = new EffectOutLineMan();
        outLineMgr.Init(4f);
        effectOutLineMgr = outLineMgr;
    }

    public override void ShowModelUnitFV()
    {
        if (modelFV.IsNullOrEmpty())
        {
            return;
        }
        unitMgr.ShowModelUnit<HeroModelUnitMainMccree>(modelFV);
    }

    public override void Update()
    {
        base.Update();
        effectOutLineMgr.isInGun = mccreeSkillMgr.RightMouseBtnDowned || GetSleepbangSkill().action.IsRuning();
    }

    private SleepbangSkill sleepbangSkill;
    SleepbangSkill GetSleepbangSkill()
    {
        // The skill is looked up once and then kept; a null result is looked up again on the next
        // call.
        return sleepbangSkill ?? (sleepbangSkill = skillMgr.GetSkill<SleepbangSkill>());
    }
}
