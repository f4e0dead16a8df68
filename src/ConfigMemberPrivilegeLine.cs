using System;

/// <summary>
/// Holds only the ID; this type has no field for any other value.
/// </summary>
[Serializable]
public class ConfigMemberPrivilegeLine
{
    public int ID;
}
