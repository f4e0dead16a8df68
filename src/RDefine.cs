using UnityEngine;

/// <summary>
/// Render layers the quality settings work with (camera cull distances, lights, outlines).
/// </summary>
public static class RDefine
{
    public static readonly int SkyBox = LayerMask.NameToLayer("SkyBox");
    public static readonly int Building = LayerMask.NameToLayer("Building");
    public static readonly int Player = LayerMask.NameToLayer("OtherPlayer");
    public static readonly int SelfPlayerHide = LayerMask.NameToLayer("MainPlayer");
    public static readonly int BattleEff = LayerMask.NameToLayer("BattleEffect");
    public static readonly int SceneEffect = LayerMask.NameToLayer("SceneEffect");

    /// <summary>
    /// Culling mask of the lights that only light the background (sky box).
    /// </summary>
    public static readonly int BackGroundMask = 1 << SkyBox;

    /// <summary>
    /// Shader outline width of enemies when the post-effect outline is off.
    /// </summary>
    public const float ENEM_OUTLINE_WIDTH = 0.015f;
}
