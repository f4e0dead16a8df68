using System;
using UnityEngine;

/// <summary>
/// Fields have no initializers, so any the loader leaves unset stay 0 or null.
/// </summary>
[Serializable]
public class ConfigDropItemLine
{
    public int DropId;
    public string DropType;
    public string[] ModePath;
    public string[] Effect;
    public int[] Camps;
    public float Radius;
    public float Height;
    public float[] EulerAngles;
    public float ValidTime;
    public string LogoName;
    public Vector3 LogoOffSet;
    public Vector3 LogoScale;
    public int LogoStarLevel;
}
