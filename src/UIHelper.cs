using UnityEngine;

/// <summary>
/// UI helpers: cloning UI prefabs and the ETC atlas rule (mobile atlases keep alpha in a
/// separate "AtlasAlpha/&lt;name&gt;_a" bundle).
/// </summary>
public static class UIHelper
{
    public static Object Instantiate(Object original)
    {
        if (original == null)
        {
            return null;
        }
        return Object.Instantiate(original);
    }

    /// <summary>
    /// Mobile builds use ETC atlases, whose alpha comes from a separate texture.
    /// </summary>
    public static bool IsEnableEtcAtlas()
    {
        return Driver.isMobilePlatform;
    }

    /// <summary>
    /// "Atlas/Name" gives "AtlasAlpha/Name_a"; any other path gives null.
    /// </summary>
    public static string TryGetAtlasAlphaPath(string path)
    {
        const string atlasPrefix = "Atlas/";
        if (string.IsNullOrEmpty(path) || !path.StartsWith(atlasPrefix))
        {
            return null;
        }
        return "AtlasAlpha/" + path.Substring(atlasPrefix.Length) + "_a";
    }
}
