using System;

/// <summary>
/// Serializable, so serializers that need the attribute can fill its public fields.
/// </summary>
[Serializable]
public class TDGunKingRule
{
    public int ID;
    public int SoloNeedKill;
}
