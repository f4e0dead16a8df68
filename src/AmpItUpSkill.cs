/// <summary>
/// Skill with no behaviour beyond SkillBase.
/// </summary>
public class AmpItUpSkill : SkillBase
{

}
