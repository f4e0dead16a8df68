/*
 * Declares per-ID display rows, each with a DispName and one boolean flag per named event such as
 * WeaponHit, Crit or AttackAssisting, and their table keyed by "ID".
 */
using System;

[Serializable]
public class ConfigRaisePanelShowLine
{
    public int ID;
    public string DispName;
    public bool WeaponHit;
    public bool BestSerialKill;
    public bool LastHit;
    public bool Crit;
    public bool BestKill;
    public bool SerialKill;
    public bool SoundBarrier;
    public bool MissileEliminate;
    public bool GogglesEliminate;
    public bool BarrageEliminate;
    public bool RocketHit;
    public bool AttackAssisting;
    public bool DefenseAssisting;
}

public class ConfigRaisePanelShow : ConfigBase<ConfigRaisePanelShowLine> {
    private ConfigRaisePanelShow() : base("ID")
    {
    }
}
