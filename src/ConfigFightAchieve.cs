/// <summary>
/// 战斗成就
/// </summary>
public class ConfigFightAchieve : ConfigBase<ConfigFightAchieveLine> {

    /// <summary>
    /// Rows are keyed by the Type column.
    /// </summary>
    private ConfigFightAchieve() : base("Type") { }
}
