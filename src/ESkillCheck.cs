/// <summary>
/// Result of asking a skill whether it may be cast now.
/// </summary>
public enum ESkillCheck
{
    CanCast,
    NeedCD,
    NeedEnergy,
    NeedPower,
    Dead,
}
