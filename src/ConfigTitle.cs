/*
 * Holds title rows in a ConfigBase table keyed by the Type column.
 */
using System;

public class ConfigTitle : ConfigBase<ConfigTitleLine>
{
    public ConfigTitle() : base("Type") { }
}
