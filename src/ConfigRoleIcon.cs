/*
 * Defines role icon rows with sex, name, display order and source, keyed by ID.
 */
using System;

[Serializable]
public class ConfigRoleIconLine
{
    public int ID;
    public int Sex;
    public string Name;
    public int DisplayIndex;
    public int Source;
}

public class ConfigRoleIcon : ConfigBase<ConfigRoleIconLine>
{
    private ConfigRoleIcon() : base("ID") { }
}
