/*
 * Adds two friend-picking paths to HeroMain for the angel hero. The first is the inherited assist
 * selector, replaced in Init. The second is held in 젥젼 and ticked each frame while the hero is
 * selected. Each path returns a friend only when its own skill can be cast and the hero is alive.
 */
using 졟;

public class HeroMainAngel : HeroMain
{
    internal 졟졯 젥젼;
    private GuardianAngelSkill m_guardianAngelSkill;
    public bool is_TVmode;
    public GuardianAngelSkill guardianAngelSkill
    {
        get
        {
            // The skill is looked up once and cached; if GetSkill returns null, the lookup repeats
            // on the next access.
            return m_guardianAngelSkill ?? (m_guardianAngelSkill = m_skillMgr.GetSkill<GuardianAngelSkill>());
        }
    }
    private LightOfCureSkill m_lightOfCureSkill;
    private LightOfCureSkill lightOfCureSkill
    {
        get
        {
            return m_lightOfCureSkill ?? (m_lightOfCureSkill = m_skillMgr.GetSkill<LightOfCureSkill>());
        }
    }
    public override void Init(HeroInitParam param)
    {
        base.Init(param);
        // This runs after base.Init, so the selector built here is the one left in
        // m_assistSelectFriend.
        졟졯 assistSelector = new 졟졯();
        assistSelector.졟(5f);
        assistSelector.졶(30f);
        m_assistSelectFriend = assistSelector;
        졟젳 healSelector = new 졟젳();
        healSelector.졶(15f);
        젥젼 = healSelector;
    }
    public override void ShowModelUnitFV()
    {
        if (ExtendFuncHelper.IsNullOrEmpty(modelFV))
        {
            return;
        }
        unitMgr.ShowModelUnit<HeroModelUnitMainAngel>(modelFV);
    }
    public override void Update()
    {
        base.Update();
        if (!heroData.heroSelected)
        {
            return;
        }
        if (젥젼 != null)
        {
            젥젼.Update();
        }
    }
    public override HeroBase AssistSelectFriend
    {
        get
        {
            if (this.guardianAngelSkill == null || this.guardianAngelSkill.CheckSkill() != ESkillCheck.CanCast)
            {
                return null;
            }
            if (!heroData.alive)
            {
                return null;
            }
            return base.AssistSelectFriend;
        }
    }
    public HeroBase AssistSelectFriend2
    {
        get
        {
            if (this.lightOfCureSkill == null || this.lightOfCureSkill.CheckSkill() != ESkillCheck.CanCast)
            {
                return null;
            }
            if (!heroData.alive)
            {
                return null;
            }
            if (젥젼 == null)
            {
                return null;
            }
            // Unlike AssistSelectFriend, this path is gated on lightOfCureSkill and reads its
            // result from 젥젼 rather than from the base selector.
            return 젥젼.졈졡;
        }
    }
}
