/*
 * Helpers that convert between Vector3 and float arrays and compare directions, mostly on the
 * horizontal XZ plane by zeroing y first. GetDir names a direction relative to a facing and
 * returns one of the four DIR_ strings.
 */
using UnityEngine;

public static partial class VectorHelper
{
    public const string DIR_FORWARD = "forward";
    public const string DIR_BACK = "back";
    public const string DIR_LEFT = "left";
    public const string DIR_RIGHT = "right";

    public static float[] ToArray(this Vector3 vec3)
    {
        float[] vec3Arr = new float[] { vec3.x, vec3.y, vec3.z };
        return vec3Arr;
    }

    public static Vector3 ToVector3(this float[] arr)
    {
        // Arrays shorter than three give Vector3.zero, and extra elements are ignored.
        if (arr.Length < 3)
        {
            return Vector3.zero;
        }
        Vector3 vec3 = new Vector3(arr[0], arr[1], arr[2]);
        return vec3;
    }

    public static float XZLength(this Vector3 vec3)
    {
        return Mathf.Sqrt(vec3.x * vec3.x + vec3.z * vec3.z);
    }

    /// <summary>
    /// Like Vector3.ToString but with every float in full, not rounded to one decimal.
    /// </summary>
    public static string ToStrFloat(this Vector3 vec3)
    {
        return "(" + vec3.x + ", " + vec3.y + ", " + vec3.z + ")";
    }

    public static string GetDir(Vector3 face, Vector3 dir2)
    {
        string res = "";
        face.y = 0;
        dir2.y = 0;

        face.Normalize();
        dir2.Normalize();

        // Within 45 degrees of face counts as forward and from 135 degrees as back; both
        // boundaries are included.
        float dotAngle = Vector3.Angle(face, dir2);
        if (dotAngle <= 45)
        {
            res = DIR_FORWARD;
        }
        else if (dotAngle >= 135)
        {
            res = DIR_BACK;
        }
        else
        {
            // Positive y means dir2 lies clockwise from face seen from above. For example, face
            // (0,0,1) and dir2 (1,0,0) give (0,1,0), so the result is right.
            if (Vector3.Cross(face, dir2).y > 0)
            {
                res = DIR_RIGHT;
            }
            else
            {
                res = DIR_LEFT;
            }
        }
        return res;
    }

    public static Vector3 NormalizeXZ(Vector3 vec)
    {
        vec.y = 0;
        vec.Normalize();
        return vec;
    }

    public static float AngleXZ(Vector3 dir1, Vector3 dir2)
    {
        dir1.y = 0;
        dir2.y = 0;
        return Vector3.Angle(dir1, dir2);
    }

    public static float Angle360(Vector3 dir1, Vector3 dir2)
    {
        float angle;
        Vector3 normal = Vector3.Cross(dir1, dir2);
        angle = Vector3.Angle(dir1, dir2);
        // Measured in the XY plane using the sign of the cross product's z. (1,0,0) to (0,1,0)
        // gives 90, and the reverse gives 270.
        if (normal.z > 0)
            return angle;
        return 360 - angle;
    }
}
