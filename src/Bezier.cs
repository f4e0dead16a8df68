/*
 * Cubic Bezier curve evaluated in polynomial form. SetBezier stores the four control points and
 * precomputes per-axis coefficients through CalculateBezier. GetPointAtTime then needs only those
 * coefficients and p0, so SetBezier must run before any point is sampled.
 */
using UnityEngine;
[System.Serializable]
public class Bezier
{
    public Vector3 p0;
    public Vector3 p1;
    public Vector3 p2;
    public Vector3 p3;

    public float ti;

    private float cx, bx, ax, cy, by, ay, cz, bz, az;
    public Bezier()
    {
    }

    /// <summary>
    /// p1 is stored relative to pStart and p2 relative to pEnd. A zero v1 or v2 leaves the previous
    /// p1 or p2 in place.
    /// </summary>
    public void SetBezier(Vector3 pStart, Vector3 pEnd, Vector3 v1, Vector3 v2)
    {
        p0 = pStart;
        if (v1 != Vector3.zero)
        {
            p1 = v1 - pStart;
        }
        if (v2 != Vector3.zero)
        {
            p2 = v2 - pEnd;
        }
        p3 = pEnd;
        // The coefficients are cached, so any change to p0..p3 needs this recalculation.
        CalculateBezier();
    }
    public Vector3 GetPointAtTime(float t)
    {
        float t2 = t * t;
        float t3 = t * t * t;

        // Evaluates a*t^3 + b*t^2 + c*t + p0. t = 0 gives p0, and t = 1 gives p3 because a + b + c
        // sums to p3 - p0.
        float x = ax * t3 + bx * t2 + cx * t + p0.x;
        float y = ay * t3 + by * t2 + cy * t + p0.y;
        float z = az * t3 + bz * t2 + cz * t + p0.z;
        return new Vector3(x, y, z);
    }

    private void CalculateBezier()
    {
        // With p1 relative to p0, the absolute start handle is p0 + p1, so c reduces to 3 * p1.x.
        // b treats the end handle p3 + p2 the same way.
        cx = 3.0f * (p0.x + p1.x - p0.x);
        bx = 3.0f * (p3.x + p2.x - (p0.x + p1.x)) - cx;
        ax = p3.x - p0.x - cx - bx;

        cy = 3.0f * (p0.y + p1.y - p0.y);
        by = 3.0f * (p3.y + p2.y - (p0.y + p1.y)) - cy;
        ay = p3.y - p0.y - cy - by;

        cz = 3.0f * (p0.z + p1.z - p0.z);
        bz = 3.0f * (p3.z + p2.z - (p0.z + p1.z)) - cz;
        az = p3.z - p0.z - cz - bz;
    }

}
