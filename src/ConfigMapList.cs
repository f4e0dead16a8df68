/*
 * Declares the map list row and its table, which is built with the key name "MapId". The row's
 * isCanUse method tells whether a map is available for a given mode.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigMapListLine
{
    public string MapId;
    public string MapName;
    public bool PackageOutside;
    public Vector3 SightPos;
    public Vector3 SightRot;
    public float BurstDistance;
    public int Open;
    public int[] Hide_time;
    public float[] PitchRange;
    public string LoadingImage;
    public string LightProbe;
    public bool HideInUserDefine;
    public string[] CanUsingMode;
    public string Icon;

    /// <summary>
    /// Returns true only when Open is non-zero, mode is non-empty, and CanUsingMode contains mode
    /// as an exact, case-sensitive match. A null or empty mode, including the default, always gives
    /// false, and so does a null CanUsingMode. Example: Open 1 with CanUsingMode {"A","B"} and mode
    /// "B" gives true.
    /// </summary>
    public bool isCanUse(string mode = null)
    {
        if (Open == 0 || string.IsNullOrEmpty(mode))
        {
            return false;
        }
        if (CanUsingMode != null)
        {
            for (int i = 0; i < CanUsingMode.Length; i++)
            {
                if (CanUsingMode[i] == mode)
                {
                    return true;
                }
            }
        }
        return false;
    }
}

public class ConfigMapList : ConfigBase<ConfigMapListLine> {
    private ConfigMapList() : base("MapId")
    {
    }
}
