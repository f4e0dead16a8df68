/*
 * Bundles the settings a motion line starts from: config, start point, direction, distance,
 * physics flag, callback and hero.
 */
using System;
using UnityEngine;

public struct MotionLineInitParam
{
    public ConfigMotionLineLine cfg;
    public Vector3 startPos;
    public Vector3 flyDir;
    public float distance;
    public bool noPhysics;
    public Action<SMotionParam> callBack;
    public HeroBase hero;
}
