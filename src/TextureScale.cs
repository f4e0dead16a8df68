using UnityEngine;

/// <summary>
/// Resizes a readable Texture2D in place.
/// </summary>
public static class TextureScale
{
    /// <summary>
    /// Point (nearest) sampling: each new pixel takes the colour of the source pixel it falls on.
    /// </summary>
    public static void Point(Texture2D tex, int newWidth, int newHeight)
    {
        int oldWidth = tex.width;
        int oldHeight = tex.height;
        Color32[] src = tex.GetPixels32();
        Color32[] dst = new Color32[newWidth * newHeight];
        for (int y = 0; y < newHeight; y++)
        {
            int sy = y * oldHeight / newHeight;
            for (int x = 0; x < newWidth; x++)
            {
                dst[y * newWidth + x] = src[sy * oldWidth + x * oldWidth / newWidth];
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels32(dst);
        tex.Apply();
    }
}
