/// <summary>
/// A hero's skills by their index in the skill manager (the keys Skill1-3, then the mouse skill
/// and the two ultimates).
/// </summary>
public enum ESkillType
{
    NormalSkill1 = 0,
    NormalSkill2 = 1,
    NormalSkill3 = 2,
    UltimateSkill1 = 4,
    UltimateSkill2 = 5,
}
