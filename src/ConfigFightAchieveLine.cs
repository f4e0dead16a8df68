using System;

[Serializable]
public class ConfigFightAchieveLine
{
    /// <summary>
    /// Serializable: renaming a field changes the name it is stored under.
    /// </summary>
    public string Type;
    public string Sound;
    public int SoundPriority;
    public int EffectPriority;
}
