/// <summary>
/// 活动列表
/// </summary>
public class ConfigEventList : ConfigBase<ConfigEventListLine>
{
    /// <summary>
    /// Rows are keyed by Id.
    /// </summary>
    private ConfigEventList() : base("Id") { }
}
