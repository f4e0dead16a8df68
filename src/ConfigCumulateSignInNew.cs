/*
 * Defines cumulative sign-in reward rows keyed by ID, each with a reward, an icon and tip text.
 */
using UnityEngine;

public class ConfigCumulateSignInNewLine
{
    public int ID;

    public string Reward;

    public string Icon;

    public string Tip;
}

public class ConfigCumulateSignInNew : ConfigBase<ConfigCumulateSignInNewLine>
{
    private ConfigCumulateSignInNew() : base("ID")
    {
    }
}
