/// <summary>
/// 兑换
/// </summary>
public class ConfigExchange : ConfigBase<ConfigExchangeLine> {

    /// <summary>
    /// Rows are keyed by Id.
    /// </summary>
    private ConfigExchange() : base("Id") { }
}
