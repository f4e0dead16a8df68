/*
 * Converts between inches, device pixels and design pixels laid out at 96 dpi. The screen dpi is
 * read once and cached.
 */
using UnityEngine;

public class ScreenUtil
{
    private static float sDpi;
    private const float sDefaultDpi = 96F;

    public static float GetDpi()
    {
        // 0 marks the cache as empty. Unity reports 0 when the dpi is unknown, and that case falls
        // back to 96.
        if (sDpi == 0F)
        {
            sDpi = Screen.dpi;
            if (sDpi == 0F)
            {
                sDpi = sDefaultDpi;
            }
        }
        return sDpi;
    }

    public static float GetDpiFactor()
    {
        // Gives the screen's scale relative to 96 dpi; for example, a 192 dpi screen gives 2.
        return GetDpi() / sDefaultDpi;
    }

    /// <summary>
    /// 将英寸转成像素
    /// </summary>
    public static float ConverInchToPixels(float inch)
    {
        return GetDpi() * inch;
    }

    /// <summary>
    /// 将像素转成英寸
    /// </summary>
    public static float ConverPixelsToInch(float pixels)
    {
        return pixels / GetDpi();
    }

    /// <summary>
    /// 将UI设计时候的像素转化为英寸
    /// </summary>
    public static float ConverDevPixelsToInch(float pixels)
    {
        return pixels / sDefaultDpi;
    }

    /// <summary>
    /// UI设计时候的 device pixels = device pixels
    /// </summary>
    public static float ConvertDevPixelsToDevicePixels(float pixels)
    {
        // Design pixels pass through inches at 96 dpi. For example, 100 design pixels on a 192 dpi
        // screen are 100/96 inch, or 200 device pixels, the same result as multiplying by
        // GetDpiFactor.
        return ConverInchToPixels(ConverDevPixelsToInch(pixels));
    }
}
