/*
 * Declares per-ID straight-line motion settings (two speeds, a maximum distance, a delay and a
 * penetration flag) and their table keyed by "ID".
 */
using System;

[Serializable]
public class ConfigMotionLineLine
{
    public int ID;
    public float Speed;
    public float Speed2;
    public float MaxDistance;
    public float FVDaleyTime;
    public bool Penetrable;
}

public class ConfigMotionLine : ConfigBase<ConfigMotionLineLine> {
    private ConfigMotionLine() : base("ID")
    {
    }
}
