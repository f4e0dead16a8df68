/*
 * Local push table whose rows are passed "ID" for ConfigBase.
 */
using UnityEngine;

public class ConfigLocalPush : ConfigBase<ConfigLocalPushLine>
{
    public ConfigLocalPush() : base("ID") { }
}
