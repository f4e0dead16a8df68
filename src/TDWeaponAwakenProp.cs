using System;

/// <summary>
/// Serializable, so serializers that need the attribute can fill its public fields.
/// </summary>
[Serializable]
public class TDWeaponAwakenProp
{
    public int Id;
}
