/*
 * Internal table of mode groups, each row naming a group and listing its ModeGroup strings.
 */
using System;
using UnityEngine;


[Serializable]
class ConfigJokeModeGroupLine
{
    public int GroupId;
    public string[] ModeGroup;
    public string GroupName;
}

class ConfigJokeModeGroup : ConfigBase<ConfigJokeModeGroupLine>
{
    public ConfigJokeModeGroup() : base("ID") { }
}
