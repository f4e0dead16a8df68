/*
 * Defines special rule rows with a name and type, keyed by the MatchRule string.
 */
using System;

[Serializable]
public class ConfigSpecialRuleListLine
{
    public string MatchRule;
    public string RuleName;
    public int RuleType;
}

public class ConfigSpecialRuleList : ConfigBase<ConfigSpecialRuleListLine>
{
    public ConfigSpecialRuleList() : base("MatchRule") { }
}
