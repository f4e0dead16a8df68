/*
 * Declares quick start type rows, each a numeric Type with a Name, and their table keyed by
 * "Type".
 */
using System;

[Serializable]
public class ConfigQuickStartTypeLine
{
    public int Type;
    public string Name;
}

public class ConfigQuickStartType : ConfigBase<ConfigQuickStartTypeLine> {
    private ConfigQuickStartType() : base("Type")
    {
    }
}
