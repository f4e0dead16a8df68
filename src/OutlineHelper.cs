using UnityEngine;

/// <summary>
/// Outline colours of hero and weapon models.
/// </summary>
public static class OutlineHelper
{
    /// <summary>
    /// The colour a model's hurt outline starts from (none set): after a shader swap the next
    /// hurt colour is always applied.
    /// </summary>
    public static readonly Vector4 InitColor = Vector4.zero;
}
