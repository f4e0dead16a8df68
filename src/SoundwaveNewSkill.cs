/// <summary>
/// Skill type that adds nothing to SkillBase; all its behaviour is inherited.
/// </summary>
public class SoundwaveNewSkill : SkillBase
{

}
