/// <summary>
/// Recharge table over TDRecharge rows, built with the key name "ID".
/// </summary>
public class ConfigRecharge : ConfigBase<TDRecharge> {
    public ConfigRecharge() : base("ID")
    {
    }
}
