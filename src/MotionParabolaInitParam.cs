using System;
using UnityEngine;

/// <summary>
/// Start of a thrown (parabola) motion; addSpeed is the extra launch speed from charging.
/// </summary>
public struct MotionParabolaInitParam
{
    public ConfigMotionParabolaLine cfg;
    public Vector3 startPos;
    public Vector3 flyDir;
    public Vector3 speedDir;
    public Action<SMotionParam> callBack;
    public HeroBase hero;
    public float addSpeed;
}
