/*
 * Legion main screen intro table: each row pairs a TabName, given to ConfigBase, with its Content.
 */
using System;
using UnityEngine;

/// <summary>
/// 军团主界面左侧简介
/// </summary>
[System.Serializable]
public class ConfigLegionIntroLine
{
    public string TabName;
    public string Content;
}

public class ConfigLegionIntro : ConfigBase<ConfigLegionIntroLine>
{
    private ConfigLegionIntro() : base("TabName") { }
}
