using UnityEngine;

/// <summary>
/// Aim result for a shot: whether the aim ray hit, where, and the direction to fire.
/// </summary>
public class FireDirParam
{
    public bool rayHit;
    public Vector3 hitPos;
    public Vector3 fireDir;
}
