/*
 * Declares per-ID parabolic motion settings, including speed, minimum and maximum speed add,
 * gravity, throw angle, a bounce flag and speed decay, and their table keyed by "ID".
 */
using System;

[Serializable]
public class ConfigMotionParabolaLine
{
    public int ID;
    public float Speed;
    public float MaxDistance;
    public float MinSpeedAdd;
    public float MaxSpeedAdd;
    public float GroundTime;
    public bool Resilient;
    public float SpeedDecay;
    public int ForwardType;
    public float Gravity;
    public float ThrowAngle;
}

public class ConfigMotionParabola : ConfigBase<ConfigMotionParabolaLine> {
    private ConfigMotionParabola() : base("ID")
    {
    }
}
