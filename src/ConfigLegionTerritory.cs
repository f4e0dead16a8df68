/*
 * Legion territory table whose rows are passed "ID" for ConfigBase.
 */
using UnityEngine;

/// <summary>
/// 领地
/// </summary>

public class ConfigLegionTerritory : ConfigBase<ConfigLegionTerritoryLine>
{
    private ConfigLegionTerritory() : base("ID") { }
}
