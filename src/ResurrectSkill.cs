/// <summary>
/// Holds only the buff id; the class adds no behaviour.
/// </summary>
public class ResurrectSkill : SkillBase
{
    /// <summary>
    /// 阻止路西奥释放技能的 BUFF
    /// </summary>
    public const int ResurrectLimitBuff = 10147;
}
