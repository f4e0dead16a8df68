/// <summary>
/// ConfigBase table of TDSKillInfo skill rows keyed by ID, with a public constructor.
/// </summary>
public class ConfigSkill : ConfigBase<TDSKillInfo>
{
    public ConfigSkill() : base("ID") { }
}
