/// <summary>
/// Member privilege table over ConfigMemberPrivilegeLine rows, built with the key name "ID" and
/// adding no queries.
/// </summary>
public class ConfigMemberPrivilege : ConfigBase<ConfigMemberPrivilegeLine> {
    private ConfigMemberPrivilege() : base("ID")
    {
    }
}
