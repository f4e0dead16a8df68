using System;

/// <summary>
/// Holds only the StageId; this type has no field for any other value.
/// </summary>
[Serializable]
public class ConfigStageSurvivalLine
{
    public int StageId;
}
