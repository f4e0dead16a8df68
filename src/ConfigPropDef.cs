/*
 * Declares property definition rows, holding name, add type, default, value type, prop and mode
 * strings plus a Valid flag, and their table keyed by "ID".
 */
using System;

[Serializable]
public class ConfigPropDefLine
{
    public string ID;
    public string Name;
    public string AddType;
    public string Default;
    public int Valid;
    public string ValueType;
    public string Prop;
    public string Mode;
    public string AddProp;
}

public class ConfigPropDef : ConfigBase<ConfigPropDefLine> {
    public ConfigPropDef() : base("ID")
    {
    }

    public string GetDispPropName(string type)
    {
        return "";
    }
}
