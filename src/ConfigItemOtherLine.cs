using System;

/// <summary>
/// Adds these fields to those inherited from ConfigItemLine.
/// </summary>
[Serializable]
public class ConfigItemOtherLine : ConfigItemLine
{
    public int AutoUseGift;
    public int ConvertType;
    public string[] EffectType;
    public string GetWayPanel;
    public string UseParam;
}
