/// <summary>
/// Shader names the scene code treats apart.
/// </summary>
public static class ShaderConst
{
    /// <summary>
    /// Shaders a building keeps when the map's lightmap shader replaces the others: the
    /// transparent and blended ones.
    /// </summary>
    public static readonly string[] exceptShaderList =
    {
        "FPS/Transparent",
        "FPS/Transparent_AlphaSet_OneSide",
        "FPS/AlphaBlend",
        "FPS/AlphaBlend_TintColor",
        "FPS/Multiply",
    };
}
