/*
 * Hit-back table: each row holds horizontal and vertical speed and acceleration values plus a
 * HitBeckTime duration.
 */
using UnityEngine;


[System.Serializable]
public class ConfigHitBackLine
{
    public int ID;
    public float Speed;
    public float HitBeckTime;
    public float Acc;
    public float SpeedY;
    public float AccY;
}

public class ConfigHitBack : ConfigBase<ConfigHitBackLine>
{
    public ConfigHitBack() : base("ID") { }
}
