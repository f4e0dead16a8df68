using UnityEngine;

/// <summary>
/// How a bullet's motion ended, handed to the bullet's callback: the point, what it struck
/// (a collision or a trigger collider), whether it stopped with no contact (out of range) and how
/// many contacts it had on the way.
/// </summary>
public class SMotionParam
{
    public Vector3 targetPos;
    public Collision collision;
    public Collider terrain;
    public bool isTerrain;
    public bool isEntityBullet;
    public int secondaryLayer;
}
