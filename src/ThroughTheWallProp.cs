/*
 * Bundles the display settings for one marker into a single object, and defines an equality check
 * that looks only at text position, message and star level.
 */
using UnityEngine;

/// <summary>
/// 透视球属性,只是为了方便多个地方按一个属性使用。
/// </summary>
public class ThroughTheWallProp
{
    public string msg = "";
    public float interval = 0f;
    public TextProp textProp = null;
    public RectTransformProp imgProp = null;
    public Vector2 textPos = Vector2.zero;
    public bool isTweenPos = false;
    public float distance = float.MaxValue;
    public bool isShowDistance = false;
    public Vector2 distancePos = Vector2.zero;
    public float targetRadius = 0f;
    public string starSprite = "pentagram_icon";
    public Vector2 starPos = Vector2.zero;
    public int starLevel = 0;
    /// <summary>
    /// Returns true only when prop is non-null and its textPos, msg and starLevel match. Interval,
    /// distance, sprites, tween and the other fields are ignored, so two props that differ only in
    /// those count as equal.
    /// </summary>
    public bool Compare(ThroughTheWallProp prop)
    {
        if(null != prop &&
            this.textPos == prop.textPos &&
            this.msg == prop.msg &&
            this.starLevel == prop.starLevel
            )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Two nulls are equal. When propA is null and propB is not, the call becomes
    /// propB.Compare(null), which returns false.
    /// </summary>
    public static bool Compare(ThroughTheWallProp propA,ThroughTheWallProp propB)
    {
        if ((null == propA) && (null == propB))
        {
            return true;
        }

        if (null != propA)
        {
            return propA.Compare(propB);
        }
        return propB.Compare(propA);
    }
}
