using System;

[Serializable]
public class ConfigGameSettingLine
{
    /// <summary>
    /// These fields share names with ConfigSGameSettingLine but belong to a separate type.
    /// </summary>
    public float TweenTime;
    public float AITweenTime;
    public float TweenSpeedUpFactor;
    public int PosQueueMaxNum;
    public int PosQueueNormalNum;
    public int SmallMemory;
    public int MinFreeMemory;
    public int MaxUsedMemory;
}
