using System;

/// <summary>
/// Holds only the Id; this type has no field for any other value.
/// </summary>
[Serializable]
public class ConfigQuickStartListLine
{
    public int Id;
}
