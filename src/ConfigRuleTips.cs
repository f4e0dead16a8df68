/// <summary>
/// 玩法规则小贴示
/// </summary>
public class ConfigRuleTipeLine
{
    public string ruleName;
    public string ruleTips;
}

/// <summary>
/// Holds rule tip rows, looked up by their ruleName string rather than a numeric ID.
/// </summary>
public class ConfigRuleTips : ConfigBase<ConfigRuleTipeLine>
{
    public ConfigRuleTips() : base("ruleName") { }
}
