/// <summary>
/// Broad kind of a match rule: OW (ow, ow_teach), team PvP, or attack/defend (AD, the rest).
/// </summary>
public enum RuleModel
{
    OW,
    TeamPVP,
    AD,
}
