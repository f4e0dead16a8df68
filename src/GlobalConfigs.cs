/*
 * Stores each rotation tuning value in PlayerPrefs under a key equal to the property name. Each
 * getter reads PlayerPrefs on every call and returns the built-in default when the key is absent.
 * As a result, a value written by the tuning panel is seen by Visor and BinaryRotateAssistor on
 * their next read. Values outlast a restart only once Unity writes PlayerPrefs, which happens on
 * quit or on PlayerPrefs.Save.
 */
using UnityEngine;

public class GlobalConfigs {
    /// <summary>
    /// The default high ratio of 3 against the low ratio's 1 is what makes the two stages differ
    /// when both speed offsets are 0.
    /// </summary>
    public static float RotateHighRatio
    {
        get
        {
            return PlayerPrefs.GetFloat("RotateHighRatio", 3.0f);
        }
        set
        {
            PlayerPrefs.SetFloat("RotateHighRatio", value);
        }
    }

    public static float RotateHighSpeed
    {
        get
        {
            return PlayerPrefs.GetFloat("RotateHighSpeed", 0.0f);
        }

        set
        {
            PlayerPrefs.SetFloat("RotateHighSpeed", value);
        }
    }

    /// <summary>
    /// Seconds after the slide starts during which high gain is allowed; it is compared against
    /// Time.time.
    /// </summary>
    public static float RotateHighTime
    {
        get
        {
            return PlayerPrefs.GetFloat("RotateHighTime", 1.0f);
        }

        set
        {
            PlayerPrefs.SetFloat("RotateHighTime", value);
        }
    }

    public static float RotateLowRatio
    {
        get
        {
            return PlayerPrefs.GetFloat("RotateLowRatio", 1.0f);
        }

        set
        {
            PlayerPrefs.SetFloat("RotateLowRatio", value);
        }
    }

    public static float RotateLowSpeed
    {
        get
        {
            return PlayerPrefs.GetFloat("RotateLowSpeed", 0);
        }

        set
        {
            PlayerPrefs.SetFloat("RotateLowSpeed", value);
        }
    }

    /// <summary>
    /// The X and Y defaults (40 and 35) are the base values multiplied by the low or high ratio.
    /// </summary>
    public static float RotateSpeedX
    {
        get
        {
            var fDefaultValue = 40.0f;
            return PlayerPrefs.GetFloat("RotateSpeedX", fDefaultValue);
        }
        set
        {
            PlayerPrefs.SetFloat("RotateSpeedX", value);
        }
    }

    public static float RotateSpeedY
    {
        get
        {
            var fDefaultValue = 35.0f;
            return PlayerPrefs.GetFloat("RotateSpeedY", fDefaultValue);
        }
        set
        {
            PlayerPrefs.SetFloat("RotateSpeedY", value);
        }
    }

    /// <summary>
    /// Compared in Visor against drag speed in inches per second.
    /// </summary>
    public static float RotateThreshold
    {
        get
        {
            return PlayerPrefs.GetFloat("RotateThreshold", 5.0f);
        }
        set
        {
            PlayerPrefs.SetFloat("RotateThreshold", value);
        }
    }
}
