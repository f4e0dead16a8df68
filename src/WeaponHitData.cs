using UnityEngine;

/// <summary>
/// What one shot ray struck: a material (buildings) or a hero's body part, reported to the server.
/// The Hangul-named accessors are the same fields under the names some weapon units use.
/// </summary>
public class WeaponHitData
{
    public bool canHit;
    public Vector3 hitPos;
    public int materialID;
    public int bodyPart;
    public int actor;
    public Vector3 pos;
    public float timestamp;

    public int 조졮 { get { return actor; } set { actor = value; } }
    public int 조젦 { get { return bodyPart; } set { bodyPart = value; } }
    public Vector3 조젚 { get { return pos; } set { pos = value; } }
    public float 조졳 { get { return timestamp; } set { timestamp = value; } }
}
