using UnityEngine;

/// <summary>
/// Colours of item rarity (ConfigItemLine.RareType): 1 white, 2 green, 3 blue, 4 purple, 5 orange;
/// other values count as white.
/// </summary>
public static class ColorUtil
{
    static readonly string[] RARE_NAMES = { "white", "green", "blue", "purple", "orange" };
    static readonly Color[] RARE_COLORS = { Color.white, new Color(0.4f, 0.9f, 0.3f), new Color(0.3f, 0.6f, 1f), new Color(0.75f, 0.4f, 1f), new Color(1f, 0.6f, 0.2f) };

    /// <summary>
    /// The rarity's colour name, as the atlases name their rarity sprites (e.g. "itembg_blue").
    /// </summary>
    public static string GetRareColorName(int rareType)
    {
        return RARE_NAMES[RareIndex(rareType)];
    }

    public static Color GetRareColor(int rareType)
    {
        return RARE_COLORS[RareIndex(rareType)];
    }

    static int RareIndex(int rareType)
    {
        return rareType >= 1 && rareType <= RARE_NAMES.Length ? rareType - 1 : 0;
    }
}
