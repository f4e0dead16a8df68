using UnityEngine;

/// <summary>
/// Size and scale applied to a UI element's RectTransform when it is shown.
/// </summary>
public class RectTransformProp
{
    public Vector2 size;
    public Vector3 scale = Vector3.one;
}
