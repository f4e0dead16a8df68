/// <summary>
/// Row type that FightManager.GetKingSolo returns; no caller reads a member of it.
/// </summary>
public class ConfigKingLine
{
}
