/// <summary>
/// 晃动配置表
/// </summary>
public class ConfigShake : ConfigBase<ConfigShakeLine>
{
    /// <summary>
    /// Rows are keyed by the ID column.
    /// </summary>
    public ConfigShake() : base("ID") { }
}
