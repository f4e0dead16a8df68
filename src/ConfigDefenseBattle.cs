using System;
using UnityEngine;


/// <summary>
/// Config defense battle line.
/// </summary>
[Serializable]
public class ConfigDefenseBattleLine
{
    public int ID;
    public string Type;
    public int MapId;
    public int Camp;
    public int CrystalId;
    public float[] CrystalPos;
    public string CrystalIcon;
    public int MonsterId;
    public float[] BornPos;
    public int Reborn;
}

/// <summary>
/// Config defense battle.
/// </summary>
public class ConfigDefenseBattle : ConfigBase<ConfigDefenseBattleLine>
{

    /// <summary>
    /// Keyed by Camp, so there is one row per camp; duplicate camp rows collide on that key.
    /// </summary>
    public ConfigDefenseBattle()
        : base("Camp")
    {

    }

}
