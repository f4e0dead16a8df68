/*
 * Moves a point by motion but stops at the first building collider along the way, returning the
 * hit point instead of the full end point.
 */
using UnityEngine;

public class RayUtil
{
    public static Vector3 GetHitBuildingPos(Vector3 startPos,Vector3 motion)
    {
        Vector3 result = startPos + motion;
        RaycastHit hitInfo;
        if (UnityEngine.Physics.Raycast(startPos, motion, out hitInfo, motion.magnitude, SGameSetting.LAYER_MASK_BUILDING))
        {
            result = hitInfo.point;
        }
        return result;
    }
}
