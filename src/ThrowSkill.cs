/// <summary>
/// Skill with no behaviour of its own; everything comes from SkillBase.
/// </summary>
public class ThrowSkill : SkillBase
{
}
