/// <summary>
/// Quick start list table over ConfigQuickStartListLine rows, built with the key name "Id".
/// </summary>
public class ConfigQuickStartList : ConfigBase<ConfigQuickStartListLine> {
    private ConfigQuickStartList() : base("Id")
    {
    }
}
