/*
 * Geometry tests for gameplay: tolerance checks, circle and rectangle containment and a sector
 * test. The oriented rectangle test builds four corners from a position and rotation and hands
 * them to a corner-based check in the x-z plane built on Multiply's 2D cross products.
 */
using UnityEngine;
using System;

public static class MathTool
{

#region Common
    /// <summary>
    /// Distance to the infinite line, not the segment: Ray normalizes the direction, so the cross
    /// product's length is the perpendicular distance. For a line from (0,0,0) to (2,0,0), both
    /// (1,3,0) and (5,3,0) give 3.
    /// </summary>
    public static float DistancePointLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
    {
        Ray ray = new Ray(lineStart, lineEnd - lineStart);
        return Vector3.Cross(ray.direction, point - ray.origin).magnitude;
    }

    /// <summary>
    /// Bounds are inclusive: val 10.5 with standVal 10 and offset 0.5 is in range.
    /// </summary>
    public static bool InRange(float val, float standVal, float offset)
    {
        if (val > standVal + offset || val < standVal - offset)
        {
            return false;
        }
        return true;
    }
    public static bool InRange(Vector3 val, Vector3 standVal, Vector3 offset)
    {
        if (InRange(val.x, standVal.x, offset.x) && InRange(val.y, standVal.y, offset.y) && InRange(val.z, standVal.z, offset.z))
        {
            return true;
        }
        return false;
    }
#endregion
    /// <summary>
    /// Works in the x-y plane: halfWidth spans x, halfLength spans y, z is ignored.
    /// </summary>
    public static bool InRectangle(Vector3 targetPos, float halfLength, float halfWidth, Vector3 judgePos)
    {
        var initialArea = new Rect(targetPos.x - halfWidth, targetPos.y - halfLength, 2 * halfWidth, 2 * halfLength);
        return initialArea.Contains(judgePos, true);
    }

    public static bool InCircle(Vector3 targetPos, float radius, Vector3 judgePos)
    {
        return (judgePos - targetPos).sqrMagnitude <= (radius * radius);
    }

    //circle
    public static bool IsInCircle(Transform source, Transform target, float radius)
    {
        return (source.position - target.position).sqrMagnitude <= (radius * radius);
    }

    //sector
    public static bool IsInSector(Transform source, Transform target, float radius, float angle)
    {
        float distance = Vector3.Distance(source.position, target.position);
        if (distance > radius)
        {
            return false;
        }

        // The target is flattened to the source's height before the angle, while the radius check
        // used full 3D distance. Vector3.Angle is never negative, so only the upper bound limits:
        // angle 90 passes targets up to 45° either side.
        Vector3 vec = new Vector3(target.position.x, source.position.y, target.position.z) - source.position;
        Vector3 sourceVec = source.forward;
        float angle2 = Vector3.Angle(vec.normalized, sourceVec.normalized);
        if (angle2 <= angle * 0.5f && angle2 >= -angle * 0.5f)
        {
            return true;
        }
        return false;
    }

    //rectangle
    public static bool IsInRect(Transform source, Transform target, float length, float width)
    {
        return IsInRect(source.position, source.rotation, target.position, length, width);
    }

    /// <summary>
    /// length spans sideways centered on sourcePos, width reaches forward: at the origin unrotated,
    /// length 4 and width 2 give corners (-2,0,0), (2,0,0), (-2,0,2), (2,0,2), passed in order
    /// around the rectangle.
    /// </summary>
    public static bool IsInRect(Vector3 sourcePos, Quaternion sourceRot, Vector3 targetPos, float length, float width)
    {
        Vector3 point1 = sourcePos + sourceRot * Vector3.left * length * 0.5f;
        Vector3 point2 = sourcePos + sourceRot * Vector3.right * length * 0.5f;
        Vector3 point3 = point1 + sourceRot * Vector3.forward * width;
        Vector3 point4 = point2 + sourceRot * Vector3.forward * width;

        return IsInRect(targetPos, point3, point4, point2, point1);
    }


    /// <summary>
    /// Only x and z count. The point is inside when it lies on opposite sides of, or on, each pair
    /// of opposite edges, so corners must come in order around the rectangle.
    /// </summary>
    public static bool IsInRect(Vector3 point, Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
    {
        float px = point.x;
        float pz = point.z;
        float v0x = v0.x;
        float v0z = v0.z;
        float v1x = v1.x;
        float v1z = v1.z;
        float v2x = v2.x;
        float v2z = v2.z;
        float v3x = v3.x;
        float v3z = v3.z;
        if (Multiply(px, pz, v0x, v0z, v1x, v1z) * Multiply(px, pz, v3x, v3z, v2x, v2z) <= 0
            && Multiply(px, pz, v3x, v3z, v0x, v0z) * Multiply(px, pz, v2x, v2z, v1x, v1z) <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 2D cross product of (p1 - p0) and (p2 - p0); its sign tells which side of the line through
    /// p0 and p2 the point p1 lies on.
    /// </summary>
    public static float Multiply(float p1x, float p1y, float p2x, float p2y, float p0x, float p0y)
    {
        return ((p1x - p0x) * (p2y - p0y) - (p2x - p0x) * (p1y - p0y));
    }
}
