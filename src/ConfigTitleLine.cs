using System;

/// <summary>
/// Holds only Type; this type has no field for any other value.
/// </summary>
[Serializable]
public class ConfigTitleLine
{
    public string Type;
}
