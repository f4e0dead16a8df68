using System;

/// <summary>
/// Holds only the Id; this type has no field for any other value.
/// </summary>
[Serializable]
public class ConfigWeaponSacredPropLine
{
    public int Id;
}
