/*
 * Defines per-clip audio settings looked up by ClipName: a minimum and maximum distance, and the
 * volume at each distance.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioClipSetting
{
    public string ClipName;

    public int MinDistance;

    public int MaxDistance;

    public float MinDistanceVolume;

    public float MaxDistanceVolume;
}

public class ConfigAudioClipSetting : ConfigBase<AudioClipSetting>
{
    public ConfigAudioClipSetting()
        : base("ClipName")
    {
    }
}
