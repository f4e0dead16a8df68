/*
 * Declares death tip text rows, each tied to a killed hero id and a killing hero id, and their
 * table keyed by "Id".
 */
using System;

[Serializable]
public class ConfigPanelDeathTipLine
{
    public int Id;
    public string Tip;
    public int BeKillHeroId;
    public int KillHeroId;
}

public class ConfigPanelDeathTip : ConfigBase<ConfigPanelDeathTipLine> {
    private ConfigPanelDeathTip() : base("Id")
    {
    }
}
