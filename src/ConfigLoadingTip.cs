/*
 * Loading tip table; each row holds one Tip text string.
 */
using System;
using UnityEngine;
[System.Serializable]
public class ConfigLoadingTipLine
{
    public string Tip;
}

public class ConfigLoadingTip : ConfigBase<ConfigLoadingTipLine>
{
    private ConfigLoadingTip() : base("") { }
}
